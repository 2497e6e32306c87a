/*
 * View model for a single event item: it holds the event data, its alias-aware name, its check and
 * selection state, and the automatic responses attached to it. Selection display is shared with
 * the parent collection: ShowSelect reads and writes the parent's ShowSelections flag. Derived
 * values such as IsSelectedAndShowSelected, ShowAutoResponses and the two Visibility properties
 * are recomputed and announced when selection changes. The constructor subscribes the instance to
 * the global event aggregator so it receives AliasChanged messages, and Detach must be called to
 * unsubscribe and to detach every automatic response. Delete, AddResponse, EventChanged and
 * IsSelectedItemChanged are empty virtual hooks for subclasses.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using SimDesigner.ApplicationEvents;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.ViewModels
{
    //---------------------------------------------------------------------------------------------
    public class EventPresentationWrapperBase : PropertyChangedBase, IHandle<AliasChanged>
    {
        protected LifeCycleViewModel lifeCycleVM;
        protected ViewItemsCollectionWrapperBase parent;

        protected bool isSelectedItem = false;
        protected bool isChecked = false;

        //#################################################################################################

        public EventPresentationWrapperBase(WrapperRelay relay, ViewItemsCollectionWrapperBase parent)
        {
            if (relay != null)
            {
                // Without a relay, lifeCycleVM stays null; HandleAsync reads it to compare
                // lifecycle phases.
                lifeCycleVM = relay.GetLifeCycleViewModel();
            }
            this.parent = parent;

            // The subscription lasts until Detach is called.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }


        public virtual void Delete()
        {
        }

        public virtual void AddResponse()
        {
        }

        public virtual void EventChanged(string newId)
        {
        }

        //------------   Commands   ---------------

        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(delegate(object sel)
                {
                    Delete();
                });
            }
        }

        public ICommand AddResponseCommand
        {
            get
            {
                return new DelegateCommand(delegate(object sel)
                {
                    AddResponse();
                });
            }
        }

        public ICommand EventChangedCommand
        {
            get
            {
                return new DelegateCommand(delegate(object e)
                {
                    // An EventId parameter contributes its Id and a string is passed as is; any
                    // other object arrives as null.
                    EventChanged((e is EventId)? (e as EventId).Id : e as string);
                });
            }
        }

        //------------------- Show and select policy   ------------------

        protected bool isVisible = true;

        public virtual bool IsVisible
        {
            set 
            {
                isVisible = value;
                NotifyOfPropertyChange(() => IsVisible);
            }
            get { return isVisible; }
        }

        //Scenario time editing GUI visibility

        private Visibility visWhenIsSelectedAndShowSelected = Visibility.Collapsed;

        public bool ShowSelect
        {
            get
            {
                // The flag lives on the parent, so every item in the same collection sees the same
                // value.
                return parent.ShowSelections;
            }
            set
            {
                parent.ShowSelections = value;
                // With exactly one item in the parent, that item's selection follows the flag
                // directly.
                if (parent.ItemsList != null && parent.ItemsList.Count == 1)
                {
                    if (value)
                    {
                        IsSelectedItem = true;
                    }
                    else
                    {
                        IsSelectedItem = false;
                    }
                }
                // An item listed in the parent's CurrentItems ends up selected even when the flag
                // is being turned off.
                if (parent.CurrentItems != null && parent.CurrentItems.Contains(this))
                {
                    IsSelectedItem = true;
                }
                NotifyOfPropertyChange(() => ShowSelect);
                NotifyOfPropertyChange(() => IsSelectedItem);
                NotifyOfPropertyChange(() => IsSelectedAndShowSelected);
                NotifyOfPropertyChange(() => ShowAutoResponses);

                // Keeps the two Visibility properties in step with the new flag and selection.
                UpdateVisWhenSelectedAndShowSelected();
            }
        }


        //----------------  ShowSelect item's visibility property ----

        public bool IsSelectedItem
        {
            get { return isSelectedItem; }
            set
            {
                // The setter does not check for change, so every assignment raises notifications
                // and runs the hook.
                isSelectedItem = value;
                NotifyOfPropertyChange(() => IsSelectedItem);
                NotifyOfPropertyChange(() => IsSelectedAndShowSelected);
                NotifyOfPropertyChange(() => ShowAutoResponses);
                UpdateVisWhenSelectedAndShowSelected();

                // Some event types have specific actions on selecting them, on both loading and clicking.
                IsSelectedItemChanged();
            }
        }

        protected virtual void IsSelectedItemChanged()
        {
        }

        //------------------   Checking and unchecking -------------------- 

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
                // Raises IsChecked on the parent as well, so its aggregate check state can be read
                // again by bindings.
                parent.NotifyOfPropertyChange(() => IsChecked);
            }
        }



        public bool IsSelectedAndShowSelected //-> for the automatic response editor
        {
            get
            {
                return IsSelectedItem && ShowSelect;
            }
        }

        
        private void UpdateVisWhenSelectedAndShowSelected()
        {
            // The two values are always opposites: Visible and Collapsed when selected and shown,
            // Collapsed and Visible otherwise.
            VisWhenIsSelectedAndShowSelected = (IsSelectedItem && ShowSelect) ? Visibility.Visible : Visibility.Collapsed;
            VisWhenNotIsSelectedAndShowSelected = (IsSelectedItem && ShowSelect) ? Visibility.Collapsed : Visibility.Visible;
        }

        public Visibility VisWhenIsSelectedAndShowSelected
        {
            get { return visWhenIsSelectedAndShowSelected; }
            set
            {
                // Raises only on an actual change.
                if (value != visWhenIsSelectedAndShowSelected)
                {
                    visWhenIsSelectedAndShowSelected = value;
                    NotifyOfPropertyChange(() => VisWhenIsSelectedAndShowSelected);
                }
            }
        }

        private Visibility visWhenNotIsSelectedAndShowSelected = Visibility.Visible;

        public Visibility VisWhenNotIsSelectedAndShowSelected
        {
            get { return visWhenNotIsSelectedAndShowSelected; }
            set
            {
                if (value != visWhenNotIsSelectedAndShowSelected)
                {
                    visWhenNotIsSelectedAndShowSelected = value;
                    NotifyOfPropertyChange(() => VisWhenNotIsSelectedAndShowSelected);
                }
            }
        }

        public void ClearAllSelections()
        {
            // Delegates to the parent collection.
            parent.ClearAllSelections();
        }

        //-----------------------------------------------------------------------------------------
        private AnyViewItemType e;

        public AnyViewItemType Event
        {
            get
            {
                return e;
            }
            set
            {
                e = value;
                // FullName is derived from Event, so it is announced too.
                NotifyOfPropertyChange(() => FullName);
                NotifyOfPropertyChange(() => Event);
            }
        }

        public string FullName
        {
            get { return Tools.FullName(Event); }
        }

        public string AutoDetectImageTooltip
        {
            get { return Resources.Application.EventLibrary_AutodetectedEvent; }
        }

        public string AutoDetectImageSource
        {
            get
            {
                return "/SimDesigner;component/Resources/Images/Automatic_Event.png";
            }
        }

        protected string name;

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Rename
        {
            get 
            {
                return Tools.EditName(Event);
            }
            set
            {
                string alias = Event.Alias();
                // An event with a non-empty alias is renamed by changing the alias; otherwise the
                // plain Name field is set.
                if (alias != null && alias != "")
                { 
                    Event.SetAlias(value);
                }
                else
                {
                    Name = value;
                }
                // EventChanged receives Name in both branches, even when only the alias was
                // changed.
                EventChanged(Name);
            }
        }

        protected string id;

        public virtual string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        protected bool? canDelete;

        public virtual bool CanDelete
        {
            get
            {
                // Null and false both mean not deletable.
                return canDelete == true;
            }
            set
            {
                canDelete = value;
            }
        }


        ///********************      AutomaticResponses property notification  *************************
        protected System.Collections.ObjectModel.ObservableCollection<AutomaticResponse> automaticResponses
            = new System.Collections.ObjectModel.ObservableCollection<AutomaticResponse>();
        public System.Collections.ObjectModel.ObservableCollection<AutomaticResponse> AutomaticResponses
        {
            get
            {
                return automaticResponses;
            }
            set
            {
                automaticResponses = value;
                NotifyOfPropertyChange(() => AutomaticResponses);
            }
        }

        public bool ShowAutoResponses
        {
            get
            {
                // Never shown in theme mode or with no responses; otherwise shown when the item is
                // selected in a collection showing selections, or when the global setting asks for
                // all responses.
                return !Globals.Shell.IsTheme && automaticResponses != null && automaticResponses.Count > 0
                    && (IsSelectedAndShowSelected || (Globals.SettingsManager.Settings.ShowAllAutomaticResponses));
            }
        }

        public string NrAutoResponses
        {
            get
            {
                // Example: one response gives the single-response text, three give the
                // several-responses format filled with 3, and none gives an empty string.
                if (automaticResponses != null && automaticResponses.Count > 0)
                {
                    if (automaticResponses.Count == 1)
                    {
                        return Resources.Application.AutoResponsesOneOnly;
                    }
                    else
                    {
                        return string.Format(Resources.Application.AutoResponsesSeveral, automaticResponses.Count);
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        protected bool canAddResponse = true;
        public virtual bool CanAddResponse
        {
            get
            {
                // Theme mode blocks adding responses whatever the stored flag says; the shell is
                // read again on every get.
                return canAddResponse && !Globals.Shell.IsTheme;
            }
            set
            {
                canAddResponse = value;
                NotifyOfPropertyChange(() => CanAddResponse);
            }
        }

        public ICommand DeleteAutomaticResponseCommand
        {
            get
            {
                return new DelegateCommand(delegate(object sel)
                {
                    DeleteAutomaticResponse(sel as AutomaticResponse);
                });
            }
        }

        public virtual void DeleteAutomaticResponse(AutomaticResponse response)
        {
            // Null, or a response not in this item's list, is ignored; a found one is detached
            // before it is removed.
            if (response != null && automaticResponses.Contains(response))
            {
                response.Detach();
                AutomaticResponses.Remove(response);
            }
        }

        //-------------------   Detach ------------------   
        public virtual void Detach()
        {
            // Every response is detached, then the aggregator subscription made in the constructor
            // is released.
            foreach (AutomaticResponse ar in automaticResponses)
            {
                ar.Detach();
            }
            Globals.EventAggregator.Unsubscribe(this);
        } 
        //--------------   Handle  -----------------
        public System.Threading.Tasks.Task HandleAsync(AliasChanged message, System.Threading.CancellationToken cancellationToken)
        {
            // Check if event affects us.
            if (!message.UpdateScenario && message.Phase != lifeCycleVM.LifecycleIndex)
            {
                // Messages from another lifecycle phase are skipped unless they request a
                // scenario-wide update, in which case the phase is not compared.
                return Task.CompletedTask;
            }
            // Check if we're the item that has changed alias. 
            if (message.ViewItem.EventId() != Id)
            {
                return Task.CompletedTask;
            }
            // Check harder if the event may be identically named routes (of drugs).
            if (Event.IsDrugEvent() && !Event.HasSameRoutes(message.ViewItem))
            {
                return Task.CompletedTask;
            }

            // The alias is written only when it differs, but FullName and Event are announced for
            // every matching message, so the view refreshes even if the alias was already set.
            if (Event.Alias() != message.NewAlias)
            {
                Event.SetAlias(message.NewAlias);
            }

            NotifyOfPropertyChange(() => FullName);
            NotifyOfPropertyChange(() => Event);

            // The work is synchronous, so a completed task is returned.
            return Task.CompletedTask;
        }
    }
}
