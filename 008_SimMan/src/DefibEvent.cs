namespace SimMan;

/// <summary>
/// Event dialog for use of the defibrillator. Like the pulse check it has no settings.
/// </summary>
public class DefibEvent : NoCodeEvent
{
	public DefibEvent()
		: base("titleDefibEvent", "d", "Use defibrillator", "defibEventText")
	{
	}
}
