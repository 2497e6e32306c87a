/*
 * Pairs a response id with its localized display text, worked out once in the constructor, so a
 * combobox can show a readable name while binding to the id.
 */
using System.ComponentModel;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// For displaying a parameter in the combobox
    /// </summary>
    public class ParamInfo
    {
        public ParamInfo(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id)
        {
            this.Id = id;
            this.DisplayName = Localization.TranslateResponse(id);
        }

        public Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum Id { get; set; }
        public string DisplayName { get; set; }
    }


}
