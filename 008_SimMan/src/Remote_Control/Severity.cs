namespace SimMan.Remote_Control
{
	/// <summary>
	/// Priorities handed to Params.dbPriOut; lower is more important.
	/// </summary>
	public enum Severity
	{
		MESSAGE_ERROR = 0,
		MESSAGE_WARNING = 1,
		MESSAGE_INFO = 2
	}
}
