/*
 * Holds a collection of ExecutionElementType items under the element name "ExecutionElement" and
 * implements IExecutionElementsType, which lets it be stored in EventViewType.Frames. Its GetBase
 * returns the instance itself, which is the object the Frames setter hands to SetElementName.
 * Clone copies each item through its own Clone into the new instance's collection.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    using Zalrevel.ScenarioFile;

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecutionElementsType", @"http://www.zalrevel.com/Scenario", true, true, false)]
    public class ExecutionElementsType : XmlCommonBase, IExecutionElementsType
    {
        protected XmlObjectCollection<ExecutionElementType> m_ExecutionElementCol;
        public ExecutionElementsType() { _elementName = @"ExecutionElementsType"; Init(); }
        public ExecutionElementsType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            // Created here and exposed only by the getter below, which never replaces it, so code
            // holding ExecutionElementCol keeps working on the same collection.
            m_ExecutionElementCol = new XmlObjectCollection<ExecutionElementType>(@"ExecutionElement", "", 1, -1, false);
        }
        public override System.Object Clone()
        {
            ExecutionElementsType clone = new ExecutionElementsType(_elementName);
            foreach (ExecutionElementType iter in m_ExecutionElementCol) clone.m_ExecutionElementCol.Add((ExecutionElementType)iter.Clone());

            return clone;
        }

        protected override string TargetNamespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        [ElementInfoSeqClsCol(@"ExecutionElement", "", XmlObjectBase.XmlElementType.cls)]
        public XmlObjectCollection<ExecutionElementType> ExecutionElementCol { get { return m_ExecutionElementCol; } }

        public override string Namespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        public override XmlObjectBase GetBase() { return this; }
    }
}
