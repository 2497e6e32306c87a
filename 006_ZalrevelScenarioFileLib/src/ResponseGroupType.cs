/*
 * Pairs an optional instant trend with an optional set of responses, both child objects that start
 * out null. Each setter reports the old and new child to the shared UndoManager. It then either
 * clears the field on null or renames the incoming object to its slot's element name before
 * storing it, and finally raises NotifyPropertyChanged. Clone copies each present child with its
 * own Clone, so the copy shares no child objects with the original.
 */
namespace Zalrevel.ScenarioFileLib
{
   using System;
   using LiquidTechnologies.Runtime;
   using fc=LiquidTechnologies.Runtime.Conversions;
   using fw=LiquidTechnologies.Runtime.WhitespaceUtils;
   using fe=LiquidTechnologies.Runtime.External;
   using fd=LiquidTechnologies.Runtime.DateTimeUtils;
   
   
   /// <summary>
   /// Generic template used for the description of adesired response to a certain event. Each concrete implementation should place the applicable UI from each possible response
   /// </summary>
   [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Normal, XmlObjectBase.XmlElementType.Normal, "ResponseGroupType", "http://www.zalrevel.com/Scenario", true, false, false)]
   public class ResponseGroupType : Zalrevel.ScenarioFile.XmlCommonBase
   {
      
      /// <summary>
      /// Null until assigned; Init and Clone both start it at null.
      /// </summary>
      protected InstantTrendType m_Trend;
      
      protected ResponsesType m_Responses;
      
      public ResponseGroupType()
      {
         this._elementName = "ResponseGroupType";
         this.Init();
      }
      
      public ResponseGroupType(string elementName)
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
         this.m_Trend = null;
         this.m_Responses = null;
      }
      
      /// <summary>
      /// Clone the ResponseGroupType
      /// </summary>
      public override object Clone()
      {
         // The new instance's Init has already nulled both children; the explicit nulls below keep
         // each slot empty when the source's child is null.
         ResponseGroupType c = new ResponseGroupType(this._elementName);
         c.m_Trend = null;
         if ((this.m_Trend != null))
         {
            c.m_Trend = ((global::Zalrevel.ScenarioFileLib.InstantTrendType)(this.m_Trend.Clone()));
         }
         c.m_Responses = null;
         if ((this.m_Responses != null))
         {
            c.m_Responses = ((global::Zalrevel.ScenarioFileLib.ResponsesType)(this.m_Responses.Clone()));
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
      /// Defines the desired vital sign trend change in response to some respective event
      /// </summary>
      [ElementInfoSeqClsOpt("Trend", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.InstantTrendType))]
      public InstantTrendType Trend
      {
         get
         {
            return this.m_Trend;
         }
         set
         {
            // The undo entry is recorded before the field changes, so it captures the previous
            // Trend, which may be null.
            UndoManagerAccess.UndoManager.OnChanged(this, "Trend", this.m_Trend, value);
            if ((null == value))
            {
               this.m_Trend = null;
            }
            else
            {
               // SetElementName gives the object the element name Trend, so an InstantTrendType
               // built under any other name is stored under this slot's name.
               this.SetElementName(value, @"Trend");
               this.m_Trend = value;
            }
            // Raised after the field is stored in both branches, so listeners read the new value,
            // including null.
            this.NotifyPropertyChanged("Trend");
         }
      }
      
      /// <summary>
      /// Defines a set of responses to a number of possible events
      /// </summary>
      [ElementInfoSeqClsOpt("Responses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.ResponsesType))]
      public ResponsesType Responses
      {
         get
         {
            return this.m_Responses;
         }
         set
         {
            // Same steps as Trend: null clears the slot; otherwise the ResponsesType is renamed to
            // Responses, then stored, and then listeners are notified.
            UndoManagerAccess.UndoManager.OnChanged(this, "Responses", this.m_Responses, value);
            if ((null == value))
            {
               this.m_Responses = null;
            }
            else
            {
               this.SetElementName(value, @"Responses");
               this.m_Responses = value;
            }
            this.NotifyPropertyChanged("Responses");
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
