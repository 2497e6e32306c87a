/*
 * Models the container of event views: an optional WantedSkin string attribute with its validity
 * flag, and a collection of EventViewType items under the element name "EventView". The collection
 * is created once in Init and exposed only through a getter, so callers add and remove items in
 * place instead of replacing it. Clone copies the skin and its flag and adds a Clone of every view
 * to the new instance's own collection.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    using Zalrevel.ScenarioFile;

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"EventViewsType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class EventViewsType : XmlCommonBase
    {
        protected bool m_IsValidWantedSkin;
        protected string m_WantedSkin;
        protected XmlObjectCollection<EventViewType> m_EventViewCol;
        public EventViewsType() { _elementName = @"EventViewsType"; Init(); }
        public EventViewsType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_WantedSkin = "";
            m_IsValidWantedSkin = false;
            m_EventViewCol = new XmlObjectCollection<EventViewType>(@"EventView", "", 1, -1, false);
        }
        public override System.Object Clone()
        {
            EventViewsType clone = new EventViewsType(_elementName);
            clone.m_WantedSkin = m_WantedSkin;
            clone.m_IsValidWantedSkin = m_IsValidWantedSkin;
            // Items are cloned one by one into the collection that the clone's Init created, so
            // the two containers never share the same collection object.
            foreach (EventViewType iter in m_EventViewCol) clone.m_EventViewCol.Add((EventViewType)iter.Clone());

            return clone;
        }

        protected override string TargetNamespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        [AttributeInfoPrimitive(@"WantedSkin", "", @"IsValidWantedSkin", Conversions.ConversionType.E_String, null, WhitespaceUtils.WhitespaceRule.E_ignore, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string WantedSkin
        {
            get { if (!m_IsValidWantedSkin) throw new LtInvalidStateException("The Property WantedSkin is not valid. Set WantedSkinValid = true"); return m_WantedSkin; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "WantedSkin", m_WantedSkin, value);
                // The value reaches the undo manager before WhitespaceUtils.Preserve runs, so the
                // recorded new value is the raw input while the stored one is the preserved form.
                value = WhitespaceUtils.Preserve(value);
                m_IsValidWantedSkin = true;
                m_WantedSkin = value;
                NotifyPropertyChanged("WantedSkin");
            }
        }
        public bool IsValidWantedSkin
        {
            get { return m_IsValidWantedSkin; }
            set
            {
                // Changing the flag in either direction resets the text to the empty string, so a
                // skin set earlier does not come back when the flag returns to true.
                if (value != m_IsValidWantedSkin)
                {
                    m_WantedSkin = "";
                    m_IsValidWantedSkin = value;
                }
            }
        }

        [ElementInfoSeqClsCol(@"EventView", "", XmlObjectBase.XmlElementType.cls)]
        public XmlObjectCollection<EventViewType> EventViewCol { get { return m_EventViewCol; } }

        public override string Namespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        public override XmlObjectBase GetBase() { return this; }
    }
}
