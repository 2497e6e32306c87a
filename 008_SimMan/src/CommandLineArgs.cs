/*
 * Parses "name=value" arguments into a static dictionary that the static members read, so the
 * constructor must run before getValueOfArg or hasParameters see any values. StringDictionary keys
 * are case-insensitive, and a repeated name makes Add throw.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SimMan
{
    public class CommandLineArgs
    {
        //dictionary that contains the info of the parameters and their values
        private static StringDictionary parameters;

        //just validate existens of string array
        public CommandLineArgs(string[] args)
        {
            parameters = new System.Collections.Specialized.StringDictionary();

            // Because "=" is in a capture group, Split also returns the "=" itself, so "a=b" gives
            // {"a","=","b"}. An argument without "=" gives one part and is ignored.
            Regex Splitter = new Regex("(=)");
            string[] tempSplit;
            //parse string array
            foreach(string arg in args){
                tempSplit = Splitter.Split(arg, 3);
                if (tempSplit.Length == 3)
                {
                    parameters.Add(tempSplit[0], tempSplit[2]);
                }
            }
        }

        public static string getValueOfArg(string argname)
        {
            if (parameters == null)
            {
                return "";
            }
            // Returns null for a name that was never given, but returns "" if the constructor
            // never ran.
            return parameters[argname];
        }

        public static bool hasParameters
        {
            get
            {
                return ((parameters != null) && (parameters.Count > 0));
            }
        }
    }
}
