using UtilLib;

namespace UtilLib
{
/*
	ASSERT: This function will break if the condition is not met
*/
public class Custom_Assert
{
  	/// <summary>
  	/// Breaks into an attached debugger when the condition is false; otherwise does nothing. It
  	/// does not throw or stop the program.
  	/// </summary>
  	public static void ASSERT( bool a )
	{
		if (!a)
			System.Diagnostics.Debugger.Break();
	}
}
}
