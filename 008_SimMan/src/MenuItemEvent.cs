/*
 * Runs a dialog for a scenario event tied to a menu item. It keeps the event's name, source, type
 * and value in the inherited eventElement and offers activated/released radio buttons. One
 * initialize overload must run before use: the menu-item overload fills eventElement at once,
 * while the manikin-menu overload defers the item lookup until UnPackAttributes reads a name.
 * setAttributes labels the buttons from the item's activation type, and getAttributes writes them
 * back as "1" or "0". In scenario mode, action items confirm themselves in setAttributes, and
 * showThis skips EVENT-type items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SapsCommonResources;
using OpenSaveLibrary;
using SAPSMenuItemsLib;
using ElteNo;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
	public class MenuItemEvent : GenericVariableEvent
	{
		private ManikinEventMenu manikinEventMenu = null;
		/// <summary>
		/// Stays null until an initialize call or UnPackAttributes sets it; members that read
		/// ActionActivationType rely on it.
		/// </summary>
		protected SAPSToolStripMenuItemBase menuItem = null;

		protected RadioButton releasedButton;
		protected RadioButton activatedButton;

		public MenuItemEvent()
		{
			InitializeComponent();
			setEventName("MenuItemEvent");
			AdjustLayout();
		}

		public void initialize(SAPSToolStripMenuItemBase menuItem_)
		{
			menuItem = menuItem_;
			// Starts as a document-sourced EVENT entry named by the item's parameter name;
			// getAttributes may later change the type.
			eventElement = new GenericVariableEventElement();
			eventElement.source = GenericVariableEvent.Source.DOC;
			eventElement.type = GenericVariableEvent.Type.EVENT;
			eventElement.name = menuItem.ParameterName;
		}

		public void initialize(ManikinEventMenu manikinEventMenu_)
		{
			manikinEventMenu = manikinEventMenu_;
			eventElement = new GenericVariableEventElement();
		}

		public override void UnPackAttributes(String attributes)
		{
			// Empty input keeps the values set by initialize.
			if(attributes == "")
				return;

			base.UnPackAttributes(attributes);

			eventElement.name = getElement("name");

			// The lookup runs only when no item was given, so a directly supplied menu item is
			// never replaced.
			if(menuItem == null && manikinEventMenu != null)
				menuItem = manikinEventMenu.getMenuItemFromParameterName(eventElement.name);

			// Source and type strings matching no enum name leave the earlier values unchanged.
			string source = getElement("source");
			if(source == GenericVariableEvent.Source.DOC.ToString())
				eventElement.source = GenericVariableEvent.Source.DOC;
			if(source == GenericVariableEvent.Source.MODEL.ToString())
				eventElement.source = GenericVariableEvent.Source.MODEL;

			string type = getElement("type");
			if(type == GenericVariableEvent.Type.BOOL.ToString())
				eventElement.type = GenericVariableEvent.Type.BOOL;
			if(type == GenericVariableEvent.Type.INT.ToString())
				eventElement.type = GenericVariableEvent.Type.INT;
			if(type == GenericVariableEvent.Type.DOUBLE.ToString())
				eventElement.type = GenericVariableEvent.Type.DOUBLE;
			if(type == GenericVariableEvent.Type.EVENT.ToString())
				eventElement.type = GenericVariableEvent.Type.EVENT;

			eventElement.data = getElement("value");
			// Only the exact value "1" checks activated; any other value checks released.
			if(eventElement.data == "1")
				activatedButton.Checked = true;
			else
				releasedButton.Checked = true;
		}

		public override void setAttributes()
		{
			base.setAttributes();

			// automatically activate event if it is an event
			if(RuntimeModeController.IsScenarioMode())
			{
				// Action items need no choice, so in scenario mode the dialog confirms, disposes
				// and returns before any labeling.
				if( menuItem.ActionActivationType == ActionType.ACTION)
				{
					fireOK();
					base.Dispose(true);
					return;
				}
			}

			string activateString, deactivateString;
			getActivateStrings(menuItem, out activateString, out deactivateString);

			if(menuItem.ActionActivationType == ActionType.ACTION)
			{
				// Action items have no on/off state, so both buttons are hidden.
				activatedButton.Visible = false;
				releasedButton.Visible = false;
			}

			activatedButton.Text = activateString;
			releasedButton.Text = deactivateString;

			Text = menuItem.Text;
		}

		public override string getAttributes()
		{
			// Action items are saved as EVENT with their data untouched; others are saved as BOOL
			// with "1" for activated and "0" for released.
			if(menuItem.ActionActivationType == ActionType.ACTION)
			{
				eventElement.type = GenericVariableEvent.Type.EVENT;
			}
			else
			{
				eventElement.type = GenericVariableEvent.Type.BOOL;
				if(activatedButton.Checked)
					eventElement.data = "1";
				else
					eventElement.data = "0";
			}

			return base.getAttributes();
		}

		public override Zalrevel.ScenarioFileLib.IConditionType writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ConditionsType conditions)
		{
			// This one name becomes a tag condition on "Stomach distention": the returned
			// any-condition is added to the collection, and the out condition is returned.
			if (eventElement.name == "Stomach inflation/main")
			{
				Zalrevel.ScenarioFileLib.IConditionType cond;
				Zalrevel.ScenarioFileLib.AnyConditionType cond2 = Unified.getConditionFromTag("Stomach distention", !activatedButton.Checked, out cond);
				conditions.ConditionCol.Add(cond2);
				return cond;
			}
			else if (menuItem.ActionActivationType == ActionType.ACTION)
			{
				// Action events always pass false for the released flag.
				return Unified.getConditionFromDocName(conditions, eventElement.name, getIdentification(), false);
			}
			else
			{
				return Unified.getConditionFromDocName(conditions, eventElement.name, getIdentification(), (!activatedButton.Checked));
			}
		}


		/// <summary>
		/// Maps the activation type to the two button labels. CUSTOM translates the item's own
		/// strings, and any other unlisted type gives empty labels.
		/// </summary>
		public void getActivateStrings(SAPSToolStripMenuItemBase menuItem, out string activateString, out string deactivateString)
		{
			switch(menuItem.ActionActivationType)
			{
				case(ActionType.ON_OFF):
				{
					activateString = Params.resTranslate("ActionActivateString");
					deactivateString = Params.resTranslate("ActionDeactivateString");
					break;
				}
				case(ActionType.START_STOP):
				{
					activateString = Params.resTranslate("ActionOnString");
					deactivateString = Params.resTranslate("ActionOffString");
					break;
				}
				case(ActionType.INC_DEC):
				{
					activateString = Params.resTranslate("ActionStartString");
					deactivateString = Params.resTranslate("ActionStopString");
					break;
				}
				case(ActionType.ADD_REMOVE):
				{
					activateString = Params.resTranslate("ActionAddString");
					deactivateString = Params.resTranslate("ActionRemoveString");
					break;
				}
				case(ActionType.CUSTOM):
				{
					activateString = Params.resTranslate(menuItem.CustomActivateString);
					deactivateString = Params.resTranslate(menuItem.CustomDeactivateString);
					break;
				}
				default:
				{
					activateString = "";
					deactivateString = "";
					break;
				}

			}
		}

		public override String getIdentification()
		{
			if(menuItem == null)
			{
				// Without a menu item, the tag of the matching action from all common lists is
				// returned, or a fixed placeholder when the tag is null or empty.
				ActionStruct actionStructDoc = CommonActionsHandler.get().getActionFromDocParamInAllLists(eventElement.name);
				String actionTag = actionStructDoc.tag;
				if(actionTag != null && actionTag.Length > 0)
					return actionTag;

				// fallback
				return ("(unknown name for event)");
			}

			String identification = menuItem.Text;

			if(menuItem.ActionActivationType != ActionType.ACTION)
			{
				if(eventElement.data != null)
				{
					String activateString, deactivateString;
					getActivateStrings(menuItem, out activateString, out deactivateString);

					// Data above zero appends the activate label and zero or less the deactivate
					// one, e.g. "1" gives the item text plus the activate label; non-numeric data
					// makes int.Parse throw.
					string actionString = (int.Parse(eventElement.data) > 0) ? activateString : deactivateString;
					identification += " " + actionString;
				}
			}

			return identification;
		}

		protected override void onCancel()
		{
			// In scenario mode, the base cancel handling is skipped.
			if(!RuntimeModeController.IsScenarioMode())
				base.onCancel();
		}

		public override void showThis(SimMan.ScenEdit owner)
		{
			// In scenario mode, EVENT-type entries return without showing the dialog.
			if(RuntimeModeController.IsScenarioMode() && eventElement.type == GenericVariableEvent.Type.EVENT)
				return;

			base.showThis(owner);
		}


		private void InitializeComponent()
		{
			this.releasedButton = new System.Windows.Forms.RadioButton();
			this.activatedButton = new System.Windows.Forms.RadioButton();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			this.secondUpDown.BeginInit();
			this.minuteUpDown.BeginInit();
			this.OKCancelPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// contentPanel
			//
			this.contentPanel.Controls.Add(this.releasedButton);
			this.contentPanel.Controls.Add(this.activatedButton);
			this.contentPanel.Size = new System.Drawing.Size(491, 203);
			//
			// bottomPanel
			//
			this.bottomPanel.Location = new System.Drawing.Point(0, 203);
			this.bottomPanel.Size = new System.Drawing.Size(491, 104);
			//
			// testButton
			//
			this.testButton.Location = new System.Drawing.Point(7, 0);
			//
			// OKCancelPanel
			//
			this.OKCancelPanel.Size = new System.Drawing.Size(131, 29);
			//
			// theCancelButton
			//
			this.theCancelButton.Location = new System.Drawing.Point(71, 4);
			//
			// releasedButton
			//
			this.releasedButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.releasedButton.Location = new System.Drawing.Point(59, 67);
			this.releasedButton.Name = "releasedButton";
			this.releasedButton.Size = new System.Drawing.Size(168, 24);
			this.releasedButton.TabIndex = 3;
			this.releasedButton.Text = "<Released>";
			//
			// activatedButton
			//
			this.activatedButton.Checked = true;
			this.activatedButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.activatedButton.Location = new System.Drawing.Point(59, 35);
			this.activatedButton.Name = "activatedButton";
			this.activatedButton.Size = new System.Drawing.Size(168, 24);
			this.activatedButton.TabIndex = 2;
			this.activatedButton.TabStop = true;
			this.activatedButton.Text = "<Activated>";
			//
			// MenuItemEvent
			//
			this.ClientSize = new System.Drawing.Size(491, 307);
			this.Name = "MenuItemEvent";
			this.contentPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			this.secondUpDown.EndInit();
			this.minuteUpDown.EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
