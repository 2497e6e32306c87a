using System;
using System.Windows.Forms;
using SapsCommonResources;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan {
	/// <summary>
	/// Defines an action to control the obstruction mode in an airway trainer. This action sets the current mode
	/// to manual, adjuncts, or bag mask.
	/// </summary>
	public class ObstructionModeAction : ScenarioElement {
		/// <summary>
		/// The three available modes
		/// </summary>
		private enum Mode{Manual, Adjuncts, BagMask};

		/// <summary>
		/// Starts as Mode.Manual, the first enum member, until UnPackAttributes sees "A" or "B".
		/// </summary>
		private Mode mode;

		/// <summary>
		/// Creates a new ObstructionModeAction
		/// </summary>
		public ObstructionModeAction() {
			this.Name="ObstructionModeAction";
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
			// Only the exact strings "M", "A" and "B" change the mode. Any other string keeps the
			// previous mode.
			if (attributes.Equals("M"))
				mode=Mode.Manual;
			else if (attributes.Equals("A"))
				mode=Mode.Adjuncts;
			else if (attributes.Equals("B"))
				mode=Mode.BagMask;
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
			// The mode is not encoded in this string, so the snapshot taken by setAttributes is
			// always "".
			return "";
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
			sv.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_in_bag_mask_mode);
			// The unified format only has a bag-mask-mode flag. Manual writes false; Adjuncts and
			// BagMask both write true, so they export identically.
			sv.NewValue = Unified.toUnifiedString(this.mode != Mode.Manual);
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
