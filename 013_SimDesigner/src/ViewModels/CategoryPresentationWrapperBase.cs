/*
 * View model for one category: it owns an observable list of item collections, hands clicks to the
 * shared WrapperHandler and pushes a chosen selection down into every collection it holds. Select
 * clears or applies the selection in all collections, then makes the collection whose
 * ShowSelections flag is on the CurrentCollection. Its checked state is computed from its
 * collections, and IsSelectable gates both selection and CanDelete. Icon and reporter-role
 * commands call empty virtual hooks for subclasses to fill in.
 */
using Caliburn.Micro;
using LiquidTechnologies.Runtime;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.ViewModels
{
    //---------------------------------------------------------------------------------------------
    public class CategoryPresentationWrapperBase : PropertyChangedBase
    {
        protected WrapperHandler wrapperHandler;
        protected ViewItemsCollectionWrapperBase currentCollection;

        //-----------------------------------------------------------------------------------------

        public CategoryPresentationWrapperBase(WrapperHandler wrapperHandler)
        {
            this.wrapperHandler = wrapperHandler;
            Collection = new ObservableCollection<ViewItemsCollectionWrapperBase>();

            // The color list is built once per instance, at construction.
            PopulateColorItems();
        }

        //-----------------------------------------------------------------------------------------

        public virtual void Detach()
        {
            // Detaching cascades into every owned collection.
            foreach(ViewItemsCollectionWrapperBase col in Collection){
                col.Detach();
            }
        }

        //-----------------------------------------------------------------------------------------


        //------------------      Click event handler      --------------------
        
        public ICommand ClickCommand
        {
            get
            {
                // A new command object is built on each read of the property; the parameter is
                // cast with as, so anything that isn't a collection wrapper reaches
                // SelectionHandler as null.
                return new DelegateCommand(delegate(object sel)
                {
                    SelectionHandler(sel as ViewItemsCollectionWrapperBase);
                });
            }
        }

        public virtual void SelectionHandler(ViewItemsCollectionWrapperBase selected)
        {
            // Selection is delegated to the shared handler rather than applied locally.
            wrapperHandler.SelectionHandler(selected);
        }

        public virtual void Select(ViewItemsCollectionWrapperBase selected)
        {
            // If category not selectable-> deselect.
            if (IsSelectable == false)
            {
                // Passing null to every collection clears their selection instead of applying the
                // click.
                selected = null;
            }
            Collection.Apply(v => v.Select(selected));

            // The Collections being edited should have its Show switch on.
            ViewItemsCollectionWrapperBase col = Collection.FirstOrDefault(c => 
                c.ShowSelections == true);
            // If no collection has ShowSelections on, CurrentCollection keeps its previous value;
            // setting it applies Select to all collections again with the chosen one.
            if (col != null)
            {
                CurrentCollection = col;
            }
        }

        private bool _isSelectable = true;

        public bool IsSelectable
        {
            get
            {
                return _isSelectable;
            }
            set
            {
                _isSelectable = value;
                NotifyOfPropertyChange(() => IsSelectable);
                // CanDelete depends on IsSelectable, so its binding is refreshed as well.
                NotifyOfPropertyChange(() => CanDelete);
                // If category is not selectable, then make sure no views in it are selected.
                if (!_isSelectable)
                {
                    Select(null);
                }
            }
        }

        //-------------------    Checking and unchecking -------------------- 
        private bool hasAnyViewItem()
        {
            // Returns true as soon as any collection holds an item; the inner loop body runs at
            // most once.
            foreach (ViewItemsCollectionWrapperBase col in Collection)
            {
                foreach (EventPresentationWrapperBase view in col.ItemsList)
                {
                    return true;
                }
            }
            return false;
        }      

        public bool IsChecked 
        { 
            get 
            {
                // Starting from hasAnyViewItem makes a category with no items read as unchecked;
                // otherwise it is checked only when every collection reports checked. Example: one
                // checked and one unchecked collection gives false.
                bool all = hasAnyViewItem();

                foreach (ViewItemsCollectionWrapperBase col in Collection)
                {
                    all = all && col.IsChecked;
                }
                   return all; 
            } 
            set
            {
                // Only collections whose state differs are written, so those already matching get
                // no setter call or notification.
                foreach (ViewItemsCollectionWrapperBase col in Collection)
                    if (col.IsChecked != value)
                        (col).IsChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
            }
        }

        //--------------------     Category actions     ---------------------

        protected bool canDelete = true;
        public virtual bool CanDelete
        {
            get
            {
                // Deletion needs both the local flag and selectability; the setter raises no
                // change notification.
                return canDelete && IsSelectable;
            }
            set
            {
                canDelete = value;
            }
        }

        public virtual string Name { get; set; }

        protected bool visible = true;
        public virtual bool Visible {
            get { return visible; }
            set 
            {
                visible = value;
                NotifyOfPropertyChange(() => Visible);
            }
        }

//-------------------   Items -----------------------
public ObservableCollection<ViewItemsCollectionWrapperBase> Collection { get; protected set; }
public ViewItemsCollectionWrapperBase CurrentCollection
{
    get
    {
        return currentCollection;
    }
    set
    {
        currentCollection = value;

        // Every collection is told which one is current, including when the value is null.
        Collection.Apply(c => c.Select(currentCollection));
        NotifyOfPropertyChange(() => CurrentCollection);
    }
}

//-------------  Icons -------------
public virtual string IconName { get; set; }

public ICommand ChangeIconCommand
{
    get
    {
        return new DelegateCommand(delegate(object sel)
        {
            ChangeIcon();
        });
    }
}

public virtual void ChangeIcon()
{
}

//-------------  Colors -------------

private int _categoryColorIndex = 0;

public virtual int CategoryColorIndex
{
	get
	{
		return _categoryColorIndex;
	}
		set
	{
		_categoryColorIndex = value;
	}
}

private void PopulateColorItems()
{
	// Each color is paired with its 1-based position as the label, so the first table entry gets
	// "1".
	CategoryColorItems = Globals.ColorTable.Select(x => new Tuple<string, string>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();
	// The Default entry goes at index 0, shifting every table color one place to the right in this
	// list.
	CategoryColorItems.Insert(0, new Tuple<string, string>(Localization.TranslateGUI("Default"), "Transparent"));
}

public System.Collections.Generic.List<Tuple<string, string>> CategoryColorItems { get; set; }

//-------------  Reporter roles -------------

public System.Windows.Input.ICommand ReportRolesCommand
{
	get
	{
		return new DelegateCommand(delegate(object sel)
		{
			ChangeReportRoles();
		});
	}
}

public virtual void ChangeReportRoles()
{
}

public virtual string ReporterRolesText
{
	get
	{
		return "";
	}
}

public virtual bool ReporterRolesVisible
{
	get
	{
              // Hidden when the scenario has no reporter roles object or its role collection is
              // empty.
              if (Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles == null || Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol.Count == 0)
			return false;
		return true;
	}
}

            public bool IsSpecialEvents
            {
                get
                {
                    // Only the first collection decides, so at least one collection must exist.
                    return Collection[0].ViewItemsType == ViewItemsCollectionWrapperBase.ViewItemsCollectionType.SpecialEvents;
                }
            }

            //------------  Collapse items in library  -----------

            bool isExpanded = true;

            public bool IsExpanded
            {
                get { return isExpanded; }
                set
                {
                    // Notifies only on an actual change.
                    if (value != isExpanded)
                    {
                        isExpanded = value;
                        NotifyOfPropertyChange(() => IsExpanded);
                    }
                }
            }
        }
    }
