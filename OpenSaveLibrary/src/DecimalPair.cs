namespace OpenSaveLibrary
{
	/// <summary>
	/// Two decimals that belong together, such as a dose and the amount added to it.
	/// </summary>
	public class DecimalPair
	{
		public decimal First;
		public decimal Second;

		public DecimalPair(decimal first, decimal second)
		{
			First = first;
			Second = second;
		}
	}
}
