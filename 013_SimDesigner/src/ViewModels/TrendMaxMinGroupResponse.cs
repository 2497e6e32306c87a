/*
 * Stands for a response-list entry that groups the trend minimum/maximum settings instead of
 * wrapping a single scenario response, so it passes null to the base class. It cannot take a
 * delay, shows no value text, and matches any other object of its own type.
 */
using Caliburn.Micro;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
	public class TrendMaxMinGroupResponse : ResponseBase
	{
		#region Fields

		#endregion // Fields

		#region Constructors
		public TrendMaxMinGroupResponse(DeleteResponseDelegate delete, BrowseResponseDelegate browse)
			: base(null, delete, browse)
		{
		}
		#endregion // Constructors

		#region Methods
		#endregion // Methods

		#region Properties
		public override bool CanSetDelay { get { return false; } }
		#endregion // Properties

		#region Overrides
		/// <summary>
		/// Matches by type, so any two group entries count as equal.
		/// </summary>
		public override bool EqualsResponse(IResponseType other)
		{
			return other is TrendMaxMinGroupResponse;
		}
		public override string ValueText
		{
			get
			{
				return null;
			}
		}
		public override string DisplayName { get { return SimDesigner.Resources.Application.TrendMaxMinGroupResponse_Description; } }
		#endregion // Overrides

	}
}
