/*
 * Edits a string response; Value and ValueText both show the stored string, and the list of
 * choices is kept for the editor.
 */
using System.Collections.Generic;
using SimDesigner.DataModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
	public class StringResponse : AdditionalSymptomResponseBase
	{
		public StringResponse(ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, List<string> items, DeleteResponseDelegate delete) : base(manikinName, responseData, displayName, delete)
		{
			Items = items;

			// An empty value defaults to the first choice, so items must hold at least one entry;
			// the factory's fallback list holds a single empty string.
			if (string.IsNullOrEmpty(Value))
			{
				Value = items[0];
			}
		}

		public override string ValueText
		{
			get
			{
				return StringValue;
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

		public List<string> Items { get; private set; }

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
