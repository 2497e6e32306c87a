/*
 * Holds a colour as three byte channels that map, in order, to the Red, Green and Blue elements of
 * a DrugFile sequence. Both constructors set the element name before calling Init, which zeroes
 * every channel. Clone builds a new instance under the same element name and copies the three
 * bytes. Each setter stores its byte and then raises a change notification carrying the property
 * name.
 */
using System;
using Zalrevel.DrugFile;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.Enumerations;
using static LiquidTechnologies.Runtime.Conversions;
using static LiquidTechnologies.Runtime.WhitespaceUtils;

namespace Zalrevel.DrugFileLib
{
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Seq, XmlObjectBase.XmlElementType.Cls, "ColorType", "http://www.zalrevel.com/DrugFile", true, false, false)]
  public class ColorType : XmlCommonBase
  {
    /// <summary>
    /// Channel values span 0 to 255 as bytes, which matches the U8 conversion declared on each
    /// property.
    /// </summary>
    protected byte m_Red;
    protected byte m_Green;
    protected byte m_Blue;

    public ColorType()
    {
      _elementName = "ColorType";

      Init();
    }

    public ColorType(String elementName)
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      this.m_Red = 0;
      this.m_Green = 0;
      this.m_Blue = 0;
    }

    public override Object Clone()
    {
      // Passing the current element name keeps it on the copy. A colour built as Color inside
      // DrugAdminInfoType clones as Color rather than falling back to the default name ColorType.
      ColorType _target = new ColorType(this._elementName);
      _target.m_Red = this.m_Red;
      _target.m_Green = this.m_Green;
      _target.m_Blue = this.m_Blue;

      return _target;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    //0 RED
    ///<summary>
    ///RED
    ///</summary>
    [ElementInfoSeqPrimMndAttribute("Red", "", null, ConversionType.U8, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public Byte Red
    {
      get
      {
        return this.m_Red;
      }
      set
      {
        this.m_Red = value;
        NotifyPropertyChanged("Red");
      }
    }

    //1 GREEN
    ///<summary>
    ///GREEN
    ///</summary>
    [ElementInfoSeqPrimMndAttribute("Green", "", null, ConversionType.U8, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public Byte Green
    {
      get
      {
        return this.m_Green;
      }
      set
      {
        this.m_Green = value;
        NotifyPropertyChanged("Green");
      }
    }

    //2 BLUE
    ///<summary>
    ///BLUE
    ///</summary>
    [ElementInfoSeqPrimMndAttribute("Blue", "", null, ConversionType.U8, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public Byte Blue
    {
      get
      {
        return this.m_Blue;
      }
      set
      {
        this.m_Blue = value;
        NotifyPropertyChanged("Blue");
      }
    }
    /// <summary>
    /// Returns the same namespace string as TargetNamespace and the class attribute.
    /// </summary>
    public override string Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }
    public override XmlObjectBase GetBase()
    {
      return this;
    }
  }
}
