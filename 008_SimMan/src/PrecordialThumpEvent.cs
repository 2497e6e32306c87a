namespace SimMan;

/// <summary>
/// Event dialog for a precordial thump on the manikin. Like the pulse check it has no settings.
/// </summary>
public class PrecordialThumpEvent : NoCodeEvent
{
	public PrecordialThumpEvent()
		: base("titlePecordialThumpEvent", "p", "Precordial thump", "precordialThumpEventText")
	{
	}
}
