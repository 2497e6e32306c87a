/*
 * Keeps two parallel arrays, native names and their translations from a ResourceManager, and maps
 * between them in both directions. Index i in one array matches index i in the other. Lookups scan
 * from the start and use the first match, and translate and retranslate return the input unchanged
 * when nothing matches. A null input array leaves both arrays null, so every member except
 * getAllNativeNames then throws.
 */
using System;
using System.Resources;

namespace SimMan
{

	public class AvailableNames
    {
        private string[] nativeNames;
        private string[] translatedNames;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="inStr">input string</param>
        /// <param name="rm">Resource manager</param>
        public AvailableNames(string[] inStr, ResourceManager rm)
        {
            if (inStr == null)
                return;

            nativeNames = new string[inStr.Length];
            translatedNames = new string[inStr.Length];
            for (int i = 0; i < inStr.Length; i++)
			{
                nativeNames[i] = inStr[i];
                // Each translation defaults to the "NoTextString" resource text, which is kept
                // only when rm is null.
                translatedNames[i] = Params.resTranslate("NoTextString");
			}

            if (rm != null)
            {
                for (int i = 0; i < nativeNames.Length; i++)
                {
                    string nativename = rm.GetString(nativeNames[i]);
                    // An empty resource string becomes a single space and a missing (null) one
                    // becomes "", so a blank translation stays distinct from an absent one.
                    if (nativename == "")
                    {
                        nativename = " ";
                    }
                    if (nativename == null)
                    {
                        nativename = "";
                    }
                    translatedNames[i] = nativename;
                }
            }
        }
		
		/// <summary>
		/// Joins the native names with ';', so {"a","b"} gives "a;b" and an empty array gives "".
		/// </summary>
		public override string ToString()
		{
			string retval = "";
			for (int i = 0; i < nativeNames.Length; i++ )
			{
				if (i == 0)
				{
					retval = nativeNames[i];
				}
				else
				{
					retval += ";" + nativeNames[i];
				}
			}	
			return retval;
		}

		public string ToStringTranslate()
		{
			string retval = "";
			for (int i = 0; i < translatedNames.Length; i++ )
			{
				if (i == 0)
				{
					retval = translatedNames[i];
				}
				else
				{
					retval += ";" + translatedNames[i];
				}
			}	
			return retval;
		}

		/// <summary>
		/// This is an overload, not an override of object.Equals, and it throws when s is null.
		/// </summary>
		public bool Equals(string s)
		{
			for (int i = 0; i < nativeNames.Length; i++ )
			{
				if (s.Equals(nativeNames[i]))
					return true;
			}	
			return false;
		}

		public bool EqualsTranslate(string s)
		{
			for (int i = 0; i < translatedNames.Length; i++ )
			{
				if (s.Equals(translatedNames[i]))
					return true;
			}	
			return false;
		}

		public string translate(string s)
		{
			for (int i = 0;i < nativeNames.Length;i++)
			{
				if (nativeNames[i].Equals(s))
				{
					return translatedNames[i];
				}
			}
			return s;
		}

		/// <summary>
		/// Missing translations are stored as "", so retranslate("") returns the native name of the
		/// first entry that had no resource string.
		/// </summary>
		public string retranslate(string s)
		{
			for (int i = 0;i < translatedNames.Length;i++)
			{
				if (s.Equals(translatedNames[i]))
				{
					return  nativeNames[i];
				}
			}
			return s;
		}

		/// <summary>
		/// Throws on an empty array.
		/// </summary>
		public string getFirst()
		{
			return nativeNames[0];
		}

        public string[] getAllNativeNames()
        {
            return nativeNames;
        }

    } //  public class AvailableNames


} //  namespace SimMan
