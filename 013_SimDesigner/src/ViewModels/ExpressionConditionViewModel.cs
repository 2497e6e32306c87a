/*
 * Edits a condition that is defined by a free-text expression. It wraps the
 * ExpressionConditionType taken from the AnyConditionType, and the expression text and duration
 * are read and written through that object. Four pick lists (parameters, user-defined variables,
 * timers and value events) are built lazily on first read and cached while non-empty. Choosing an
 * item from any list stores no selection; the setter turns the item's id into a braced token and
 * publishes it through SelectionDummy with a change notification. IsTrueForXSeconds and
 * MustBeTrueFor_Seconds together keep the duration at zero when off and at one or more when on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;

using SimDesigner.DataModels;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ExpressionConditionViewModel : SimpleConditionViewModel
    {
        /// <summary>
        /// The typed condition behind every expression and duration property here; the constructor
        /// guarantees it is non-null.
        /// </summary>
        private ExpressionConditionType condition;
        
        /// <summary>
        /// Lazily filled caches for the pick lists; each getter rebuilds its list while the field
        /// is null or the list is empty.
        /// </summary>
        private ObservableCollection<AdditionalSymptomResponseBase> paramItems;
        private List<UDVChoice> udvItems;
        private List<TimeoutChoice> timerItems;
        private ObservableCollection<CategoryItem> currentScenarioEventItems;

        public string selectionDummy = "";

        public ExpressionConditionViewModel(ConditionColumn container, AnyConditionType anyCondition)
            : base(container, anyCondition)
        {
            condition = anyCondition.ExpressionCondition;

            // Throwing here means every later member can dereference condition without a null
            // check.
            if (condition == null)
            {
                throw new Exception("ExpressionConditionViewModel called with invalid argument (must be of type ExpressionConditionType");
            }
        }

        public override string DefaultDescription
        {
            get { return Localization.TranslateEnum(SpecialEventId.TestGenericExpression); }
        }

        public override string FullDescription
        {
            get
            {
                // Parts are joined with "; ", e.g. expression "a>1" plus base text "B" gives "a>1;
                // B", and the duration text is added only when the duration is nonzero.
                string combined = Expression;

                string eventConditionDescription = base.FullDescription;
                if (!String.IsNullOrWhiteSpace(eventConditionDescription))
                {
                    combined += "; " + eventConditionDescription;
                }
                
                if (IsTrueForXSeconds)
                {
                    combined += "; " + String.Format(Resources.Application.EventValueConditionViewModel_IsTrueFor_1_InThisState, Tools.SecondsToMinutes(MustBeTrueFor_Seconds, true));
                }

                return combined;
            }
        }

        public ICommand ExprSelectionchanged
        {
            // Each read returns a new DelegateCommand instance.
            get { return new DelegateCommand((o) => DoExprSelectionchanged()); }
        }

        public void DoExprSelectionchanged()
        {
        }


        public string Expression
        {
            get { return condition.Expression; }
            set
            {
                // The equality guard avoids a change notification when the text is unchanged.
                if (value == condition.Expression) return;
                condition.Expression = value;
                NotifyOfPropertyChange(() => Expression);
            }
        }

        public string SelectionDummy
        {
            get { return selectionDummy; }
            // There is no equality check, so picking an item whose token equals the current value
            // still raises the notification.
            set
            {
                selectionDummy = value;
                NotifyOfPropertyChange(() => SelectionDummy);
            }
        }

        private void UpdateExpression(string extra)
        {
            // An id "abc" becomes "{abc}".
            SelectionDummy = "{" + extra + "}";
        }

        public AdditionalSymptomResponseBase ParamSelection
        {
            // The getter returns null, so no selection is kept here; the setter only converts the
            // chosen item into a token.
            get { return null; }
            set
            {
                if (value != null)
                {
                    // existing element
                    UpdateExpression(value.Id.AllResponsesEnumToString());
                }
            }
        }

        public ObservableCollection<AdditionalSymptomResponseBase> ParamItems
        {
            get
            {
                // Vital signs are added before symptoms; if both come back empty, the query runs
                // again on the next read.
                if (paramItems == null || paramItems.Count == 0)
                {
                    this.paramItems = new ObservableCollection<AdditionalSymptomResponseBase>();
                    List<AdditionalSymptomResponseBase> vitalSigns;
                    List<AdditionalSymptomResponseBase> symptoms;
                    ResponseFactory.GetParamValueList(this.Container.Scenario,out vitalSigns, out symptoms);
                    vitalSigns.ForEach(paramItems.Add);
                    symptoms.ForEach(paramItems.Add);
                }
                return paramItems;
            }
        }

        public UDVChoice UDVSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    // existing element
                    UpdateExpression(value.UdvId);
                }
            }
        }

        public List<UDVChoice> UDVItems
        {
            get
            {
                if (udvItems == null || udvItems.Count == 0)
                {
                    udvItems = new List<UDVChoice>();
                    // With no user-defined variables the list stays empty and is rebuilt on every
                    // read.
                    if (Container.Scenario.UserDefinedVariables != null)
                    {
                        foreach (VariableDefinitionType def in Container.Scenario.UserDefinedVariables)
                        {
                            // Timer variables are left out here and are the only ones TimerItems
                            // takes, so each variable appears in exactly one of the two lists.
                            if (def.Type != VariableTypeEnum.TIMER_UP && def.Type != VariableTypeEnum.TIMER_DOWN)
                            {
                                udvItems.Add(new UDVChoice(def));
                            }
                        }
                    }
                }
                return udvItems;
            }
        }


        public TimeoutChoice TimerSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    // existing element
                    UpdateExpression(value.TimerId);
                }
            }
        }

        public List<TimeoutChoice> TimerItems
        {
            get
            {
                if (timerItems == null || timerItems.Count == 0)
                {
                    timerItems = new List<TimeoutChoice>();
                    if (Container.Scenario.UserDefinedVariables != null)
                    {
                        foreach (VariableDefinitionType def in Container.Scenario.UserDefinedVariables)
                        {
                            if (def.Type == VariableTypeEnum.TIMER_UP || def.Type == VariableTypeEnum.TIMER_DOWN)
                            {
                                timerItems.Add(new TimeoutChoice(def));
                            }
                        }
                    }
                }
                return timerItems;
            }
        }

        public CategoryItem EventSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    // existing element
                    UpdateExpression(value.EventId);
                }
            }
        }

        // only collect the value-events
        public ObservableCollection<CategoryItem> EventItems
        {
            get
            {
                // Events come from the global event library, not from the container's scenario,
                // and only those whose ValueEvent() is non-null are kept.
                if (currentScenarioEventItems == null || currentScenarioEventItems.Count == 0)
                {
                    currentScenarioEventItems = new ObservableCollection<CategoryItem>();
                    foreach (CategoryItem e in Globals.EventLibraryViewModel.ScenarioEventsAll)
                    {
                        if (e.AnyViewItem.ValueEvent() != null)
                        {
                            currentScenarioEventItems.Add(e);
                        }

                    }
                }
                // else current EventList is still valid
                return currentScenarioEventItems;

            }
        }


        /// <summary>
        /// Fixed at 1 to match the lower bound that MustBeTrueFor_Seconds enforces; assignments are
        /// discarded.
        /// </summary>
        public int Minimum { get { return 1; } set { } }

        public bool IsTrueForXSeconds
        {
            // A duration of zero means the option is off.
            get { return condition.MustBeTrueFor_Seconds != 0; }
            set
            {
                if (value)
                {
                    // The value is a uint, so this only fires at zero; turning the option on seeds
                    // one second and keeps any existing nonzero duration.
                    if (condition.MustBeTrueFor_Seconds <= 0)
                    {
                        condition.MustBeTrueFor_Seconds = 1;
                        NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                    }
                }
                else if (condition.MustBeTrueFor_Seconds > 0)
                {
                    condition.MustBeTrueFor_Seconds = 0;
                    NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                }
                // Raised on every set, even when the duration did not change.
                NotifyOfPropertyChange(() => IsTrueForXSeconds);
            }
        }
        public uint MustBeTrueFor_Seconds
        {
            get { return condition.MustBeTrueFor_Seconds; }
            set
            {
                // The equality check comes first, so assigning 0 while already 0 returns quietly
                // instead of throwing; turning the option off has to go through IsTrueForXSeconds.
                if (condition.MustBeTrueFor_Seconds == value) return;

                if (value < 1)
                {
                    throw new ValidationException(Resources.Application.Validation_ValueMustBeOneOrLarger);
                }

                condition.MustBeTrueFor_Seconds = value;

                NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                // A change from 0 to a nonzero value flips IsTrueForXSeconds, so that binding is
                // refreshed as well.
                NotifyOfPropertyChange(() => IsTrueForXSeconds);
            }
        }

        /// <summary>
        /// The auto-detect indicator gets an empty image source, a zero-width column and no
        /// tooltip.
        /// </summary>
        public string AutoDetectImageSource
        {
            get { return ""; }
        }
        public GridLength AutoDetectImageWidth
        {
            get { return new GridLength(0); }
        }

        public string AutoDetectTooltip
        {
            get { return ""; }
        }
    }

}
