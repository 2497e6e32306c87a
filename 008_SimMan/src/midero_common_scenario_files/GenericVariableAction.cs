/*
 * Holds a set of named variable entries, each tagged with a source (model or document), a data
 * type and a string value, and converts them to and from a single attribute string. getAttributes
 * writes each in-use entry as a source word followed by quoted type, name and value pairs, joined
 * by semicolons. UnPackAttributes splits such a string on unquoted semicolons and then on unquoted
 * spaces, decodes the backslash escapes and updates only entries already registered in
 * elementList. setAttributes snapshots the current string so that onCancel can restore it, and
 * getIdentification builds a translated, §-separated summary of the in-use entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SimMan.midero_common_scenario_files
{
    /// <summary>
    /// An action that sets generic model or document variables.
    /// </summary>
    public class GenericVariableAction : ScenarioElement
    {

        public void setActionName( string name )
        {
            // Prefixes the given name; the result is later passed through Params.resTranslate in
            // getIdentification.
            Name = "GenericAction: " + name;
        }

        public void resetElements()
        {
            foreach ( KeyValuePair<string, GenericVariableActionElement> pair in elementList )
            {
                pair.Value.data = "";
                // Must come after the data assignment, because the data setter marks the entry as
                // in use.
                pair.Value.inUse = false;
            }
        }


        #region Code Translators
        /// <summary>
        /// Escapes backslash, tab, newline, backspace, carriage return and both quote marks so a
        /// value can sit inside double quotes; for example a"b becomes a\"b, and backslashDecode
        /// reverses this.
        /// </summary>
        private string backslashEncode( string inString )
        {
            string outString = "";
            char[] inChars = inString.ToCharArray();
            for ( int i = 0; i < inChars.Length; i++ )
            {
                switch ( inChars[i] )
                {
                    case '\\':
                        outString += "\\\\";
                        continue;
                    case '\t':
                        outString += "\\t";
                        continue;
                    case '\n':
                        outString += "\\n";
                        continue;
                    case '\b':
                        outString += "\\b";
                        continue;
                    case '\r':
                        outString += "\\r";
                        continue;
                    case '"':
                        outString += "\\\"";
                        continue;
                    case '\'':
                        outString += "\\\'";
                        continue;
                    default:
                        outString += inChars[i].ToString();
                        continue;
                }
            }
            return outString;
        }

        /// <summary>
        /// Drops each backslash and maps the character after it: t, n, b and r give the control
        /// characters and anything else is kept as is, so \\ yields one backslash and \" yields a
        /// quote. The index is advanced past the escaped character.
        /// </summary>
        private string backslashDecode( string inString )
        {
            string outString = "";
            char[] inChars = inString.ToCharArray();
            for ( int i = 0; i < inChars.Length; i++ )
            {
                if ( inChars[i] == '\\' )
                {
                    i++;
                    switch ( inChars[i] )
                    {
                        case 't':
                            outString += "\t";
                            continue;
                        case 'n':
                            outString += "\n";
                            continue;
                        case 'b':
                            outString += "\b";
                            continue;
                        case 'r':
                            outString += "\r";
                            continue;
                        default:
                            outString += inChars[i].ToString();
                            continue;
                    }
                }
                else
                {
                    outString += inChars[i].ToString();
                }
            }
            return outString;
        }

        /// <summary>
        /// True when the character at index i follows an odd run of backslashes.
        /// </summary>
        private bool isEscaped( char[] chars, int i )
        {
            // Counts consecutive backslashes immediately before index i; with two backslashes
            // before a quote at i the count is 2 and the quote is not escaped, with one backslash
            // the count is 1 and it is.
            int count = 0;
            while ( i - count - 1 >= 0 && chars[i - count - 1] == '\\' )
                count++;
            return count % 2 == 1;
        }

        /// <summary>
        /// Returns the first string after the controlling character.
        /// Use to seperate groups of commands.
        /// </summary>
        /// <param name="inString">The input string to process</param>
        /// <returns>The first seperate string</returns>
        private string getNextElementString( string inString )
        {
            // Copies characters up to, but not including, the first semicolon outside double
            // quotes, or the whole string if there is none; semicolons inside a quoted value are
            // copied as text.
            string outString = "";
            char[] inChars = inString.ToCharArray();
            bool isQuoted = false;
            for ( int i = 0; i < inChars.Length; i++ )
            {
                if ( isQuoted == true )
                { //If we are within a quoted string we need to only look for the end of quotation
                    // A closing quote counts only when not preceded by an odd run of backslashes,
                    // so an encoded \" inside a value keeps the quote open.
                    if ( i > 0 && inChars[i] == '\"' && !isEscaped( inChars, i ) )
                    {
                        isQuoted = false;
                    }
                }
                else
                {
                    if ( inChars[i] == ';' )
                        break;
                    // Opening a quote checks only the single preceding character, and a quote at
                    // index 0 never opens one; in the format getAttributes writes, every opening
                    // quote follows an = sign.
                    if ( i > 0 && inChars[i] == '\"' && inChars[i - 1] != '\\' )
                    {
                        isQuoted = true;
                    }
                }
                // inChars[i] is copied to outString. isQuoted
                // modified to true or false if it has reached
                // the end of a quote field
                outString += inChars[i];
            }
            return outString;
        }

        /// <summary>
        /// Returns the first string after the controlling character.
        /// Use to seperate key, value pairs.
        /// </summary>
        /// <param name="inString">The input string to process</param>
        /// <returns>The first seperate string</returns>
        private string getNextKeyValuePair( string inString )
        {
            // Same scan as getNextElementString, but stops at the first space outside quotes, so
            // one call returns one key="value" token.
            string outString = "";
            char[] inChars = inString.ToCharArray();
            bool isQuoted = false;
            for ( int i = 0; i < inChars.Length; i++ )
            {
                if ( isQuoted == true )
                {
                    if ( i > 0 && inChars[i] == '\"' && !isEscaped( inChars, i ) )
                    {
                        isQuoted = false;
                    }
                }
                else
                {
                    if ( inChars[i] == ' ' )
                        break;
                    if ( i > 0 && inChars[i] == '\"' && inChars[i - 1] != '\\' )
                    {
                        isQuoted = true;
                    }
                }
                outString += inChars[i];
            }
            return outString;
        }

        private List<string> getElements( string inString )
        {
            List<string> elements = new List<string>();
            // Each pass removes the element plus its one separator character; for "A x; B y" the
            // first element is "A x" (length 3) and the rest becomes " B y", which is trimmed when
            // added.
            while ( inString.Trim().Length > 0 )
            {
                string element = getNextElementString( inString );
                elements.Add( element.Trim() );
                // When no semicolon was found the element consumed the whole string, so the
                // remainder is emptied and the loop ends.
                if ( inString.Length > element.Length )
                {
                    inString = inString.Substring( element.Length + 1 );
                }
                else
                {
                    inString = "";
                }
            }
            if ( inString.Trim().Length > 0 )
                elements.Add( inString );
            return elements;
        }

        private Dictionary<string, string> getKeyValues( string inString )
        {
            Dictionary<string, string> rVal = new Dictionary<string, string>();
            inString = inString.Trim();
            while ( inString.Contains( "=" ) )
            {
                // An empty array makes TrimStart remove leading white space, dropping the space
                // left between tokens.
                inString = inString.TrimStart(new Char[] { });
                string keyValue = getNextKeyValuePair( inString );
                if ( keyValue.Contains( "=" ) )
                {
                    int index = keyValue.IndexOf( "=" );
                    string keyString = keyValue.Substring( 0, index );
                    // Skips the = and opening quote and drops the closing quote: for name="HR"
                    // (length 9) the index is 4, so the value starts at 6 with length 9 - 4 - 3 =
                    // 2, giving HR.
                    string valueString = keyValue.Substring( index + 2, keyValue.Length - index - 3 );
                    string textString = backslashDecode( valueString );
                    // A repeated key overwrites the earlier value.
                    rVal[keyString] = textString;
                }
                // Removes exactly the consumed token; the loop stops once no = remains in what is
                // left.
                inString = inString.Substring( keyValue.Length );
            }
            return rVal;
        }
        #endregion

        /// <summary>
        /// The type of atribute the action supports
        /// </summary>
        public enum Attribute
        {
            type, name, value
        }

        /// <summary>
        /// the data types to support
        /// </summary>
        public enum Type
        {
            BOOL, INT, DOUBLE, STRING
        }

        /// <summary>
        /// The source to guide the presence of data
        /// </summary>
        public enum Source
        {
            MODEL, DOC
        }

        /// <summary>
        /// The elements that constitutes an element of Generic Variable Action.
        /// </summary>
        public class GenericVariableActionElement
        {
            /// <summary>
            /// The location of the variable. Either in the model (ard) or in the document (xml)
            /// </summary>
            public Source source;
            /// <summary> 
            /// The type of variable
            /// </summary>
            public Type type;
            /// <summary>
            /// The name of the element variable
            /// </summary>
            public string name;
            /// <summary>
            /// Backing field for data; the setter also sets inUse, so any assignment, even of an
            /// empty string, marks the entry as used.
            /// </summary>
            private string private_data;
            public string data
            {
                get { return this.private_data; }
                set
                {
                    this.private_data = value;
                    this.inUse = true;
                }
            }
            public bool inUse;


            /// <summary>
            /// Creates a new element variable
            /// </summary>
            public GenericVariableActionElement( )
            {
                this.inUse = false;
            }
            /// <summary>
            /// Creates a new element variable
            /// </summary>
            public GenericVariableActionElement( Source s, Type t, string n )
            {
                this.source = s;
                this.type = t;
                this.name = n;
                this.data = "";
                // Resets the flag that the data assignment above has just set to true.
                this.inUse = false;
            }
        }

        /// <summary>
        /// Keyed by variable name; UnPackAttributes accepts values only for names already present
        /// here, and its enumeration order sets the order of getAttributes and getIdentification
        /// output.
        /// </summary>
        public Dictionary<string, GenericVariableActionElement> elementList = new Dictionary<string, GenericVariableActionElement>();


        public override void UnPackAttributes( string attributes )
        {
            // Clears every entry first, so a name absent from the attribute string ends up with
            // empty data and not in use.
            resetElements();
            if ( attributes == null )
                attributes = "";
            List<string> elements = getElements( attributes );
            foreach ( string e in elements )
            {
                string type;
                string name;
                string value;
                string element = e;
                // Each element must start with a source word followed by a space and must carry
                // type, name and value keys, since the lookups below read all three.
                int index = element.IndexOf( " " );
                string sourceString = element.Substring( 0, index );
                element = element.Substring( index + 1 );
                Dictionary<string, string> attr = getKeyValues( element );
                name = attr[Attribute.name.ToString()];
                type = attr[Attribute.type.ToString()];
                value = attr[Attribute.value.ToString()];

                // A fresh element starts with source MODEL and type BOOL, the zero values of both
                // enums, and keeps them when the string matches none of the names below.
                GenericVariableActionElement elem = new GenericVariableActionElement();
                if ( sourceString == Source.DOC.ToString() )
                {
                    elem.source = Source.DOC;
                }
                if ( sourceString == Source.MODEL.ToString() )
                {
                    elem.source = Source.MODEL;
                }

                if ( type == GenericVariableAction.Type.BOOL.ToString() )
                {
                    elem.type = Type.BOOL;
                }
                if ( type == GenericVariableAction.Type.INT.ToString() )
                {
                    elem.type = Type.INT;
                }
                if ( type == GenericVariableAction.Type.DOUBLE.ToString() )
                {
                    elem.type = Type.DOUBLE;
                }
                if ( type == GenericVariableAction.Type.STRING.ToString() )
                {
                    elem.type = Type.STRING;
                }
                elem.name = name;
                // Assigning data marks the element as in use.
                elem.data = value;
                // Names not already in elementList are dropped, and a matching entry is replaced
                // by the new object rather than updated in place.
                if ( elementList.ContainsKey( name ) )
                {
                    elementList[name] = elem;
                }
            }
        }

        public override void setAttributes()
        {
            // Snapshots the current serialized state; onCancel restores from this snapshot, so it
            // must be taken before edits that may be cancelled.
            theCancelAttributes = getAttributes();
        }

        public override string getAttributes()
        {
            string output = "";
            bool first = true;
            foreach ( KeyValuePair<string, GenericVariableActionElement> pair in elementList )
            {
                GenericVariableActionElement ae = pair.Value;

                // Entries not in use are omitted, so unpacking the result leaves them reset.
                if ( ae.inUse == true )
                {
                    if ( !first )
                    {
                        output += ";";
                    }
                    first = false;

                    // Each in-use entry yields, for example, MODEL type="INT" name="HR" value="60"
                    // with a trailing space, and entries are joined by semicolons, which
                    // UnPackAttributes splits on again.
                    output += ae.source.ToString() + " ";
                    output += GenericVariableAction.Attribute.type.ToString() + "=\"" + backslashEncode( ae.type.ToString() ) + "\" ";
                    output += GenericVariableAction.Attribute.name.ToString() + "=\"" + backslashEncode( ae.name ) + "\" ";
                    output += GenericVariableAction.Attribute.value.ToString() + "=\"" + backslashEncode( ae.data ) + "\" ";

                }
            }
            return output;
        }

        public override void writeToUnifiedFormat( Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup )
        {
        }

        public override string getAssociatedCode()
        {
            return (TCLCodeGenerator.TCLNothing());
        }

        public override string getIdentification()
        {
            // § followed by two spaces separates the translated action name and each name: value
            // part.
            string output = Params.resTranslate( this.Name ) + "§" + "  ";
            bool first = true;
            foreach ( KeyValuePair<string, GenericVariableActionElement> pair in elementList )
            {
                GenericVariableActionElement ae = pair.Value;
                if ( ae.inUse == true )
                {
                    if ( !first )
                    {
                        output += "§" + "  ";
                    }
                    first = false;
                    // Only the name is translated; the value is shown encoded but untranslated.
                    output += Params.resTranslate( backslashEncode( ae.name ) ) + ": ";
                    output += backslashEncode( ae.data );
                }
            }
            return output;
        }

        protected override void onCancel()
        {
            // Reparses the snapshot from setAttributes, which first resets every entry and then
            // restores the saved values.
            this.UnPackAttributes( this.theCancelAttributes );
        }

        public override void onExit()
        {
            base.onExit();
        }
    }
}
