/*
 * Models one event view in the Scenario XML namespace: an unsigned ColorIndex attribute guarded by
 * a validity flag, a DisplayName child that Init creates up front, and optional Categories, Frames
 * and Handlers children that start out null. Every property setter hands the old and new value to
 * the shared undo manager before storing, then raises a change notification, so undo and listeners
 * each see the value at the right moment. Frames is typed by the IExecutionElementsType interface,
 * so its setter renames the object returned by GetBase. Clone builds a fresh instance and calls
 * Clone on each non-null child.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    using Zalrevel.ScenarioFile;

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"EventViewType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class EventViewType : XmlCommonBase
    {
        /// <summary>
        /// Gates ColorIndex: while false, the ColorIndex getter throws instead of returning the
        /// stored number.
        /// </summary>
        protected bool m_IsValidColorIndex;
        protected uint m_ColorIndex;
        protected TranslatableStringType m_DisplayName;
        protected CategoriesType m_Categories;
        protected IExecutionElementsType m_Frames;
        protected HandlersType m_Handlers;
        public EventViewType() { _elementName = @"EventViewType"; Init(); }
        public EventViewType(string elementName) { _elementName = elementName; Init(); }
        /// <summary>
        /// Runs from both constructors after the element name is set, so a new view has no readable
        /// ColorIndex, a DisplayName created with the name "DisplayName", and no other children.
        /// </summary>
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_ColorIndex = 0;
            m_IsValidColorIndex = false;
            m_DisplayName = new TranslatableStringType("DisplayName");
            m_Categories = null;
            m_Frames = null;
            m_Handlers = null;
        }
        public override System.Object Clone()
        {
            EventViewType clone = new EventViewType(_elementName);
            clone.m_ColorIndex = m_ColorIndex;
            clone.m_IsValidColorIndex = m_IsValidColorIndex;
            // The clone's own Init already made a fresh DisplayName, so it is cleared here and
            // replaced only by a copy of this view's one; a null source stays null.
            clone.m_DisplayName = null;
            if (m_DisplayName != null) clone.m_DisplayName = (TranslatableStringType)m_DisplayName.Clone();
            clone.m_Categories = null;
            if (m_Categories != null) clone.m_Categories = (CategoriesType)m_Categories.Clone();
            clone.m_Frames = null;
            if (m_Frames != null) clone.m_Frames = (IExecutionElementsType)m_Frames.Clone();
            clone.m_Handlers = null;
            if (m_Handlers != null) clone.m_Handlers = (HandlersType)m_Handlers.Clone();

            return clone;
        }

        protected override string TargetNamespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        [AttributeInfoPrimitive(@"ColorIndex", "", @"IsValidColorIndex", Conversions.ConversionType.E_UI4, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint ColorIndex
        {
            get { if (!m_IsValidColorIndex) throw new LtInvalidStateException("The Property ColorIndex is not valid. Set ColorIndexValid = true"); return m_ColorIndex; }
            set
            {
                // The undo manager is called before the fields change so it still receives the
                // previous number as the old value.
                UndoManagerAccess.UndoManager.OnChanged(this, "ColorIndex", m_ColorIndex, value);
                m_IsValidColorIndex = true;
                m_ColorIndex = value;
                NotifyPropertyChanged("ColorIndex");
            }
        }
        public bool IsValidColorIndex
        {
            get { return m_IsValidColorIndex; }
            set
            {
                // Any real change of the flag resets the stored number to 0, so setting ColorIndex
                // to 7, then the flag to false and back to true, leaves ColorIndex reading 0;
                // assigning the current flag value again does nothing.
                if (value != m_IsValidColorIndex)
                {
                    m_ColorIndex = 0;
                    m_IsValidColorIndex = value;
                }
            }
        }
        [ElementInfoSeqClsMnd(@"DisplayName", "", XmlObjectBase.XmlElementType.cls, typeof(TranslatableStringType), false)]
        public TranslatableStringType DisplayName
        {
            get { return m_DisplayName; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "DisplayName", m_DisplayName, value);
                // Unlike the optional children below, which accept null and clear their field,
                // this setter passes the value to Throw_IfPropertyIsNull.
                Throw_IfPropertyIsNull(value, "DisplayName");
                if (value != null) SetElementName(value, "DisplayName");
                m_DisplayName = value;
                NotifyPropertyChanged("DisplayName");
            }
        }
        [ElementInfoSeqClsOpt(@"Categories", "", XmlObjectBase.XmlElementType.cls, typeof(CategoriesType))]
        public CategoriesType Categories
        {
            get { return m_Categories; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Categories", m_Categories, value);
                if (value == null) m_Categories = null;
                else
                {
                    // The child is passed to SetElementName with "Categories" before it is stored,
                    // the same name the metadata attribute gives this slot.
                    SetElementName(value, "Categories");
                    m_Categories = value;
                }
                NotifyPropertyChanged("Categories");
            }
        }
        [ElementInfoSeqAbsClsOpt(@"Frames", "", XmlObjectBase.XmlElementType.cls, typeof(ClassFactory), @"IExecutionElementsTypeCreateObject")]
        public IExecutionElementsType Frames
        {
            get { return m_Frames; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Frames", m_Frames, value);
                if (value == null) m_Frames = null;
                else
                {
                    m_Frames = value;
                    // Frames holds an interface, so it is the XmlObjectBase from GetBase that is
                    // passed to SetElementName; ExecutionElementsType returns itself there.
                    SetElementName(value.GetBase(), "Frames");
                }
                NotifyPropertyChanged("Frames");
            }
        }
        [ElementInfoSeqClsOpt(@"Handlers", "", XmlObjectBase.XmlElementType.cls, typeof(HandlersType))]
        public HandlersType Handlers
        {
            get { return m_Handlers; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Handlers", m_Handlers, value);
                if (value == null) m_Handlers = null;
                else
                {
                    SetElementName(value, "Handlers");
                    m_Handlers = value;
                }
                NotifyPropertyChanged("Handlers");
            }
        }

        public override string Namespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        public override XmlObjectBase GetBase() { return this; }
    }
}
