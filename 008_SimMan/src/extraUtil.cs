using System;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;

namespace SimMan
{
	/// <summary>
	/// Static helpers for the editor: ASCII checks with user warnings, the registry flag that
	/// silences them, and word wrapping.
	/// </summary>
	internal class extraUtil
	{
        #region Public constants

        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER that holds the "don't show again" flags for the
        /// warning dialog.
        /// </summary>
        public const string regKey = "Software\\Zalrevel Medical\\Scenario Editor";

        #endregion

        //flag values used in registry
        private const string regValue1 = "DontShowAsciiWarningAgain";

        //string of non Ascii type found in string (max)
        private static string latestNonAscii = string.Empty;

        //template menu item to containing info on not showing warning when entering non-ascii chars
        public static MenuItem menuItemToUpdate = new MenuItem();

        //treshold for cutting dataString if it is longer than x
        private const int showStringInMessageTreshold = 16;

        #region ascii checking

        /// <summary>
        /// Checks data and notifies the user by default, as a warning rather than an error.
        /// </summary>
        public static bool isAscii(string data, IWin32Window owner)
        {
            return isAscii(data, owner, true);
        }

        public static bool isAscii(string data, IWin32Window owner, bool notify)
        {
            return isAscii(data, owner, notify, false);
        }

        /// <summary>
        /// Returns success(true)/failure(false) of checking of input string for non ASCII characters.<br></br>
        /// This is done by converting the input string (?????) UTF16 to ASCII and back to UTF16.
        /// These yields the same result only if the conversion does not change the input string, thus it must only consist of valid ASCII characters.
        /// </summary>
        /// <param name="data">Input string</param>
        /// <param name="owner">Parent owner in charge for displaying messagebox</param>
        /// <param name="notify">Notify by messagebox popup if non ASCII characters are detected</param>
        /// <param name="error">Error returned - message box icon is "WARNING" and no setting for never showing the warning</param>
        /// <returns>True if data contains pure ASCII text<br></br>
        /// False if the input data contains non-ascii text</returns>
        /// <example>
        /// <code>
        /// bool sucsess = extraUtil.isAscii(textBoxMap_mapspace.Text, this, true, true); //checked whole string, notify user by a warning popup
        /// </code>
        /// </example>
        public static bool isAscii(string data, IWin32Window owner, bool notify, bool error)
        {
            //create message to be used in MessageBox.Show
            string message = string.Empty;

            //set message type (error or warning) if there's any non-ascii character
            if (error)
            {
                message = Params.resTranslate("textContainsNonAsciiError");
            }
            else
            {
                message = Params.resTranslate("textContainsNonAsciiWarning");
            }

            //this is where we actually check for non pure ascii text in the input data
            return isAscii(data, owner, notify, error, message);

        }//public static bool isAscii(string data, IWin32Window owner, bool notify, bool error)

        /// <summary>
        /// Returns success(true)/failure(false) of checking of input string for non ASCII characters.<br></br>
        /// This is done by converting the input string (?????) UTF16 to ASCII and back to UTF16.
        /// These yields the same result only if the conversion does not change the input string, thus it must only consist of valid ASCII characters.
        /// </summary>
        /// <param name="data">Input string</param>
        /// <param name="owner">Parent owner in charge for displaying messagebox</param>
        /// <param name="notify">Notify by messagebox popup if non ASCII characters are detected</param>
        /// <param name="error">Error returned - message box icon is "WARNING" and no setting for never showing the warning</param>
        /// <param name="message">Message that will be presented in the MessageBox displayed</param>
        /// <returns>True if data contains pure ASCII text<br></br>
        /// False if the input data contains non-ascii text</returns>
        public static bool isAscii(string data, IWin32Window owner, bool notify, bool error, string message)
        {
            // Encoding.ASCII replaces every character above 0x7F with '?', so a round trip changes
            // any non-ASCII text; a literal '?' in the input survives unchanged.
            Encoding enc = Encoding.ASCII;

            //converting UTF16 string to bytearray check with encoding of ASCII
            byte[] bytes = enc.GetBytes(data);

            //reference to charbuffer to hold result
            char[] charbuffer = new char[enc.GetCharCount(bytes, 0, bytes.Length)];

            //converting bytearray to charbuffer to UTF16 string
            enc.GetChars(bytes, 0, bytes.Length, charbuffer, 0);

            //string to hold result
            string asciistring = new string(charbuffer);	//check if the pure ascii representation equals the input (data)	

            // The round trip keeps one char per UTF-16 code unit, so asciistring has the same
            // length as data and can be compared position by position.
            if (asciistring != data)
			{
                // Collects each distinct offending character once, in order of first appearance;
                // for "héé" the result is "é", shown as "(é)".
                latestNonAscii = returnDiff(asciistring, data);
                latestNonAscii = "(" + latestNonAscii + ")";
                //string doesn't equal input string - show a warning as an messagebox string if it is a non compatible ascii character
                if (notify)
				{
                    //truncate the displayed DATA text if its too long
                    if (data.Length < showStringInMessageTreshold)
                    {
                        // Inputs shorter than showStringInMessageTreshold (16) chars are quoted
                        // whole; longer ones show only the offending characters.
                        message = "'" + data + "' " + Params.resTranslate("containsNonStandardChar") + " " + latestNonAscii + "\n\n" + message;
                    }
                    else
                    {
                        message = Params.resTranslate("nonStandardCharUsed") + " " + latestNonAscii + "\n\n" + message;
                    }

					// Errors always show, with no way to suppress them; only warnings go through
					// the box that has the "don't show again" check.
					if (error)
					{
						MessageBox.Show(owner, message, Params.resTranslate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        //warning preparation (maybe the user have chosen not to show this again if it's a warning )
                        //check registry flag
                        MsgBoxCheck.MessageBox mb = new MsgBoxCheck.MessageBox();
                        // The checkbox box reads and writes regValue1 under regKey, so once the
                        // user has ticked it, later warnings are skipped.
                        mb.Show(regKey, regValue1, DialogResult.OK, Params.resTranslate("dontShowAgain"), message, Params.resTranslate("WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Keeps the menu item in step with the registry, since the user may have
                        // just ticked "don't show again".
                        extraUtil.menuItemToUpdate.Visible = extraUtil.warningsDisabled();
                    }
                }
                // Returns false whether or not the user was notified.
                return false;
            }

			//return default value 
			return true;

        }//public static bool isAscii(string data, IWin32Window owner, bool notify, bool error, string message)
        
        #endregion
        
        /// <summary>
        /// Returns the distinct characters of org that differ from ascii at the same index,
        /// compared only over the shorter length.
        /// </summary>
        private static string returnDiff(string ascii, string org)
        {
            string res = string.Empty;
            // find the shortest substring 
            int startscan;
            if(ascii.Length >= org.Length){
                startscan = org.Length;
            }else{
                startscan = ascii.Length; 
            }

            //go thru
            for (int i = 0; i < startscan; i++)
            {
                string orgstr = org.Substring(i,1);
                if (ascii.Substring(i, 1) != orgstr)
                {
                    //the character are not the same
                    if(res.IndexOf(orgstr) < 0){
                        //string doesn't contains this string, add
                        res = res + orgstr;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Resets being asked if non-ascii chars should be removed.
        /// </summary>
        public static void clearNoWarningsFlag()
        {
            // CreateSubKey opens the key, or creates it if missing. Registry failures are
            // swallowed, so this call never throws.
            try
            {
                RegistryKey k = Registry.CurrentUser.CreateSubKey(regKey);
                // Deletes every value under regKey, not only regValue1, so all suppressed warnings
                // come back.
                foreach (String name in k.GetValueNames()) k.DeleteValue(name, false);
            }
            catch { }
        }
        /// <summary>
        /// Returns true if warnings have been disabled,
        /// false if warnings should be shown
        /// </summary>
        /// <returns></returns>
        public static bool warningsDisabled()
        {
            try
            {
                // CreateSubKey creates the key if it is missing, so a first run gets an empty key
                // instead of null.
                RegistryKey k = Registry.CurrentUser.CreateSubKey(regKey);

                //any key is true it has been/should be disabled
                bool b = false;

                String[] names = k.GetValueNames();
                foreach(String name in names){
                    // A value counts as disabled only if its text is "true" in any case; any other
                    // content counts as enabled.
                    if(k.GetValue(name).ToString().ToLower() == "true"){
                        b = true;
                        break;
                    }
                }

                // GetValueNames never returns null here, so the result is b alone.
                return (names != null) & b;
            }
            catch
            {
                // If the registry cannot be read, warnings are treated as disabled, so the user is
                // not shown a dialog they may have turned off.
                return true;
            }
        }

        /// <summary>
        /// Inserts a newline at the first space that comes more than minWrap characters after the
        /// last break. Existing line breaks are kept and restart the count.
        /// </summary>
        public static string wordWrapString(string inData, int minWrap)
        {
            int lastWrap = 0;
            int letterCtr = 0;
            string ptext = string.Empty;
            // Any character other than the first newline character will do as the starting value;
            // it only keeps a leading "\n" from being taken as the end of a CRLF.
            char lastLetter = Char.Parse("a");

            foreach (char c in inData)
            {


                // Matches the second character of Environment.NewLine ("\r\n" on Windows). The
                // "\n" is appended alone, since the "\r" before it was already
                // copied, so CRLF is not doubled.
                if ((lastLetter.ToString() == System.Environment.NewLine.Substring(0, 1)) && (lastLetter.ToString() + c.ToString() == System.Environment.NewLine))
                {
                    ptext = ptext + c.ToString();
                    lastWrap = letterCtr;
                }
                else
                {
                    // The space is kept after the inserted newline, so wrapped lines start with a
                    // space.
                    if ((letterCtr > (lastWrap + minWrap)) && c.ToString() == " ")
                    {
                        ptext = ptext + System.Environment.NewLine;
                        lastWrap = letterCtr;
                    }
                    lastLetter = c;
                    // letterCtr does not count the "\n" of a CRLF, so positions are measured in
                    // characters other than that one.
                    letterCtr++;
                    ptext = ptext + c.ToString();
                }
            }
            return ptext;
        }
    }
}
