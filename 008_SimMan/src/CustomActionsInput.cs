using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SapsCommonResources;
using Zalrevel.ScenarioFileLib;


namespace SimMan{
	/// <summary>
	/// Event that lets the user pick one of the custom actions
	/// </summary>
	public class CustomActionsInput : ScenarioElement {
		private System.Windows.Forms.Label predefinedLabel;
        private System.Windows.Forms.ListBox customListBox;
		private System.ComponentModel.IContainer components = null;

        public CustomActionsInput(){
			InitializeComponent();
			// Filled at construction, because UnPackAttributes can only select items already in
			// the list.
			fillListBox();
			// Stays disabled until the list selection changes.
			OKButton.Enabled = false;

			// Localization
			predefinedLabel.Text = Params.resTranslate("predefinedText");
			this.Text = Params.resTranslate("customActionsText");
			AdjustLayout();
		}

		private void fillListBox(){
			// This rereads the action file, so each new dialog shows the file's current contents.
			List<ActionStruct> tActions = CustomActionsHandler.get().getCustomActionList();
			foreach (ActionStruct tAction in tActions){
				customListBox.Items.Add( tAction );
			}
		}

		/// <summary>
		/// Also fires when UnPackAttributes selects an item in code, which enables OK.
		/// </summary>
		private void customListBox_SelectedIndexChanged(object sender, EventArgs e){
			OKButton.Enabled = true;
		}

		#region ScenarioElement Members
		/// <summary>
		/// Returns whether the object defines an event
		/// </summary>
		/// <returns></returns>
		public override bool isEventType(){
			return true;
		}

		/// <summary>
		/// Decodes the legacy action attributes from the text file to set the properties of the object
		/// </summary>
		/// <param name="attributes"></param>
		public override void UnPackAttributes(string attributes) {
			if (attributes == null) {
				attributes="";
			}
			// Only the first ";"-separated token is used, and it is compared with actionName, not
			// tag.
			SupportClass.Tokenizer tokens=new SupportClass.Tokenizer( attributes, ";" );
			if (tokens.HasMoreTokens()) {
                string tTag = tokens.NextToken();
                foreach (ActionStruct tAction in customListBox.Items) {
                    if (tTag == tAction.actionName) {
                        int tIndex = customListBox.Items.IndexOf(tAction);
                        customListBox.SelectedIndex = tIndex;
                        break;
                    }
                }
                // Only reached with no selection at all. If an item was already selected and
                // nothing matched, that selection stays and no entry is added.
                if (customListBox.SelectedIndex == -1) {
                    // The saved name is not in the file, so an entry is added for it with tag and
                    // name both set to the token, then selected. This keeps the action in the
                    // scenario.
                    ActionStruct tAction = new ActionStruct();
                    tAction.tag = tTag;
                    tAction.actionName = tTag;
                    int tIndex = customListBox.Items.Add(tAction);
                    customListBox.SelectedIndex = tIndex;
                    CommonActionsHandler.get().addEvent(this);
                }

			}
		}

		/// <summary>
		/// Gets the action attributes from the HLF panel and save them; used when the user has canceled out of the HLF
		/// panel and we need to cancel the effects by calling this method
		/// </summary>
		public override void setAttributes(){
			theCancelAttributes=getAttributes();
		}

		/// <summary>
		/// Gets the action attributes from the object and save them in a string argument
		/// </summary>
		/// <returns></returns>
		public override string getAttributes(){
			// With nothing selected the attribute string is empty.
			if (customListBox.SelectedIndex == -1){
				return "";
			} else {
				ActionStruct tSel = customListBox.SelectedItem as ActionStruct;
				return tSel.actionName;
			}
		}

        /// <summary>
        /// Writes the object's content to the conditions
        /// </summary>
        /// <param name="conditions"></param>
        public override IConditionType writeToUnifiedFormat(ConditionsType conditions) {
            int tIndex = customListBox.SelectedIndex;
            ActionStruct tSel = customListBox.SelectedItem as ActionStruct;
            // Requires a selected item. Actions loaded from the file or added by UnPackAttributes
            // never set abcCategory, so it is written as the default "!".
            return Unified.getConditionFromCustomId(conditions, tSel.actionName, tSel.abcCategory);
        }

        public override void onExit() {
            base.onExit();
		}

		/// <summary>
		/// This method gets called when the user cancels out of an obtained HLF panel; it then sets the action
		/// to its previous state (theCancelAttributes)
		/// </summary>
		protected override void onCancel(){
			// Restores the state by re-selecting the action name saved in theCancelAttributes.
			UnPackAttributes(theCancelAttributes);
		}

		/// <summary>
		/// Whenever the scenario is exported, we also need to call this method to get the equivalent code to execute to make things work
		/// </summary>
		/// <returns></returns>
		public override string getAssociatedCode(){
			return TCLCodeGenerator.TCLNothing();
		}
		
		public override string getIdentification() {
			if (customListBox.SelectedIndex == -1) {
				return "";
			} else {
				// Returns the translated name through ActionStruct.ToString, while getAttributes
				// returns the untranslated actionName.
				return customListBox.SelectedItem.ToString();
			}
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
            this.predefinedLabel = new System.Windows.Forms.Label();
            this.customListBox = new System.Windows.Forms.ListBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            this.OKCancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.customListBox);
            this.contentPanel.Controls.Add(this.predefinedLabel);
            this.contentPanel.Size = new System.Drawing.Size(487, 439);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 439);
            this.bottomPanel.Size = new System.Drawing.Size(487, 104);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(3, 0);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Size = new System.Drawing.Size(127, 29);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = new System.Drawing.Point(67, 4);
            // 
            // predefinedLabel
            // 
            this.predefinedLabel.AutoSize = true;
            this.predefinedLabel.Location = new System.Drawing.Point(13, 9);
            this.predefinedLabel.Name = "predefinedLabel";
            this.predefinedLabel.Size = new System.Drawing.Size(174, 14);
            this.predefinedLabel.TabIndex = 0;
            this.predefinedLabel.Text = "<Predefined custom actions:>";
            // 
            // customListBox
            // 
            this.customListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.customListBox.FormattingEnabled = true;
            this.customListBox.ItemHeight = 14;
            this.customListBox.Location = new System.Drawing.Point(25, 30);
            this.customListBox.Name = "customListBox";
            this.customListBox.Size = new System.Drawing.Size(439, 368);
            this.customListBox.TabIndex = 1;
            this.customListBox.SelectedIndexChanged += new System.EventHandler(this.customListBox_SelectedIndexChanged);
            // 
            // CustomActionsInput
            // 
            this.ClientSize = new System.Drawing.Size(487, 543);
            this.Name = "CustomActionsInput";
            this.Text = "<Custom actions>";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            this.OKCancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
