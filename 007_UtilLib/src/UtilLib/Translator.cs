namespace UtilLib
{
    /// <summary>
    /// Translates text from English to the current language.
    /// </summary>
    public static class Translator
    {        
        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        public static string getTranslation(string str) 
        { 
            return str; 
        }
    }
}
