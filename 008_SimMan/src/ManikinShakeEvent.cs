using System.Windows.Forms;
using SapsCommonResources;
using Zalrevel.ScenarioFileLib;

namespace SimMan {
	/// <summary>
	/// Event that fires when the consciousness of the manikin is checked
	/// </summary>
	public class ManikinShakeEvent: ScenarioElement {
		/// <summary>
		/// This event has no state: UnPackAttributes ignores its input and getAttributes always
		/// returns "".
		/// </summary>
		public ManikinShakeEvent() {
		}

		#region ScenarioElement Members

		/// <summary>
		/// Decodes the legacy action attributes from the text file to set the properties of the object
		/// </summary>
		/// <param name="attributes"></param>
		public override void UnPackAttributes( string attributes ){
		}

		/// <summary>
		/// Gets the action attributes from the HLF panel and save them; used when the user has canceled out of the HLF
		/// panel and we need to cancel the effects by calling this method
		/// </summary>
		public override void setAttributes(){
			// The cancel snapshot is always "", since there is nothing to restore.
			theCancelAttributes= getAttributes();
		}

		/// <summary>
		/// Gets the action attributes from the object and save them in a string argument
		/// </summary>
		/// <returns></returns>
		public override string getAttributes(){
			return getAttributeString();
		}

		/// <summary>
		/// Writes the object's content to the conditions
		/// </summary>
		/// <param name="conditions"></param>
		public override IConditionType writeToUnifiedFormat(ConditionsType conditions) {
			// The condition is always the fixed custom id "Check consciousness" with category
			// "Response", whatever attributes were read.
			return Unified.getConditionFromCustomId(conditions, "Check consciousness", "Response");
		}

		/// <summary>
		/// Whenever the scenario is exported, we also need to call this method to get the equivalent code to execute to make things work
		/// </summary>
		/// <returns></returns>
		public override string getAssociatedCode(){
			return "";
		}
		public override string getIdentification(){
			return "";
		}
		#endregion

		private string getAttributeString(){
			return "";
		}
	}
}
