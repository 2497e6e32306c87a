/*
 * Serves as an event element backed by one model or document variable and serialises it as a small
 * XML fragment. UnPackAttributes parses incoming text into xmlDocument, which getAttribute and
 * getElement then query. getAttributes writes the fields of eventElement instead. setAttributes
 * stores the current serialised form, and onCancel re-parses it to restore the document. The
 * unified-format, code and identification members return null, the TCL no-op and an empty string.
 */
using System;
using System.Text;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using System.Xml;
using System.Windows.Forms;

namespace SimMan
{
    public class GenericVariableEvent : ScenarioElement
    {
        public enum Source
        {
            MODEL,
            DOC
        }
        public enum Attribute
        {
            type,
            name,
            value
        }
        public enum Type
        {
            BOOL,
            INT,
            DOUBLE,
            EVENT
        }

        /// <summary>
        /// Holds one variable's source, type, name and value. inUse reports whether a value has
        /// been assigned.
        /// </summary>
        public class GenericVariableEventElement
        {
            public Source source;
            public Type type;
            public string name;
            private string private_data;
            public bool inUse;

            public GenericVariableEventElement()
            {
                inUse = false;
            }

            public GenericVariableEventElement(Source s, Type t, string n)
            {
                source = s;
                type = t;
                name = n;
                // The assignment through the setter marks the element used. The next line clears
                // that again, so a new element starts unused with empty data.
                data = "";
                inUse = false;
            }

            public string data
            {
                get
                {
                    return private_data;
                }
                set
                {
                    private_data = value;
                    // Any assignment, even of an empty string, counts as use.
                    inUse = true;
                }
            }
        }
        private string attributeString = "";
        public GenericVariableEventElement eventElement;
        protected XmlDocument xmlDocument;
        private System.ComponentModel.IContainer components;

        public GenericVariableEvent()
            : base()
        {
            xmlDocument = new XmlDocument();
        }

        public void setEventName(string name)
        {
            Name = "GenericEvent: " + name;
        }

        public override bool isEventType()
        {
            return true;
        }

        /// <summary>
        /// Reads an attribute of the root element and returns an empty string when it is absent.
        /// </summary>
        protected String getAttribute(String namedAttribute)
        {
            XmlAttribute attribute = xmlDocument.DocumentElement.Attributes[namedAttribute];
            if (attribute != null)
            {
                return attribute.Value;
            }
            return "";
        }

        protected String getElement(String namedElement)
        {
            // Returns the text of the first element with the given tag anywhere in the document,
            // or an empty string if none exists.
            XmlNodeList eventElements = xmlDocument.GetElementsByTagName(namedElement);
            if (eventElements.Count > 0)
            {
                return eventElements.Item(0).InnerText;
            }
            return "";
        }

        public override void UnPackAttributes(String attributes)
        {
            // A new document replaces the old one. Malformed XML is ignored and leaves it empty.
            xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.LoadXml(attributes);
            }
            catch (XmlException) { };
        }

        public override void setAttributes()
        {
            theCancelAttributes = getAttributes();
        }

        /**
         * creates the attribute string from element fields
        **/
        public override String getAttributes()
        {
            // Produces an unindented fragment of the form
            // <event><source/><name/><value/><type/></event>. eventElement must be set before this
            // is called.
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartElement("event");

            writer.WriteElementString("source", eventElement.source.ToString());
            writer.WriteElementString("name", eventElement.name);
            writer.WriteElementString("value", eventElement.data);
            writer.WriteElementString("type", eventElement.type.ToString());

            writer.WriteEndElement();
            writer.Close();

            attributeString = sb.ToString();
            return attributeString;
        }

        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            return null;
        }

        public override string getAssociatedCode()
        {
            return TCLCodeGenerator.TCLNothing();
        }

        public override string getIdentification()
        {
            return "";
        }

        protected override void onCancel()
        {
            UnPackAttributes(theCancelAttributes);
        }

        public override void onExit()
        {
            base.onExit();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
