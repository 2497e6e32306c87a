/*
 * Holds one action-list entry: a display name, an identification string, associated code,
 * attribute text, highlight and frame-name flags, and an extra-line count. The constructor sets
 * the four strings, and the properties can change every field later. getIDAsArray splits the
 * identification into parts with SupportClass.Tokenizer, and ToString returns the identification
 * itself.
 */
using System;

namespace SimMan
{
    public class ActionListObject
    {
        private string _associatedCode;


        private string _identification;


        private string _attributes;

        
        private string name;


        private int extraLines;


        private bool _isHighlighted;


        private bool _isFrameNameObject;


        public bool IsFrameNameObject
        {
            get
            {
                return this._isFrameNameObject;
            }

            set
            {
                this._isFrameNameObject = value;
            }
        }


        public string AssociatedCode
        {
            get
            {
                return this._associatedCode;
            }
            
            set
            {
                this._associatedCode = value;
            }
        }


        /// <summary>
        /// For a regular event element where identification is required this field 
        /// is the event name e.g. "CCC_AirInleft"
        /// </summary>
        public string Identification
        {
            get
            {
                return this._identification;
            }

            set
            {
                this._identification = value;
            }
        }


        /// <summary>
        /// For a regular event element where it is allowed to have attributes, 
        /// this field is the attribute values e.g. "1;20"
        /// </summary>
        public string Attributes
        {
            get
            {
                return this._attributes;
            }

            set
            {
                this._attributes = value;
            }
        }


        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }


        public int ExtraLines
        {
            get
            {
                return this.extraLines;
            }

            set
            {
                this.extraLines = value;
            }
        }

        
        public bool IsHighlighted
        {
            get
            {
                return this._isHighlighted;
            }

            set
            {
                this._isHighlighted = value;
            }
        }


        public ActionListObject(string name, string identification, string associatedCode, string attributes)
        {
            this.name = name;
            this._associatedCode = associatedCode;
            this._identification = identification;
            this._attributes = attributes;
            // The count of extra lines starts at 0, and the two flags keep their default of false.
            this.extraLines = 0;
        }

        
        /// <summary>
        /// Splits the identification on '§' with SupportClass.Tokenizer, which skips empty parts,
        /// so "A§§B" gives {"A","B"} and "A§" gives {"A"}. A null identification gives an empty
        /// array, because that Tokenizer constructor treats a null source as having no tokens.
        /// </summary>
        public string[] getIDAsArray()
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            SupportClass.Tokenizer id = new SupportClass.Tokenizer(this._identification, "§");
            while (id.HasMoreTokens())
            {
                al.Add(id.NextToken());
            }
            // Copies the untyped list into a string array of the same length.
            string[] str = new String[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                str[i] = (string) al[i];
            }
            return str;
        }


        /// <summary>
        /// The identification, not Name, is what appears when the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return this._identification;
        }

    }
}
