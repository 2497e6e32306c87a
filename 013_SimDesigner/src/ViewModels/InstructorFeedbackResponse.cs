/*
 * Wraps an instructor feedback response: message text, feedback type, popup color and reporter
 * roles. The constructor may replace the feedback with an empty default string and set the type to
 * Neutral, then builds the popup color list. PopupColorIndex shifts the stored zero-based color
 * index up by one so that 0 can mean no color, matching the list where a Default entry precedes
 * the colors. Choosing exactly one reporter role in the role dialog also applies that role's
 * default color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.Areas.Application.ViewModels;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    public class InstructorFeedbackResponse : ResponseBase
    {
        public InstructorFeedbackResponseType Response => response;

        public InstructorFeedbackResponse(Zalrevel.ScenarioFileLib.InstructorFeedbackResponseType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse) 
            : base(response, delete, browse)
        {
            this.response = response;
            if (!this.response.IsValidFeedbackType)
            {
                this.response.Feedback = Localization.CreateDefaultTranslatableStringType("");
            }
            if (!this.response.IsValidFeedbackType)
                this.response.FeedbackType = FeedbackEnum.Neutral;            
            PopulateColorItems();
        }

        public override bool EqualsResponse(IResponseType other)
        {
            return (object)other == response;
        }

        public override string ValueText 
        { 
            get
            {
                var str = response.Feedback.PrimitiveValue;
                // Newlines become spaces and each pair of spaces is replaced once, so four spaces
                // shrink to two; text over 20 characters is cut to 20 plus "...", then the
                // translated feedback type follows after a comma.
                str = str.Replace('\n', ' ').Replace("  ", " ");
                if (str.Length > 20)
                    str = str.Substring(0, 20) + "...";
                return str + ", " + Localization.TranslateEnum(FeedbackType);
            }
        }

        public override string DisplayName
        {
            get { return SimDesigner.Resources.Application.Text_InstructorMessage; }
        }

        public string Feedback
        {
            get { return response.Feedback.PrimitiveValue; }
            set
            {
                if (response.Feedback.PrimitiveValue == value)
                    return;
                response.Feedback.PrimitiveValue = value;
                NotifyOfPropertyChange(() => Feedback);
            }
        }

        public FeedbackEnum FeedbackType
        {
            get { return response.FeedbackType; }
            set
            {
                if (response.FeedbackType == value)
                    return;
                response.FeedbackType = value;
                NotifyOfPropertyChange(() => FeedbackType);
            }
        }

        public List<FeedbackEnum> FeedbackTypeItems
        {
            get
            {
                var items = Tools.GetNames<FeedbackEnum>();
                // Any is removed so it is not offered as a choice for a response's feedback type.
                items.Remove(FeedbackEnum.Any);
                return items;
            }
        }
        
        public int PopupColorIndex
        {
            get
            {
                // 0 stands for no color; a valid stored index is shown one higher, for example
                // ColorIndex 2 becomes 3.
                return response.IsValidColorIndex  ?  (int)response.ColorIndex + 1 : 0;
            }
            set
            {
                // The reverse mapping: 3 stores ColorIndex 2, while 0 or less marks the color
                // index invalid instead of storing a value.
                if (value > 0)
                    response.ColorIndex = (uint)value - 1;
                else
                    response.IsValidColorIndex = false;
                NotifyOfPropertyChange(() => PopupColorIndex);
            }
        }

        private void PopulateColorItems()
        {
            // Each color gets a label one above its position, "1" for the first, so list positions
            // line up with PopupColorIndex once the Default entry is inserted at 0.
            PopupColorItems =
                Globals.ColorTable.Select(x => new Tuple<string, string>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();
            // The Default entry uses Transparent as its color and sits at position 0, the value
            // PopupColorIndex reports when no color is set.
            PopupColorItems.Insert(0, new Tuple<string, string>(Localization.TranslateGUI("Default"), "Transparent"));
        }

        public List<Tuple<string, string>> PopupColorItems
        {
            get;
            set;
        }
        
        public ICommand ReportRolesCommand => new DelegateCommand((sel) => { ChangeReportRoles(); });

        public void ChangeReportRoles()
        {
            var items = StandardCategoryPresentationWrapper.GetCheckedReporterRoles(response.ReporterRoleIds);
            
            var vm = new SelectCheckedItemsDialogViewModel(SimDesigner.Resources.Application.SelectReporterRoles_Title2, items);
            
            vm.Deactivated += (o,e) =>
            {
                // Nothing changes unless the dialog was closed with OK.
                if (e.WasClosed && vm.OKClicked)
                {
                    if (response.ReporterRoleIds == null)
                        response.ReporterRoleIds = new ReporterRoleIdsType();
                    
                    // The id list is rebuilt from the checked items only, and an empty result
                    // leaves ReporterRoleIds null.
                    response.ReporterRoleIds.ReporterRoleIdCol.Clear();
                    
                    foreach (var item in vm.Items)
                    {
                        if (item.IsChecked)
                        {
                            var id = (uint)item.Value;
                            response.ReporterRoleIds.ReporterRoleIdCol.Add(id);
                        }
                    }
                    
                    if (response.ReporterRoleIds.ReporterRoleIdCol.Count == 0)
                        response.ReporterRoleIds = null;
                    else if (response.ReporterRoleIds.ReporterRoleIdCol.Count == 1)
                    {
                        // With exactly one role chosen, that role's default color becomes the
                        // popup color: a DefaultColorIndex of 4 sets PopupColorIndex 5, which
                        // stores ColorIndex 4; an invalid or -1 default leaves the color as it
                        // was.
                        foreach (var role in Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol)
                        {
                            if (role.Id == response.ReporterRoleIds.ReporterRoleIdCol[0])
                            {
                                if(role.IsValidDefaultColorIndex && role.DefaultColorIndex != -1)
                                    PopupColorIndex = role.DefaultColorIndex + 1;
                                break;
                            }
                        }
                    }
                    
                    this.NotifyOfPropertyChange(() => ReporterRolesText);
                }
                return System.Threading.Tasks.Task.CompletedTask;
            };
            
            Globals.WindowManager.ShowDialog(vm);
        }
        
        public string ReporterRolesText
        {
            get
            {
                return StandardCategoryPresentationWrapper.GetReporterRolesText(response.ReporterRoleIds, null);
            }
        }

        public bool ReporterRolesVisible
        {
            get
            {
                // Hidden when the scenario has no reporter roles or the feedback type is Any.
                return (Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles != null &&
                        Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol.Count > 0 && 
                        FeedbackType != FeedbackEnum.Any);
            }
        }
        
        private InstructorFeedbackResponseType  response;
    }
}
