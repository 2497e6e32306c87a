/*
 * Presents one scenario category as a bindable view model: name, colour, icon and reporter roles
 * are read from and written to the wrapped CategoryType, and each setter raises a change
 * notification. When built with a non-null category it creates two item collections, correct
 * treatment (made current) and related events. Delete removes every item in those collections,
 * then the category data, then the wrapper itself through the handler. The static reporter-role
 * helpers read the role list from the scenario returned by Globals.Shell.GetScenario().
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalrevel.ScenarioFileLib;
using SimDesigner.Areas.Application.ViewModels;
using SimDesigner.ViewModels;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// View model for a category backed by CategoryPresentationData; most members do nothing or
    /// return defaults when that data holds no category.
    /// </summary>
    public class StandardCategoryPresentationWrapper : CategoryPresentationWrapperBase
    {
        /// <summary>
        /// Holds the category and the handler used to delete it; every property below reads through
        /// it.
        /// </summary>
        private CategoryPresentationData data;
        private WrapperRelay relay;

        /// <summary>
        /// With a null category no collections are added, so Collection stays empty and Delete only
        /// removes the data and the wrapper.
        /// </summary>
        public StandardCategoryPresentationWrapper(WrapperRelay relay, WrapperHandler wrapperHandler, CategoryPresentationData data) : base(wrapperHandler)
        {
            this.relay = relay;
            this.data = data;
            if(data.Category!=null)
            {
                // add collection for correct treatment
                ViewItemsCollectionData collectionData = new ViewItemsCollectionData(data, true);
                // The true flag is paired with the CorrectTreatment collection and false with
                // RelatedEvents; this first collection becomes CurrentCollection.
                CurrentCollection = new StandardViewItemsCollectionWrapper(relay, this, collectionData, ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment);
                Collection.Add(CurrentCollection);

                // add collect for other events
                ViewItemsCollectionData collectionData2 = new ViewItemsCollectionData(data, false);
                var collection2 = new StandardViewItemsCollectionWrapper(relay, this, collectionData2, ViewItemsCollectionWrapperBase.ViewItemsCollectionType.RelatedEvents);
                Collection.Add(collection2);
            }
        }


        /// <summary>
        /// Comes from the relay rather than from this category's own collections.
        /// </summary>
        public IEnumerable<string> UsedEvents
        {
            get
            {
                return relay.GetUsedEvents();
            }
        }


        public bool Delete()
        {
            if (Collection.Count>0)
            {
                foreach (var viewItemsCollection in Collection)
                {
                    foreach (var item in viewItemsCollection.ItemsList.ToList()) // .ToList() creates a copy so we are not modifying the collection itself
                        item.Delete();
                }
            }
            // Because of short-circuiting, the handler is asked to drop this wrapper only when
            // deleting the category data returned true.
            return data.Delete() && wrapperHandler.DeleteCategory(this);
        }
        /// <summary>
        /// Returns an empty string when there is no category; the setter ignores writes in that
        /// case and when the name is unchanged.
        /// </summary>
        public override string Name
        {
            get
            {
                if (data.Category!=null)
                    return data.Category.DisplayName.PrimitiveValue;
                return "";
            }
            set
            {
                if(data.Category!=null)
                {
                    if(data.Category.DisplayName.PrimitiveValue!=value)
                    {
                        // The stored name is the validated result, which can differ from the typed
                        // value.
                        data.Category.DisplayName.PrimitiveValue = DataModelHelpers.ValidateCategoryName(relay.GetLifeCycleViewModel().EventView,value, false);
                        // Notifies only when validation changed the name, so the bound control
                        // shows the adjusted name instead of the text the user typed.
                        if (value != data.Category.DisplayName.PrimitiveValue)
                            NotifyOfPropertyChange(() => Name);
                    }
                }
            }
        }
        /// <summary>
        /// Shifted by one so that 0 means no colour: stored index 2 reads as 3, and setting 3
        /// stores 2.
        /// </summary>
        public override int CategoryColorIndex
        {
            get
            {
                if (data.Category!=null)
                {
                    if (data.Category.IsValidColorIndex)
                        return (int)data.Category.ColorIndex + 1;
                }
                return 0;
            }
            set
            {
                if (data.Category!=null)
                {
                    if (value>0)
                    {
                        data.Category.ColorIndex = (uint)(value-1);
                    }
                    else
                    {
                        // Zero or a negative value clears the colour by marking the stored index
                        // invalid rather than writing a number.
                        data.Category.IsValidColorIndex = false;
                    }
                    NotifyOfPropertyChange(() => CategoryColorIndex);
                }
            }
        }
        public override void ChangeIcon()
        {
            // The browse callback writes the chosen icon through IconName, which raises the
            // notification, and returns true.
            relay.browseIcons(IconName, (f) =>
            {
                IconName = f;
                return true;
            });
        }
        /// <summary>
        /// Empty when there is no category or its icon id is not marked valid.
        /// </summary>
        public override string IconName
        {
            get
            {
                if(data.Category!=null)
                {
                    if (data.Category.IsValidIconId)
                        return data.Category.IconId;
                }
                return "";
            }
            set
            {
                if(data.Category!=null)
                {
                    data.Category.IconId = value;
                    NotifyOfPropertyChange(() => IconName);
                }
            }
        }

        public override string ReporterRolesText => GetReporterRolesText(data.Category.ReporterRoleIds);

        /// <summary>
        /// Starts from the resource prefix and appends, for each id, the name of the matching
        /// scenario role, separated by ", ". With ids [1,2] naming roles A and B the result is
        /// prefix + "A, B". Ids with no matching role add no text but still advance the counter.
        /// Extras follow, joined by ", ", with one more ", " first if any ids were counted. With
        /// ids [1] and extras ["X","Y"] the result is prefix + "A, X, Y".
        /// </summary>
        public static string GetReporterRolesText(ReporterRoleIdsType ids, List<string> extras = null)
        {
            var text = SimDesigner.Resources.Application.SelectReporterRoles_Text;
            var count = 0;
            if (ids != null)
            {
                foreach (var id in ids.ReporterRoleIdCol)
                {
                    foreach (var o in Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol)
                    {
                        if (id == o.Id)
                        {
                            text += o.Name.PrimitiveValue;
                            // The last id by position gets no trailing separator.
                            if (count >= ids.ReporterRoleIdCol.Count - 1)
                                break;
                            text += ", ";
                            break;
                        }
                    }
                    ++count;
                }
            }
            if (extras != null)
            {
                if (count > 0)
                    text += ", ";
                count = 0;
                foreach (var extra in extras)
                {
                    text += extra;
                    if (count < extras.Count - 1)
                    {
                        text += ", ";
                    }
                    ++count;
                }
            }
            return text;
        }
        /// <summary>
        /// Yields one CheckedItem per scenario role, checked when its id appears in ids. A null ids
        /// leaves every item unchecked, and a scenario without reporter roles gives an empty list.
        /// </summary>
        public static List<CheckedItem> GetCheckedReporterRoles(ReporterRoleIdsType ids)
        {
            var l = new List<CheckedItem>();
            if (Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles != null)
            {
                foreach (var reporterRole in Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol)
                {
                    bool isChecked = false;
                    if (ids!=null)
                    {
                        foreach (var reporterRoleId in ids.ReporterRoleIdCol)
                        {
                            if (reporterRoleId==reporterRole.Id)
                            {
                                isChecked = true;
                                break;
                            }
                        }
                    }
                    l.Add(new CheckedItem(reporterRole.Name.PrimitiveValue, reporterRole.Id, isChecked));
                }
            }
            return l;
        }

        /// <summary>
        /// Changes are applied only in the Deactivated handler, and only when the dialog closed
        /// with OK; cancelling leaves the category as it was.
        /// </summary>
        public override void ChangeReportRoles()
        {
            var checkedItem = GetCheckedReporterRoles(data.Category.ReporterRoleIds);
            SimDesigner.Areas.Application.ViewModels.SelectCheckedItemsDialogViewModel vm = new Areas.Application.ViewModels.SelectCheckedItemsDialogViewModel(SimDesigner.Resources.Application.SelectReporterRoles_Title, checkedItem);
            vm.Deactivated += (object o, DeactivationEventArgs e) =>
            {
                if (e.WasClosed && vm.OKClicked)
                {
                    if (data.Category.ReporterRoleIds==null)
                        data.Category.ReporterRoleIds = new ReporterRoleIdsType();
                    // The id list is rebuilt from the checked dialog items, whose Value is cast to
                    // uint.
                    data.Category.ReporterRoleIds.ReporterRoleIdCol.Clear();
                    foreach (var item in vm.Items)
                    {
                        if(item.IsChecked)
                        {
                            uint id = (uint)item.Value;
                            data.Category.ReporterRoleIds.ReporterRoleIdCol.Add(id);
                        }
                    }
                    // An empty selection is stored as a null ReporterRoleIds rather than an empty
                    // list.
                    if (data.Category.ReporterRoleIds.ReporterRoleIdCol.Count == 0)
                    {
                        data.Category.ReporterRoleIds = null;
                    }
                    else if (data.Category.ReporterRoleIds.ReporterRoleIdCol.Count == 1)
                    {
                        // only one reporter role specified for this category, so set the default category color to the one defined by this reporter role (if specified)
                        foreach (var reporterRole in Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol)
                        {
                            if (reporterRole.Id==data.Category.ReporterRoleIds.ReporterRoleIdCol[0])
                            {
                                if (reporterRole.IsValidDefaultColorIndex && reporterRole.DefaultColorIndex!=-1)
                                    CategoryColorIndex = reporterRole.DefaultColorIndex+1;
                                break;
                            }
                        }
                    }
                    // The text is derived from the ids, so it must be re-announced after they
                    // change.
                    NotifyOfPropertyChange(() => ReporterRolesText);
                }
                return Task.CompletedTask;
            };
            // The handler is attached before the dialog is shown, so it is in place when the
            // dialog closes.
            Globals.WindowManager.ShowDialog(vm);
        }
    }


    /// <summary>
    /// Pairs a category with the handler that owns it; both are fixed at construction.
    /// </summary>
    public class CategoryPresentationData
    {
        public CategoryPresentationData(WrapperHandler handler, CategoryType category)
        {
            Handler = handler;
            Category = category;
        }

        /// <summary>
        /// Forwards the deletion to the handler and returns its result.
        /// </summary>
        public bool Delete()
        {
            return Handler.DeleteCategory(Category);
        }
        public WrapperHandler Handler { get; private set; }
        public CategoryType Category { get; private set; }
    }
}
