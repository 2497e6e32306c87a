/*
 * Wraps an input dialog response, exposing its dialog Id for editing and the names of the
 * scenario's input dialogs as choices. Editing the dialog itself is handed to the delegate
 * supplied by the owner, reached through EditInputDialog or EditCommand.
 */
using Zalrevel.ScenarioFileLib;
using System.Collections.Generic;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    public class InputDialogResponse : ResponseBase
    {
        public delegate void EditInputDialogDelegate(IResponseBase response);
        public Zalrevel.ScenarioFileLib.InputDialogResponseType Response => response;

        public InputDialogResponse(Zalrevel.ScenarioFileLib.InputDialogResponseType response,  Zalrevel.ScenarioFileLib.InputDialogsType dialogs, DeleteResponseDelegate delete, EditInputDialogDelegate edit, BrowseResponseDelegate browse) 
            : base(response, delete, browse)
        {
            this.response = response;
            this.dialogs = dialogs;
            editInputDialog = edit;
        }

        public bool IsEditingChoice { get; set; }

        public override bool IsEditing
        {
            get { return IsEditingChoice; }
            // Writes are ignored; the editing state comes only from IsEditingChoice.
            set {}
        }

        public void EditInputDialog()
        {
            // With no delegate the call does nothing.
            if (editInputDialog != null)
                editInputDialog(this);
        }

        public string Id
        {
            get { return response.Id; }
            // Every set notifies, even with an unchanged value, and ValueText is refreshed too
            // because it returns Id.
            set
            {
                response.Id = value;
                NotifyOfPropertyChange(() => Id);
                NotifyOfPropertyChange(() => ValueText);
            }
        }

        public override bool EqualsResponse(IResponseType other)
        {
            return (object)other == response;
        }

        public override string ValueText
        {
            get
            {
                return Id;
            }
        }

        public override string DisplayName
        {
            get { return SimDesigner.Resources.Application.InputDialogResponse_DisplayName; }
        }

        public List<string> DialogItems
        {
            get
            {
                // Built once on first read and then cached, so dialogs added later do not appear;
                // a null dialogs collection yields an empty list.
                if (dialogItems == null)
                {
                    dialogItems = new List<string>();
                    if (dialogs != null)
                    {
                        foreach (var opt in dialogs.InputDialogCol)
                        {
                            dialogItems.Add(opt.DialogName);
                        }
                    }
                }
                return dialogItems;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                // A new command is created on each read.
                return new DelegateCommand((o) => EditInputDialog() );
            }
        }

        private InputDialogResponseType response;
        private InputDialogsType dialogs;
        private EditInputDialogDelegate editInputDialog;
        private List<string> dialogItems;
    }
}
