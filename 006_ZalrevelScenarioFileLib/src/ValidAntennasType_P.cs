using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	public partial class ValidAntennasType
	{
		// Generate property methods
		// C3
		//************ BEGIN UNRESERVED REGION ***********

		/*  Property methods for elements. Note that for single elements of standard
		    type there is no content ordering so no index number is passed to the 
		    generated code. For class type elements 'get' returns the actual object and
		    'set' does not copy but takes ownership of the raw object pointer.
		*/ 
        [ElementInfoSeqEnumCol("ValidAntenna", "")]
        public XmlEnumTypeCollection<Enumerations.AntennaEnum> ValidAntennaCol
        {
                // There is no setter. Callers edit the returned collection in place, and edits
                // made through it are not passed to the undo manager here.
                get { return m_ValidAntennaCol; }
        }

		//************ END UNRESERVED REGION ***********


		// Generate other methods
		// C4
		//************ BEGIN UNRESERVED REGION ***********



		#region UNRESERVED_PROPERTIES_AND_METHODS

        public override string Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        public override XmlObjectBase GetBase()
        {
            return (XmlObjectBase)this;
        }
		#endregion

		#region REDEFINED_METHODS
		#endregion
	} // End of ValidAntennasType
}
