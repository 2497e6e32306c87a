/*
 * Holds one trend setting of the scenario XML, made of a curve type and a duration in whole
 * seconds. Both are plain attributes without validity flags, so their getters always return a
 * value and never throw. Each setter reports the change to the undo manager, stores the value and
 * then raises a change notification. Init sets the defaults, and Clone copies the two fields into
 * a new object under the same element name.
 */
using System;
using System.Xml.Schema ;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile ;

namespace Zalrevel.ScenarioFileLib
{ 
	#region  InstantTrendType 
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InstantTrendType", "http://www.zalrevel.com/Scenario",  true, false, false)]
	public class InstantTrendType : XmlCommonBase
	{

		#region  Constructors 

        public InstantTrendType() 
        {
        	_elementName = "InstantTrendType";
			Init();
		}

        public InstantTrendType(string elementName) 
        {
			_elementName = elementName;
			Init();
		}
		#endregion
		
		#region  Properties 

		protected Enumerations.TrendCurveEnum m_CurveType;
		protected uint m_Duration_Seconds;

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			// The defaults are a LINEAR curve and a duration of 0, so a new object already has a
			// value for both attributes.
			m_CurveType = Enumerations.TrendCurveEnum.LINEAR;
			m_Duration_Seconds = 0;
		}

		/// <summary>
		/// Both fields are value types, so copying them field by field gives a fully independent
		/// object.
		/// </summary>
		public override Object Clone() 
		{
			InstantTrendType result = new InstantTrendType(_elementName);
			result.m_CurveType = m_CurveType;
			result.m_Duration_Seconds = m_Duration_Seconds;
			return result;
		}

		#endregion

		#region  XmlObjectInterface Methods 

		protected override string TargetNamespace 
		{
			get
			{ 
			    return "http://www.zalrevel.com/Scenario";
			}
		}

		
	    /// <summary>
	    /// The enum is converted to and from XML text by the two conversion methods named here on
	    /// Enumerations.
	    /// </summary>
	    [AttributeInfoEnumAttribute("CurveType", "",typeof(Enumerations), "TrendCurveEnumFromString", "TrendCurveEnumToString", null)]
		public Enumerations.TrendCurveEnum CurveType
		{
			get
			{ 
			    return m_CurveType;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "CurveType", m_CurveType, value);
				m_CurveType = value;
				NotifyPropertyChanged("CurveType");
			}
		}

		
	    /// <summary>
	    /// The duration is read as an unsigned 32-bit number, so it cannot hold a negative value.
	    /// </summary>
	    [AttributeInfoPrimitiveAttribute("Duration_Seconds", "", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public uint Duration_Seconds
		{
			get
			{ 
			    return m_Duration_Seconds;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "Duration_Seconds", m_Duration_Seconds, value);
				m_Duration_Seconds = value;
				NotifyPropertyChanged("Duration_Seconds");
			}
		}

		
	    public override string Namespace
	    {
	        get { return "http://www.zalrevel.com/Scenario"; }
	    }
	    #endregion
	    
	    #region Casting methods
		public override XmlObjectBase GetBase()
		{
	 	    return this;
		}
		#endregion
	}
	#endregion

}
