/*
 * Dialog model in which the user either picks an existing category or types a new name, and the
 * choice is reported through OnOkEvent before the dialog closes. The event's category argument is
 * a CategoryType for an existing pick, the typed string for a new one, or null when Existing is
 * chosen with nothing selected. The existing list merges the categories of the current scenario's
 * event views with the event library's list, sorted and filtered by display name. Setting the
 * selection while that list is empty forces New.
 */
using Caliburn.Micro;
using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    public class ChooseCategoryViewModel : Screen, IEnterKey, IEscapeKey
    {
        private CategorySelectionType categorySelection;

        private IEnumerable<CategoryType> scenarioCategories;
        private IEnumerable<CategoryType> allCategories;

        public object Cookie;

        public ChooseCategoryViewModel()
        {
            // Sets the field directly and skips the setter's check, so the initial value is
            // Existing even when no categories exist.
            categorySelection = CategorySelectionType.Existing;
        }

        public void OnEnterKey()
        {
            Button_OK();
        }

        public void OnEscapeKey()
        {
            Close();
        }

        /// <summary>
        /// With New selected and an empty name, returns without raising the event or closing, so
        /// the dialog stays open. When no handler is attached, the dialog simply closes.
        /// </summary>
        public void Button_OK()
        {
            if (OnOkEvent != null)
            {
                object category = null;

                if (CategorySelection == CategorySelectionType.Existing && CurrentExistingCategory != null)
                {
                    category = CurrentExistingCategory;
                }
                else if (CategorySelection == CategorySelectionType.New)
                {
                    if (string.IsNullOrEmpty(NewCategoryName))
                    {
                        return;
                    }

                    category = NewCategoryName;
                }

                OnOkEvent(this, category);
            }

            Close();
        }

        public void Close()
        {
            TryCloseAsync();
        }

        public string EventName
        {
            get;
            set;
        }

        public CategorySelectionType CategorySelection
        {
            get
            {
                return categorySelection;
            }
            set 
            {
                // Any value is replaced by New when there is no category to pick from.
                if (AllCategories == null || AllCategories.FirstOrDefault() == null)
                {
                    categorySelection = CategorySelectionType.New;
                }
                else
                {
                    categorySelection = value;
                }
                NotifyOfPropertyChange(() => CategorySelection);
            }
        }

        public bool CategorySelectionEnabled
        {
            get
            {
                return AllCategories != null && AllCategories.FirstOrDefault() != null;
            }
        }

        public CategoryType CurrentExistingCategory
        {
            get;
            set;
        }

        public ICommand SelectCurrentNewCategoryCmd
        {
            get
            {
                // A new command object is built on every read.
                return new DelegateCommand(delegate(object id) { SelectCurrentNewCategory(id); });
            }
        }

        public void SelectCurrentNewCategory(object item)
        {
            // Items that are not a CategoryType are ignored. A CategoryType fills NewCategoryName
            // with its display name, and only NewCategoryName is announced to the view.
            if ((item is CategoryType))
            {
                CurrentNewCategory = item;
                NewCategoryName = (CurrentNewCategory as CategoryType).DisplayName.PrimitiveValue;
                NotifyOfPropertyChange(() => NewCategoryName);
            }
        }

        public string NewCategoryName
        {
            get;
            set;
        }

        public object CurrentNewCategory
        {
            get;
            set;
        }

        public enum CategorySelectionType
        {
            New,
            Existing
        }

        public delegate void OkEventHandler(object sender, object category);
        public event OkEventHandler OnOkEvent;

        public IEnumerable<CategoryType> ScenarioCategories
        {
            get
            {
                // The cached query is rebuilt while it is null or yields no first element, and it
                // stays null when there is no scenario or no event views. DefaultIfEmpty adds a
                // single null when no view has categories, and the later filter removes it.
                if (scenarioCategories == null || scenarioCategories.FirstOrDefault() == null)
                {
                    var scenario = Globals.Shell.GetScenario();
                    if (scenario != null && scenario.ScenarioFile.EventViews != null)
                    {
                        scenarioCategories = scenario.ScenarioFile.EventViews.EventViewCol
                                          .SelectMany(c => c.Categories == null ? Enumerable.Empty<CategoryType>() : c.Categories.CategoryCol)
                                          .DefaultIfEmpty();
                        scenarioCategories = scenarioCategories.Distinct().OrderBy(p => p == null ? "" : p.DisplayName.PrimitiveValue).Where(p => p != null && !string.IsNullOrEmpty(p.DisplayName.PrimitiveValue));
                        // Keeps one category per display name, the last one in the sorted
                        // sequence. Because the sort is stable, of two distinct categories with
                        // the same name, the one that came later in the event views survives.
                        scenarioCategories = scenarioCategories
                                          .GroupBy(g => g.DisplayName.PrimitiveValue)
                                          .Select(s => s.Last());
                    }
                }

                return scenarioCategories;
            }
        }

        public IEnumerable<CategoryType> AllCategories
        {
            get
            {
                if (allCategories == null || allCategories.FirstOrDefault() == null)
                {
                    // Union and Distinct drop equal entries, but no per-name grouping is done
                    // here. A library category that is not equal to a scenario one can therefore
                    // appear alongside it with the same display name.
                    allCategories = ScenarioCategories.Union(Globals.EventLibrary.GetCategoryList());
                    allCategories = allCategories.Distinct().OrderBy(p => p == null ? "" : p.DisplayName.PrimitiveValue).Where(p => p != null && !string.IsNullOrEmpty(p.DisplayName.PrimitiveValue));
                }
                return allCategories;
            }
        }
    }
}
