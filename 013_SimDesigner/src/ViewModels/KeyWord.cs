using Caliburn.Micro;
using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;


namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Maintains list of reserved keywords
	/// </summary>
	public class KeyWord
	{
		/// <summary>
		/// Getter/setter for a keyword
		/// </summary>
		public string Name
		{
			// Holds one reserved keyword as a string.
			get;
			set;
		}
	}
}
