/*
 * Models one reporter role: a uint Id, a DefaultColorIndex attribute guarded by a validity flag,
 * an IsInstructorRole flag, a mandatory translatable Name and an optional Description. Init sets
 * the defaults: Id 0, a valid color index parsed from "-1", not an instructor role, a fresh Name
 * child and no Description. Each setter reports the old and new values to the shared UndoManager
 * before changing the field and raises NotifyPropertyChanged after it. Clone deep-copies both
 * translatable children.
 */
namespace Zalrevel.ScenarioFileLib
{
   using System;
   using LiquidTechnologies.Runtime;
   using fc=LiquidTechnologies.Runtime.Conversions;
   using fw=LiquidTechnologies.Runtime.WhitespaceUtils;
   using fe=LiquidTechnologies.Runtime.External;
   using fd=LiquidTechnologies.Runtime.DateTimeUtils;
   
   
   [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Normal, XmlObjectBase.XmlElementType.Normal, "ReporterRoleType", "http://www.zalrevel.com/Scenario", true, false, false)]
   public class ReporterRoleType : Zalrevel.ScenarioFile.XmlCommonBase
   {
      
      protected uint m_Id;
      
      /// <summary>
      /// When false, the DefaultColorIndex getter throws instead of returning m_DefaultColorIndex.
      /// </summary>
      protected bool m_IsValidDefaultColorIndex;
      
      protected int m_DefaultColorIndex;
      
      protected bool m_IsInstructorRole;
      
      protected TranslatableStringType m_Name;
      
      protected TranslatableStringType m_Description;
      
      public ReporterRoleType()
      {
         this._elementName = "ReporterRoleType";
         this.Init();
      }
      
      public ReporterRoleType(string elementName)
      {
         this._elementName = elementName;
         this.Init();
      }
      
      /// <summary>
      /// Constructor
      /// </summary>
      protected override void Init()
      {
         // Writes 0 to the static Registration.iRegistrationIndicator, shared state that every
         // Init in these classes sets the same way.
         Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
         this.m_Id = 0;
         // Parsed from the same "-1" text that the DefaultColorIndex attribute lists as its
         // default, and marked valid on the next line, so a new role returns that default instead
         // of throwing.
         this.m_DefaultColorIndex = fc.i4FromString("-1", fw.WhitespaceRule.collapse);
         this.m_IsValidDefaultColorIndex = true;
         this.m_IsInstructorRole = false;
         // Name is mandatory, so Init gives it a new child named Name; Description stays null
         // until assigned.
         this.m_Name = new TranslatableStringType("Name");
         this.m_Description = null;
      }
      
      /// <summary>
      /// Clone the ReporterRoleType
      /// </summary>
      public override object Clone()
      {
         // The constructor runs Init, whose new Name child is then replaced below, so the clone
         // ends up with a copy of the source's Name, or with null if the source's Name is null.
         ReporterRoleType c = new ReporterRoleType(this._elementName);
         c.m_Id = this.m_Id;
         c.m_DefaultColorIndex = this.m_DefaultColorIndex;
         c.m_IsValidDefaultColorIndex = this.m_IsValidDefaultColorIndex;
         c.m_IsInstructorRole = this.m_IsInstructorRole;
         c.m_Name = null;
         if ((this.m_Name != null))
         {
            c.m_Name = ((global::Zalrevel.ScenarioFileLib.TranslatableStringType)(this.m_Name.Clone()));
         }
         c.m_Description = null;
         if ((this.m_Description != null))
         {
            c.m_Description = ((global::Zalrevel.ScenarioFileLib.TranslatableStringType)(this.m_Description.Clone()));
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
      
      [AttributeInfoPrimitive("Id", "", fc.ConversionType.u4, null, fw.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
      public uint Id
      {
         get
         {
            return this.m_Id;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
            this.m_Id = value;
            this.NotifyPropertyChanged("Id");
         }
      }
      
      [AttributeInfoPrimitive("DefaultColorIndex", "", "IsValidDefaultColorIndex", fc.ConversionType.i4, null, fw.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "-1")]
      public int DefaultColorIndex
      {
         get
         {
            // Reading while the flag is false throws LtInvalidStateException; for example, after
            // IsValidDefaultColorIndex = false, this getter fails until a value is assigned again.
            if ((this.m_IsValidDefaultColorIndex == false))
            {
               throw new LtInvalidStateException("The Property DefaultColorIndex is not valid. Set DefaultColorIndexValid = true");
            }
            return this.m_DefaultColorIndex;
         }
         set
         {
            // The undo entry is recorded before the field changes, so it holds the old value; the
            // flag is also set, so assigning any value, even -1, makes the property readable
            // again.
            UndoManagerAccess.UndoManager.OnChanged(this, "DefaultColorIndex", this.m_DefaultColorIndex, value);
            this.m_IsValidDefaultColorIndex = true;
            this.m_DefaultColorIndex = value;
            this.NotifyPropertyChanged("DefaultColorIndex");
         }
      }
      
      public bool IsValidDefaultColorIndex
      {
         get
         {
            return this.m_IsValidDefaultColorIndex;
         }
         set
         {
            // Only an actual change of the flag has any effect: the value is reset to the "-1"
            // default and the new flag is stored, with no undo entry and no change notification.
            // For example, a role with index 4 that is set to false and then true reads back the
            // default, not 4.
            if ((value != this.m_IsValidDefaultColorIndex))
            {
               this.m_DefaultColorIndex = fc.i4FromString("-1", fw.WhitespaceRule.collapse);
               this.m_IsValidDefaultColorIndex = value;
            }
         }
      }
      
      [AttributeInfoPrimitive("IsInstructorRole", "", fc.ConversionType.@bool, null, fw.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
      public bool IsInstructorRole
      {
         get
         {
            return this.m_IsInstructorRole;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "IsInstructorRole", this.m_IsInstructorRole, value);
            this.m_IsInstructorRole = value;
            this.NotifyPropertyChanged("IsInstructorRole");
         }
      }
      
      /// <summary>
      /// Reporter role name
      /// </summary>
      [ElementInfoSeqClsMnd("Name", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType), false)]
      public TranslatableStringType Name
      {
         get
         {
            return this.m_Name;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "Name", this.m_Name, value);
            // Name is mandatory, so the value goes through Throw_IfPropertyIsNull; a non-null
            // value is renamed to Name, so its element name matches this slot whatever name it was
            // created with.
            this.Throw_IfPropertyIsNull(value, @"Name");
            if ((null != value))
            {
               this.SetElementName(value, @"Name");
            }
            this.m_Name = value;
            this.NotifyPropertyChanged("Name");
         }
      }
      
      /// <summary>
      /// Reporter role description
      /// </summary>
      [ElementInfoSeqClsOpt("Description", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType))]
      public TranslatableStringType Description
      {
         get
         {
            return this.m_Description;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
            // Description is optional: null clears it, and any other value is renamed to
            // Description before it is stored.
            if ((null == value))
            {
               this.m_Description = null;
            }
            else
            {
               this.SetElementName(value, @"Description");
               this.m_Description = value;
            }
            this.NotifyPropertyChanged("Description");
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
