using System;
using System.Windows.Forms;
using SapsCommonResources;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan {
	/// <summary>
	/// Defines an action to control the chest rise in an airway trainer.
	/// </summary>

	public class ChestRiseAction : ScenarioElement {
		/// <summary>
		/// Defaults to false, so until UnPackAttributes sees "X" the action writes "0" and the Down
		/// value.
		/// </summary>
		private bool enable;
		
		/// <summary>
		/// Creates a new ChestRiseAction
		/// </summary>
		public ChestRiseAction() {
			this.Name = "ChestriseAction";
		}

		/// <summary>
		/// Disposes the object
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing ){
			base.Dispose( disposing );
		}

		#region ScenarioElement Members

		/// <summary>
		/// Returns whether the object defines an event
		/// </summary>
		/// <returns></returns>
		public override bool isEventType(){
			return false;
		}

		/// <summary>
		/// Decodes the legacy action attributes from the text file to set the properties of the object
		/// </summary>
		/// <param name="attributes"></param>
		public override void UnPackAttributes(string attributes){
			//Default value (if no string is supplied)
			if (attributes==null){
				// A null input becomes "", which matches neither code below, so enable keeps its
				// current value.
				attributes="";
			}
			// Only the exact strings "X" or "1" and "-" or "0" change the state. Any other string leaves enable
			// as it was.
			if (attributes.Equals("X") || attributes.Equals("1"))
				this.enable=true;
			else if (attributes.Equals("-") || attributes.Equals("0"))
				enable=false;
		}

		/// <summary>
		/// Gets the action attributes from the HLF panel and save them; used when the user has canceled out of the HLF
		/// panel and we need to cancel the effects by calling this method
		/// </summary>
		public override void setAttributes(){
			// Snapshot taken so a cancel can restore the state held before editing.
			theCancelAttributes=getAttributes();
		}

		/// <summary>
		/// Gets the action attributes from the object and save them in a string argument
		/// </summary>
		/// <returns></returns>
		public override string getAttributes(){
			if (enable)
				return "1";
			else
				return "0";
		}

		/// <summary>
		/// Ouptuts a string to the text file that uniquely identifies this action
		/// </summary>
		/// <returns></returns>
		public override string getIdentification(){
			return "";
		}

		/// <summary>
		/// Writes the object's content to the response group
		/// </summary>
		/// <param name="responseGroup"></param>
		public override void writeToUnifiedFormat(ResponseGroupType responseGroup) {
			SingleValueResponseType sv = Unified.getSingleValueResponse(responseGroup);
			sv.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Chest_rise);
			// true maps to ChestRiseEnum.Up and false to ChestRiseEnum.Down.
			sv.NewValue = Unified.toUnifiedString((enable ? ChestRiseEnum.Up : ChestRiseEnum.Down));
		}
	
		/// <summary>
		/// Whenever the scenario is exported, we also need to call this method to get the equivalent code to execute to make things work
		/// </summary>
		/// <returns></returns>
		public override string getAssociatedCode(){
			return "";
		}
		#endregion
	}

}
