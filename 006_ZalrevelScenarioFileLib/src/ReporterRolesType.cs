/*
 * Models the schema type that wraps a list of ReporterRoleType objects, each in a ReporterRole
 * child element. Init creates the typed object collection once per instance, and callers work with
 * it through ReporterRoleCol. Clone builds a new wrapper under the same element name and fills it
 * with a clone of each role, so editing the copy leaves the original roles untouched.
 */
namespace Zalrevel.ScenarioFileLib
{
   using System;
   using LiquidTechnologies.Runtime;
   using fc=LiquidTechnologies.Runtime.Conversions;
   using fw=LiquidTechnologies.Runtime.WhitespaceUtils;
   using fe=LiquidTechnologies.Runtime.External;
   using fd=LiquidTechnologies.Runtime.DateTimeUtils;
   
   
   [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Normal, XmlObjectBase.XmlElementType.Normal, "ReporterRolesType", "http://www.zalrevel.com/Scenario", true, false, false)]
   public class ReporterRolesType : Zalrevel.ScenarioFile.XmlCommonBase
   {
      
      protected Zalrevel.ScenarioFile.XmlObjectCollection<ReporterRoleType> m_ReporterRoleCol;
      
      
      public ReporterRolesType()
      {
         this._elementName = "ReporterRolesType";
         this.Init();
      }
      
      public ReporterRolesType(string elementName)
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
         // The item element name ReporterRole matches the ElementInfoSeqClsCol attribute on
         // ReporterRoleCol; the collection is assigned only here, and both constructors run Init
         // before the property can be used.
         this.m_ReporterRoleCol = new Zalrevel.ScenarioFile.XmlObjectCollection<ReporterRoleType>("ReporterRole", "", 1, -1, false);
      }
      
      /// <summary>
      /// Clone the ReporterRolesType
      /// </summary>
      public override object Clone()
      {
         ReporterRolesType c = new ReporterRolesType(this._elementName);
         foreach (ReporterRoleType el in this.m_ReporterRoleCol)
         {
            // Each role is cloned rather than added by reference, so the copy and the original
            // never share a ReporterRoleType.
            c.m_ReporterRoleCol.Add(((global::Zalrevel.ScenarioFileLib.ReporterRoleType)(el.Clone())));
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
      
      /// <summary>
      /// Getter only: roles are added or removed through the returned collection, which is never
      /// replaced after Init.
      /// </summary>
      [ElementInfoSeqClsCol("ReporterRole", "", XmlObjectBase.XmlElementType.Normal)]
      public Zalrevel.ScenarioFile.XmlObjectCollection<ReporterRoleType> ReporterRoleCol
      {
         get
         {
            return this.m_ReporterRoleCol;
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
