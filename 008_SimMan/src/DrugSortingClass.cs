using System;
using System.Collections;
using System.Globalization;

namespace SimMan
{
	/// <summary>
	/// Orders drugs by their translated name, as the user sees them, ignoring case in the current
	/// culture.
	/// </summary>
	public class DrugSortingClass : IComparer
	{
		public int Compare(object x, object y)
		{
			Drug a = x as Drug;
			Drug b = y as Drug;
			if (a == null || b == null)
			{
				return a == null ? (b == null ? 0 : -1) : 1;
			}
			return string.Compare(a.getTranslatedName(), b.getTranslatedName(), true, CultureInfo.CurrentCulture);
		}
	}
}
