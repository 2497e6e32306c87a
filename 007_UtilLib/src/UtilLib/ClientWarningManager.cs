/*
 * Forwards assertion conditions to Custom_Assert.ASSERT and drops the message text; reportTrace
 * does nothing.
 */
using UtilLib;

namespace UtilLib
{
public class ClientWarningManager
{
	public static void reportAssert(bool assertCondition, string aMsg)
	{
		Custom_Assert.ASSERT(assertCondition);
	}
	
	public static void reportTrace(string aMsg)
	{
	}
}//ClientWarningManager
}//UtilLib
