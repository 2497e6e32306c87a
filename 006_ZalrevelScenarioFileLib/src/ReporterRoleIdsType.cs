/*
 * Models the schema type that holds a list of unsigned integer ReporterRoleId child elements, with
 * the class and property attributes describing the XML mapping used by the base class. Both
 * constructors set the element name and then run Init, which creates the empty collection. Callers
 * add ids through ReporterRoleIdCol, and Clone builds a new instance under the same element name
 * and copies the ids across.
 */
namespace Zalrevel.ScenarioFileLib
{
   using System;
   using LiquidTechnologies.Runtime;
   using fc=LiquidTechnologies.Runtime.Conversions;
   using fw=LiquidTechnologies.Runtime.WhitespaceUtils;
   using fe=LiquidTechnologies.Runtime.External;
   using fd=LiquidTechnologies.Runtime.DateTimeUtils;
   
   
   [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Normal, XmlObjectBase.XmlElementType.Normal, "ReporterRoleIdsType", "http://www.zalrevel.com/Scenario", true, false, false)]
   public class ReporterRoleIdsType : Zalrevel.ScenarioFile.XmlCommonBase
   {
      
      /// <summary>
      /// Created in Init and not reassigned afterwards, so the reference exposed by
      /// ReporterRoleIdCol stays the same for the object's lifetime.
      /// </summary>
      protected Zalrevel.ScenarioFile.XmlSimpleTypeCollection<uint> m_ReporterRoleIdCol;
      
      
      public ReporterRoleIdsType()
      {
         this._elementName = "ReporterRoleIdsType";
         this.Init();
      }
      
      public ReporterRoleIdsType(string elementName)
      {
         this._elementName = elementName;
         this.Init();
      }
      
      /// <summary>
      /// Constructor
      /// </summary>
      protected override void Init()
      {
         Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
         // The item element name ReporterRoleId matches the ElementInfoSeqPrimCol attribute on
         // ReporterRoleIdCol, and the u4 conversion pairs with the uint item type; whitespace in
         // each value is collapsed.
         this.m_ReporterRoleIdCol = new Zalrevel.ScenarioFile.XmlSimpleTypeCollection<uint>("ReporterRoleId", "", fc.ConversionType.u4, 1, -1, null, fw.WhitespaceRule.collapse, new LiquidTechnologies.Runtime.PrimitiveRestrictions("", -1, -1, "", "", "", "", -1, -1, -1));
      }
      
      /// <summary>
      /// Clone the ReporterRoleIdsType
      /// </summary>
      public override object Clone()
      {
         ReporterRoleIdsType c = new ReporterRoleIdsType(this._elementName);
         // The new instance's Init has already made an empty collection, so this loop fills it in
         // source order; the ids are value types, so the copy shares nothing with the source.
         foreach (uint el in this.m_ReporterRoleIdCol)
         {
            c.m_ReporterRoleIdCol.Add(el);
         }
         return c;
      }
      
      protected override global::System.String TargetNamespace
      {
         get
         {
            return "http://www.zalrevel.com/Scenario";
         }
      }
      
      [ElementInfoSeqPrimCol("ReporterRoleId", "")]
      public Zalrevel.ScenarioFile.XmlSimpleTypeCollection<uint> ReporterRoleIdCol
      {
         get
         {
            return this.m_ReporterRoleIdCol;
         }
      }
      
      public override string Namespace
      {
         get
         {
            return "http://www.zalrevel.com/Scenario";
         }
      }
      
      /// <summary>
      /// Get the base class
      /// </summary>
      public override XmlObjectBase GetBase()
      {
         return this;
      }
   }
}
