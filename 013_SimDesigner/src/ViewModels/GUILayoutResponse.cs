/*
 * Wraps a GUI layout response from the scenario file so the editor can pick its layout file and
 * reporter roles. The constructor matches the stored file name against the open scenario's layout
 * list to preselect an entry. Changing SelectedLayout writes the name straight into the wrapped
 * data and refreshes the summary text. ChangeReportRoles opens a checklist dialog and, on OK,
 * rewrites the role id list in the same data object.
 */
using System.Collections.ObjectModel;
using Zalrevel.ScenarioFileLib;
using System.Windows.Input;
using SimDesigner.Areas.Application.ViewModels;

namespace SimDesigner.ViewModels
{
    public class GUILayoutResponse : ResponseBase
    {
        public GUILayoutResponse(GUILayoutType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse) 
            : base(response, delete, browse)
        {
            this.response = response;

            // Preselection happens only on an exact, case-sensitive match; if the stored name is
            // not in the scenario's list, SelectedLayout stays null while response.FileName keeps
            // its value.
            foreach (var file in Globals.Shell.GetScenario().GUILayouts)
            {
                if (file == response.FileName)
                {
                    SelectedLayout = file;
                    break;
                }
            }
        }

        public override bool EqualsResponse(IResponseType obj)
        {
            // Casting to object forces a reference comparison, so only the very data object this
            // view model wraps counts as equal.
            return (object)response == obj;
        }

        public override string ValueText 
        { 
            get
            {
                var str = response.FileName;
                // Without roles the name may use the full 70 characters; with roles it is cut to
                // 20 so the role text fits. Example: a 25-character name with a 50-character role
                // text becomes 20 + "..." + ". " + 50 = 75 characters, which the second check cuts
                // to 67 + "..." = 70.
                var max = response.ReporterRoleIds == null ? 70 : 20;
                if (str.Length > max)
                    str = str.Substring(0, max) + "...";
                if (response.ReporterRoleIds != null)
                {
                    str += ". " + ReporterRolesText;
                    if (str.Length > 70)
                        str = str.Substring(0, 67) + "...";
                }
                return str;
            }
        }

        public override string DisplayName
        {
            get { return SimDesigner.Resources.Application.GUILayoutResponse_GUILayout; }
        }

        public string SelectedLayout
        {
            get => selectedLayout;
            set
            {
                // The guard avoids repeated notifications and keeps the constructor's assignment
                // of an identical name to a single write.
                if (selectedLayout == value)
                    return;  
                selectedLayout = value;
                response.FileName = value;
                
                NotifyOfPropertyChange(() => SelectedLayout);
                NotifyOfPropertyChange(() => ValueText);
            }
        }

        public ObservableCollection<string> AllLayouts => Globals.Shell.GetScenario().GUILayouts;
                    
        /// <summary>
        /// A new command object is created on each read.
        /// </summary>
        public ICommand ReportRolesCommand => new DelegateCommand((sel) => { ChangeReportRoles(); });

        public void ChangeReportRoles()
        {
            var items = StandardCategoryPresentationWrapper.GetCheckedReporterRoles(response.ReporterRoleIds);
            
            var vm = new SelectCheckedItemsDialogViewModel(SimDesigner.Resources.Application.SelectReporterRoles_Title3, items);
            
            vm.Deactivated += (o,e) =>
            {
                // Nothing changes unless the dialog was closed with OK; cancelling keeps the
                // existing role ids.
                if (e.WasClosed && vm.OKClicked)
                {
                    if (response.ReporterRoleIds == null)
                        response.ReporterRoleIds = new ReporterRoleIdsType();
                    
                    // The list is rebuilt from scratch, so roles unchecked in the dialog are
                    // dropped.
                    response.ReporterRoleIds.ReporterRoleIdCol.Clear();
                    
                    foreach (var item in vm.Items)
                    {
                        if (item.IsChecked)
                        {
                            var id = (uint)item.Value;
                            response.ReporterRoleIds.ReporterRoleIdCol.Add(id);
                        }
                    }
                    
                    // An empty selection is stored as null rather than an empty list, which
                    // ValueText treats as having no roles.
                    if (response.ReporterRoleIds.ReporterRoleIdCol.Count == 0)
                        response.ReporterRoleIds = null;
                    
                    this.NotifyOfPropertyChange(() => ReporterRolesText);
                }
                // The handler is asynchronous in shape, so it ends with an already completed task.
                return System.Threading.Tasks.Task.CompletedTask;
            };
            
            Globals.WindowManager.ShowDialog(vm);  
        }
        
        public string ReporterRolesText
        {
            get
            {
                var text = StandardCategoryPresentationWrapper.GetReporterRolesText(response.ReporterRoleIds, null);
            
                return text;
            }
        }

        /// <summary>
        /// True only when the open scenario defines at least one reporter role.
        /// </summary>
        public bool ReporterRolesVisible
        {
            get
            {
                return (Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles != null &&
                        Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol.Count > 0);
            }
        }

        private GUILayoutType  response;
       
        private string selectedLayout;
    }
}
