/*
 * Represents a stop-handler response that wraps no data object, so null goes to the base
 * constructor, no delay can be set and there is no value text.
 */
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
	public class HandlerStopResponse : ResponseBase
	{
		public HandlerStopResponse(DeleteResponseDelegate delete, BrowseResponseDelegate browse)
			: base(null, delete, browse)
		{
		}
		
		public override bool CanSetDelay => false;

		public override bool EqualsResponse(IResponseType other)
		{
			return other is HandlerStopResponse;
		}

		public override string ValueText
		{
			get => null;
		}

		public override string DisplayName
		{
			get { return SimDesigner.Resources.Application.HandlerStopResponse_Description; }
		}
	}
}
