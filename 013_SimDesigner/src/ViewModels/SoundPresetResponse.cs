/*
 * Edits a response whose string value names a sound preset, chosen from a given list of display
 * text and stored name pairs.
 */
using System.Collections.Generic;
using SimDesigner.DataModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
	public class SoundPresetResponse : AdditionalSymptomResponseBase
	{
		public SoundPresetResponse(ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, List<EnumReponseItem> items, DeleteResponseDelegate delete) : base(manikinName, responseData, displayName, delete)
		{
			Items = items;

			// An empty value defaults to the first item, so the list must not be empty;
			// GetSoundPresetItems ensures this by adding a blank item.
			if (string.IsNullOrEmpty(Value))
			{
				Value = items[0].Value;
			}
		}

		/// <summary>
		/// Shows the text of the item whose stored name matches. A stored name that is not in the
		/// list is shown as it is, with the not-supported suffix appended.
		/// </summary>
		public override string ValueText
		{
			get
			{
				string value = Value;
				foreach (EnumReponseItem item in Items)
				{
					if (item.Value == value)
					{
						return item.Text;
					}
				}

				return value + Resources.Application.NOT_SUPPORTED_POSTFIX;
			}
		}
		
		public override bool HasNumericComparison
		{
			get { return false; }
		}

		public override bool HasStringComparison
		{
			get { return true; }
		}

		public List<EnumReponseItem> Items { get; private set; }

		public string Value
		{
			get
			{
				return StringValue;
			}
			set
			{
				StringValue = value;
				NotifyOfPropertyChange(() => Value);
				NotifyOfPropertyChange(() => ValueText);
			}
		}
	}
}
