/*
 * Identifies a response by its enum value for selection lists: Id returns the enum boxed as
 * object, and DisplayName is the translated response name unless a non-empty override is passed.
 * Selected does nothing.
 */
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using UnifiedTranslation;

namespace SimDesigner.ViewModels
{
	public class ResponseId : IResponseId
	{
		public object Id
		{
			get { return EnumId; }
		}

		public AllResponsesEnum EnumId { get; private set; }

		public string DisplayName { get; private set; }

		public ResponseId(AllResponsesEnum enumId, string displayNameOverride = "")
		{
			EnumId = enumId;
			
			var displayName = Localization.TranslateResponse(enumId);
			Localization.TranslateResponseUnit(enumId);
			
			DisplayName = string.IsNullOrEmpty(displayNameOverride) ? displayName : displayNameOverride;
		}

		public void Selected()
		{
		}
	}
}
