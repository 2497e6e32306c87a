/*
 * Holds sound preset settings as integer XML attributes for the heart, lungs, left lung, right
 * lung and bowel counts, plus a collection of PresetType entries under the element name presets.
 * Init, run by both constructors, zeroes every count, creates the empty collection and leaves
 * LungsCount, the one flagged attribute, marked not present. Clone copies the counts and the
 * LungsCount flag and deep-clones each preset. Setters report the old value to the undo manager
 * before storing the new one and raising a property-changed notice.
 */
namespace Zalrevel.ScenarioFileLib
{
    #region Using Directives

    using Zalrevel.ScenarioFile;
    using LiquidTechnologies.Runtime;

    #endregion
    ///<summary>
    /// Class for soundPresets
    ///</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Element, XmlObjectBase.XmlElementType.Local, "soundPresets", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class SoundPresets : XmlCommonBase
    {
        #region Private Variables

        protected int m_HeartCount;
        /// <summary>
        /// LungsCount is the only optional attribute here and its flag decides whether it is
        /// present; the other counts have no flag and always read as their stored value.
        /// </summary>
        protected bool m_IsValidLungsCount;
        protected int m_LungsCount;
        protected int m_LeftLungCount;
        protected int m_RightLungCount;
        protected int m_BowelCount;
        protected XmlObjectCollection<PresetType> m_PresetsCol;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for SoundPresets
        /// </summary>
        public SoundPresets()
        {
            // The default element name is lower camel case, matching the name in the XmlObjectInfo
            // attribute above.
            _elementName = "soundPresets";
            Init();
        }

        /// <summary>
        /// Constructor for SoundPresets with an element name
        /// </summary>
        public SoundPresets(string elementName)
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

            m_HeartCount = 0;
            m_LungsCount = 0;
            // Unlike SingleValueResponseType, the flag starts false, so reading LungsCount on a
            // fresh object throws until a value is assigned or the flag is set true.
            m_IsValidLungsCount = false;
            m_LeftLungCount = 0;
            m_RightLungCount = 0;
            m_BowelCount = 0;
            // The collection is created here so PresetsCol never returns null and Clone can add to
            // the copy's collection.
            m_PresetsCol = new XmlObjectCollection<PresetType>("presets", "", 0, -1, false);            

            #endregion
        }

        /// <summary>
        /// Function used to clone a new instance of SoundPresets from the current instance.
        /// </summary> 
        /// <returns>SoundPresets This returns a SoundPresets.</returns>
        public override object Clone()
        {
            SoundPresets newObject = new SoundPresets(this._elementName);
            newObject.m_HeartCount = this.m_HeartCount;            
            newObject.m_LungsCount = this.m_LungsCount;            
            // The flag is copied too; otherwise the copy would keep Init's false and hide a
            // LungsCount that the source holds.
            newObject.m_IsValidLungsCount = this.m_IsValidLungsCount;
            newObject.m_LeftLungCount = this.m_LeftLungCount;            
            newObject.m_RightLungCount = this.m_RightLungCount;            
            newObject.m_BowelCount = this.m_BowelCount;            

            #region Clone Child Elements
            // Each preset is cloned, not shared, and added in source order.
            foreach (PresetType item in m_PresetsCol)
            {
                newObject.m_PresetsCol.Add((PresetType)item.Clone());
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
        /// XML attribute names are lower camel case, while the undo manager and change notices use
        /// the property name, such as HeartCount.
        /// </summary>
        [AttributeInfoPrimitive("heartCount","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int HeartCount
        {
            get { return (m_HeartCount); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "HeartCount", m_HeartCount, value);
                m_HeartCount = value; NotifyPropertyChanged("HeartCount");}
        }
        [AttributeInfoPrimitive("lungsCount","", "IsValidLungsCount", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int LungsCount
        {
            get 
            {
                // For example, a new SoundPresets throws here; after LungsCount = 4 the flag is
                // true and it returns 4.
                if (!m_IsValidLungsCount) throw new LtInvalidStateException("The Property lungsCount is not valid. Set lungsCountValid = true");
                return m_LungsCount; 
            }
            set 
            {
                // OnChanged runs first so it receives the old value, and the assignment marks the
                // attribute present.
                UndoManagerAccess.UndoManager.OnChanged(this, "LungsCount", m_LungsCount, value);
                m_IsValidLungsCount = true;
                m_LungsCount = value;
                NotifyPropertyChanged("LungsCount");
            }                
        }
        public bool IsValidLungsCount
        {
            get { return (m_IsValidLungsCount); }
            set 
            {
                // Only a change of the flag acts, and the count is reset to 0 either way: with
                // LungsCount at 4, clearing and then setting the flag leaves 0, not 4. This path
                // makes no undo record and raises no change notice.
                if (value != m_IsValidLungsCount)
                {
                    m_LungsCount = 0;                            
                    m_IsValidLungsCount = value;
                }
            }
        }
        /// <summary>
        /// LeftLungCount, RightLungCount and BowelCount are independent of LungsCount and its flag;
        /// nothing here keeps them consistent with one another.
        /// </summary>
        [AttributeInfoPrimitive("leftLungCount","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int LeftLungCount
        {
            get { return (m_LeftLungCount); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "LeftLungCount", m_LeftLungCount, value);
                m_LeftLungCount = value; NotifyPropertyChanged("LeftLungCount");}
        }
        [AttributeInfoPrimitive("rightLungCount","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int RightLungCount
        {
            get { return (m_RightLungCount); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "RightLungCount", m_RightLungCount, value);
                m_RightLungCount = value; NotifyPropertyChanged("RightLungCount");}
        }
        [AttributeInfoPrimitive("bowelCount","", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int BowelCount
        {
            get { return (m_BowelCount); }
            set { 
               UndoManagerAccess.UndoManager.OnChanged(this, "BowelCount", m_BowelCount, value);
                m_BowelCount = value; NotifyPropertyChanged("BowelCount");}
        }
                
        /// <summary>
        /// Get-only, so presets are edited through the collection it returns.
        /// </summary>
        [ElementInfoSeqClsCol("presets", "", XmlObjectBase.XmlElementType.Local)]
        public XmlObjectCollection<PresetType> PresetsCol
        {
            get { return (m_PresetsCol); }            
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

        public override XmlObjectBase GetBase()
        {
            return (this);
        }
        #endregion        
    }
}
