/*
 * Wraps a list of single-value response entries, held in one collection of SingleValueResponseType
 * whose items use the element name SingleValueResponse. Init, run by both constructors, creates
 * the empty collection. The property only exposes that collection, so callers add and remove
 * entries on it rather than replacing it, and Clone builds a new wrapper and fills it with clones
 * of each entry.
 */
namespace Zalrevel.ScenarioFileLib
{
    #region Using Directives

    using Zalrevel.ScenarioFile;
    using LiquidTechnologies.Runtime;

    #endregion
    ///<summary>
    /// Class for SingleValueResponsesType
    ///</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Element, XmlObjectBase.XmlElementType.Local, "SingleValueResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class SingleValueResponsesType : XmlCommonBase
    {
        #region Private Variables

        protected XmlObjectCollection<SingleValueResponseType> m_SingleValueResponseCol;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for SingleValueResponsesType
        /// </summary>
        public SingleValueResponsesType()
        {
            _elementName = "SingleValueResponsesType";
            Init();
        }

        /// <summary>
        /// Constructor for SingleValueResponsesType with an element name
        /// </summary>
        public SingleValueResponsesType(string elementName)
        {
            _elementName = elementName;
            Init();
        }
        #endregion
        #region Clone Method

        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;                
            #region Initialize Child Elements

            // The collection is created here, before any other method runs, so
            // SingleValueResponseCol never returns null and Clone can add straight into the copy's
            // collection.
            m_SingleValueResponseCol = new XmlObjectCollection<SingleValueResponseType>("SingleValueResponse", "", 1, -1, false);            

            #endregion
        }

        /// <summary>
        /// Function used to clone a new instance of SingleValueResponsesType from the current instance.
        /// </summary> 
        /// <returns>SingleValueResponsesType This returns a SingleValueResponsesType.</returns>
        public override object Clone()
        {
            SingleValueResponsesType newObject = new SingleValueResponsesType(this._elementName);            

            #region Clone Child Elements
            // Each entry is cloned rather than shared, so editing a response in the copy leaves
            // the original untouched; entries are added in source order.
            foreach (SingleValueResponseType item in m_SingleValueResponseCol)
            {
                newObject.m_SingleValueResponseCol.Add((SingleValueResponseType)item.Clone());
            }
            #endregion

            return newObject;
        }

        #endregion
        #region XML Info

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario"; }
        }

        #endregion

        #region Properties
                
        /// <summary>
        /// Get-only: the collection object itself stays the same for the life of the wrapper.
        /// </summary>
        [ElementInfoSeqClsCol("SingleValueResponse", "", XmlObjectBase.XmlElementType.Local)]
        public XmlObjectCollection<SingleValueResponseType> SingleValueResponseCol
        {
            get { return (m_SingleValueResponseCol); }            
        }
        #endregion

        #region Namespace Property
        /// <summary>
        /// Must return the same literal as TargetNamespace.
        /// </summary>
        public override string Namespace {get{return "http://www.zalrevel.com/Scenario";}}
        #endregion

        #region Other

        public override XmlObjectBase GetBase()
        {
            return (this);
        }
        #endregion        
    }
}
