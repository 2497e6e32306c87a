using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Starts or stops a drug handler: the airway handler's dialog, attributes and Unified form, with
	/// the drug handlers' folder, extension, texts and SOL command.
	/// </summary>
	public class DrugHandlerAction : AirwayHandlerAction
	{
		public DrugHandlerAction()
		{
			this.Name = "DrugHandlerAction";
			this.Text = Params.resTranslate("titleDrugHandlerText");
			Control groupBox = contentPanel.Controls["groupBox1"];
			// The base lists the airway handlers; the same tree lists the drug handlers instead.
			MyFileTreeView theTree = groupBox.Controls.OfType<MyFileTreeView>().First();
			try
			{
				theTree.fill(Params.UserBase + Params.DRUG_HANDLERS_DIR, Params.DRUG_HANDLER_EXTENSION, false);	//Fill in the tree with drug handler files
				theTree.displayBgText(theTree.Nodes.Count == 0, Params.resTranslate("NoDrugHandlersAvailText"));
			}
			catch (Exception ex)
			{
				theTree.displayBgText(true, Params.resTranslate("ErrLoadingDrugHandlersText"));
				Params.log(DateTime.Now.ToString()+" (DrugHandlerAction.cs) DrugHandlerAction() : Error loading drug handler. Message is ");
				Params.log("    "+ex.Message);
			}
			// The base's edit button opens the selection as an airway handler; here it opens it as a
			// drug handler.
			Control editButton = groupBox.Controls["editButton"];
			MethodInfo airwayEdit = typeof(AirwayHandlerAction).GetMethod("OnEditClicked", BindingFlags.Instance | BindingFlags.NonPublic);
			editButton.Click -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), this, airwayEdit);
			editButton.Click += new EventHandler(OnEditClicked);
		}

		/// <summary>
		/// The selected path, the part of the attributes before the first ';'.
		/// </summary>
		private string SelectedPath
		{
			get { return getAttributes().Split(';')[0]; }
		}

		public override string getAssociatedCode()
		{
			// For example: SendDrugHandlerAction {"path"} 0 when stop is checked.
			return "SendDrugHandlerAction" + base.getAssociatedCode().Substring("SendAirwayHandlerAction".Length);
		}

		public override string getIdentification()
		{
			if (getAttributes().EndsWith(";0;")) // The default case is the start case
			{
				return Params.resTranslate("stopDrugHandlerText") + " ";
			}
			return Params.resTranslate("startDrugHandlerText") + ": " + SelectedPath;
		}

		private void OnEditClicked(object sender, System.EventArgs e)
		{
			Win32.startHandler(SelectedPath+Params.DRUG_HANDLER_EXTENSION);  //Open the drug handler in the application associated with its file type
		}
	}
}
