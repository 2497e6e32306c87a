/*
 * Holds a trend response: a StopAllOther flag attribute plus a list of Trend child elements. Init
 * sets StopAllOther to false, marks it valid, and creates an empty Trend collection. Clone copies
 * the flag and clones each Trend item in order into a new instance. The StopAllOther getter throws
 * LtInvalidStateException only after IsValidStopAllOther has been switched off.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "TrendResponseType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class TrendResponseType : Zalrevel.ScenarioFile.XmlCommonBase 
    {
        protected bool m_IsValidStopAllOther;
        protected bool m_StopAllOther;
        protected Zalrevel.ScenarioFile.XmlObjectCollection<TrendType> m_TrendCol;
        #region Constructors

        public TrendResponseType ():base()
        {
            _elementName = "TrendResponseType";
            Init();
        }

        public TrendResponseType (string elementName):base()
        {
            _elementName = elementName;
            Init();
        }
        #endregion

        #region Clear/Clone/Init/TargetNamespace

        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Parsed from "false" to match the "false" default declared in the StopAllOther
            // attribute metadata.
            m_StopAllOther = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidStopAllOther = true;
			// Created with 0 and -1, where TimerVariableResponsesType passes 1 and -1; each
			// constructor gets its own empty collection.
			m_TrendCol = new Zalrevel.ScenarioFile.XmlObjectCollection<TrendType>("Trend","",0,-1,false);
        }

        public override object Clone()
        {
            TrendResponseType t = new TrendResponseType(_elementName);
            t.m_StopAllOther = m_StopAllOther;
            t.m_IsValidStopAllOther = m_IsValidStopAllOther;
            foreach(TrendType tt in m_TrendCol)
                t.m_TrendCol.Add((TrendType) tt.Clone());
            return t;
        }

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario";}
        }
        #endregion

        #region Properties
        [AttributeInfoPrimitive("StopAllOther", "", "IsValidStopAllOther", Conversions.ConversionType.Boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
        public bool StopAllOther
        {
            get 
            { 
                if (!m_IsValidStopAllOther) throw new LtInvalidStateException("The Property StopAllOther is not valid. Set StopAllOtherValid = true");
                return m_StopAllOther;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "StopAllOther", m_StopAllOther, value);
                m_IsValidStopAllOther = true; 
                m_StopAllOther = value;
				NotifyPropertyChanged("StopAllOther");
            }
        }
        public bool IsValidStopAllOther
        {
            get { return m_IsValidStopAllOther; }
            // Any change of the flag resets the value to false. For example, StopAllOther = true
            // with the flag then toggled off and on reads false. No undo record or notification is
            // raised.
            set { if (value == m_IsValidStopAllOther) return; m_StopAllOther = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                  m_IsValidStopAllOther = value;}
        }

        [ElementInfoSeqClsCol("Trend", "", XmlObjectBase.XmlElementType.Class)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<TrendType> TrendCol
        {
            // This is read-only: the same collection instance is returned each time, so callers
            // edit its contents in place.
            get 
            {
                return m_TrendCol;
            }
        }
        #endregion

        #region Namespace
        public override string Namespace 
        { get { return "http://www.zalrevel.com/Scenario"; }
        }

        #endregion

        public override XmlObjectBase GetBase() { return this; }
    }

}
