/*
 * Holds a list of timer-variable responses as one element whose children are TimerVariableResponse
 * items. Init creates the collection, and Clone fills a new instance with clones of each item in
 * order. The read-only property hands out that same collection for callers to add to or remove
 * from.
 */
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "TimerVariableResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class TimerVariableResponsesType : Zalrevel.ScenarioFile.XmlCommonBase 
    {
        protected Zalrevel.ScenarioFile.XmlObjectCollection<TimerVariableResponseType> m_TimerVariableResponseCol;
        #region Constructors

        public TimerVariableResponsesType ():base()
        {
            _elementName = "TimerVariableResponsesType";
            Init();
        }

        public TimerVariableResponsesType (string elementName):base()
        {
            _elementName = elementName;
            Init();
        }
        #endregion

        #region Clear/Clone/Init/TargetNamespace

        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			// The collection is created here rather than at the field, so each constructor gets a
			// fresh one. Its arguments give the child element name TimerVariableResponse and the
			// numbers 1 and -1, where TrendResponseType passes 0 and -1.
			m_TimerVariableResponseCol = new Zalrevel.ScenarioFile.XmlObjectCollection<TimerVariableResponseType>("TimerVariableResponse","",1,-1,false);
        }

        public override object Clone()
        {
            TimerVariableResponsesType t = new TimerVariableResponsesType(_elementName);
            // Each item is cloned, so the copy's responses can be edited without affecting this
            // list.
            foreach(TimerVariableResponseType tt in m_TimerVariableResponseCol)
                t.m_TimerVariableResponseCol.Add((TimerVariableResponseType) tt.Clone());
            return t;
        }

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario";}
        }
        #endregion

        #region Properties
        [ElementInfoSeqClsCol("TimerVariableResponse", "", XmlObjectBase.XmlElementType.Class)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<TimerVariableResponseType> TimerVariableResponseCol
        {
            // There is no setter: the collection instance is fixed for the object's life, and
            // changes go through its own methods.
            get 
            {
                return m_TimerVariableResponseCol;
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
