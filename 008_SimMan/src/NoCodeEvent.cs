namespace SimMan;

using Zalrevel.ScenarioFileLib;

/// <summary>
/// An event with no settings, like the pulse check, and with no SOL code: the pulse check's dialog
/// under another title, attribute letter, Unified event tag and identification.
/// </summary>
public class NoCodeEvent : PulseCheckEvent
{
	private readonly string attributes;
	private readonly string unifiedTag;
	private readonly string identificationKey;

	protected NoCodeEvent(string titleKey, string attributes, string unifiedTag, string identificationKey)
	{
		this.Name = GetType().Name;
		this.Text = Params.resTranslate(titleKey);
		this.attributes = attributes;
		this.unifiedTag = unifiedTag;
		this.identificationKey = identificationKey;
	}

	public override string getAttributes()
	{
		// Always the one letter; no field of this class enters the attribute string.
		return attributes;
	}

	public override IConditionType writeToUnifiedFormat( ConditionsType conditions )
	{
		return Unified.getConditionFromTag(conditions, unifiedTag, false, null, uint.MaxValue);
	}

	public override string getAssociatedCode()
	{
		return "";
	}

	public override string getIdentification()
	{
		return Params.resTranslate(identificationKey);
	}
}
