/*
 * Holds a rectangle as four integer XML attributes: a size (SizeX, SizeY) and a top-left corner
 * (TopLeftX, TopLeftY). Init sets all four to 0. Each setter reports the old and new value to the
 * undo manager before storing the new one and raising a property-changed notice, and Clone copies
 * the four fields straight into a fresh instance.
 */
namespace Zalrevel.ScenarioFileLib
{
    #region Using Directives

    using Zalrevel.ScenarioFile;
    using LiquidTechnologies.Runtime;

    #endregion
    ///<summary>
    /// Class for SizeLocationType
    ///</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Element, XmlObjectBase.XmlElementType.Local, "SizeLocationType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class SizeLocationType : XmlCommonBase
    {
        #region Private Variables

        /// <summary>
        /// None of these attributes has a validity flag, so all four can always be read and an
        /// unset one reads as 0.
        /// </summary>
        protected int m_SizeX;
        protected int m_SizeY;
        protected int m_TopLeftX;
        protected int m_TopLeftY;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for SizeLocationType
        /// </summary>
        public SizeLocationType()
        {
            _elementName = "SizeLocationType";
            Init();
        }

        /// <summary>
        /// Constructor for SizeLocationType with an element name
        /// </summary>
        public SizeLocationType(string elementName)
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

            // Both constructors reach these defaults, so a new rectangle is zero-sized at 0,0.
            m_SizeX = 0;
            m_SizeY = 0;
            m_TopLeftX = 0;
            m_TopLeftY = 0;

            #endregion
        }

        /// <summary>
        /// Function used to clone a new instance of SizeLocationType from the current instance.
        /// </summary> 
        /// <returns>SizeLocationType This returns a SizeLocationType.</returns>
        public override object Clone()
        {
            // Fields are copied directly, so cloning bypasses the undo manager and change notices;
            // the element name is carried over through the constructor.
            SizeLocationType newObject = new SizeLocationType(this._elementName);
            newObject.m_SizeX = this.m_SizeX;            
            newObject.m_SizeY = this.m_SizeY;            
            newObject.m_TopLeftX = this.m_TopLeftX;            
            newObject.m_TopLeftY = this.m_TopLeftY;            
            return (newObject);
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
        /// The metadata uses the plain Integer conversion and names no validity property, unlike
        /// the optional attributes of SingleValueResponseType; the setter accepts any int,
        /// negatives included.
        /// </summary>
        [AttributeInfoPrimitive("SizeX","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int SizeX
        {
            get { return (m_SizeX); }
            set { 
               // Calling OnChanged before the assignment is what lets the undo manager see the
               // previous value, for example 100 when SizeX goes from 100 to 250.
               UndoManagerAccess.UndoManager.OnChanged(this, "SizeX", m_SizeX, value);
                m_SizeX = value; NotifyPropertyChanged("SizeX");}
        }
        [AttributeInfoPrimitive("SizeY","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int SizeY
        {
            get { return (m_SizeY); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "SizeY", m_SizeY, value);
                m_SizeY = value; NotifyPropertyChanged("SizeY");}
        }
        /// <summary>
        /// The corner coordinates follow the same setter order as the size: undo record,
        /// assignment, then notice.
        /// </summary>
        [AttributeInfoPrimitive("TopLeftX","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int TopLeftX
        {
            get { return (m_TopLeftX); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "TopLeftX", m_TopLeftX, value);
                m_TopLeftX = value; NotifyPropertyChanged("TopLeftX");}
        }
        [AttributeInfoPrimitive("TopLeftY","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int TopLeftY
        {
            get { return (m_TopLeftY); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "TopLeftY", m_TopLeftY, value);
                m_TopLeftY = value; NotifyPropertyChanged("TopLeftY");}
        }        
        #endregion

        #region Namespace Property
        /// <summary>
        /// Returns the same literal as TargetNamespace; keep the two in step.
        /// </summary>
        public override string Namespace 
        {
            get 
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        #endregion

        #region Other

        /// <summary>
        /// The object is its own XmlObjectBase, so it returns itself.
        /// </summary>
        public override XmlObjectBase GetBase()
        {
            return (this);
        }
        #endregion        
    }
}
