/*
 * AddRangeConventions has an empty body, so calling it does nothing.
 */
namespace SimDesigner
{
	public static class Conventions
	{
		public static void AddRangeConventions() {
		}
	}
}
