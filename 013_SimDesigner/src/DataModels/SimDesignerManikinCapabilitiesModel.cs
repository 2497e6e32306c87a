/*
 * Extends the manikin capabilities model with a lazily created shared instance and fills in
 * missing display names on enum choices with localized text. GetEnumMap defers to the base lookup,
 * then translates each choice that has no display name yet, picking the translation source by how
 * the response maps its values.
 */
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.DataModels
{
    public class SimDesignerManikinCapabilitiesModel : ManikinCapabilitiesModel
    {
        public static SimDesignerManikinCapabilitiesModel get()
        {
            if (instance == null)
            {
                instance = new SimDesignerManikinCapabilitiesModel();
            }
            return instance;
        }
        static SimDesignerManikinCapabilitiesModel instance;

        /// <summary>
        /// Returns null when the base finds no map or the response itself can't be found. Responses
        /// with a numeric mapping, or with a static map registered under the response id's name,
        /// are translated as response mapping values; all others are translated by the response's
        /// data type. Existing display names are left as they are.
        /// </summary>
        public override IEnumMap GetEnumMap(AllResponsesEnum responseId, out string default_, PlatformNameEnum platform, ManikinNameEnum manikinName)
        {
            IEnumMap result = base.GetEnumMap(responseId, out default_, platform, manikinName);
            if (result == null)
            {
                return result;
            }
            var response = safeGetResponse(responseId);
            if (response == null)
            {
                return null;
            }
            if (response.EnumToNumericMap != null)
            {
                foreach (var choice in result.GetChoices())
                {
                    if (choice.DisplayName == null)
                    {
                        choice.DisplayName = Localization.TranslateResponseMappingEnum(responseId, choice.Name);
                    }
                }
            }
            else if (StaticEnumMaps.GetMap(responseId.ToString()) != null)
            {
                foreach (var choice in result.GetChoices())
                {
                    if (choice.DisplayName == null)
                    {
                        choice.DisplayName = Localization.TranslateResponseMappingEnum(responseId, choice.Name);
                    }
                }
            }
            else
            {
                foreach (var choice in result.GetChoices())
                {
                    if (choice.DisplayName == null)
                    {
                        choice.DisplayName = Localization.TranslateEnum(response.DataType, choice.Name);
                    }
                }
            }
            return result;
        }
    }
}
