using System;

namespace SimMan
{
	public class SeizureAction : ScenarioElement
	{
		bool enable;
		int maximum = 100;
		int minimum = 0;
		int bar = 0;

		public SeizureAction()
		{
			Name = "Seizure";
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}
		
		public override bool isEventType()
		{
			return false;
		}
		
		/// <summary>
		///  Method used to convert the xml serialized string containg the element attributes to element properties
		/// </summary>
		/// <param name="attributes"></param>
		public override void UnPackAttributes(string attributes)
		{
			if (attributes == null)
			{
				attributes = "";
			}
			// Splits at the first ';' only, so anything after it, including further ';', stays in
			// the second part. A null string is treated as empty and leaves the current state
			// unchanged.
			string[] attrArr = attributes.Split(new Char[] {';'}, 2);
			// Only "1" or "0" change the state; any other first field keeps the previous value of
			// enable.
			if (attrArr[0].Trim().Equals("1"))
			{
				enable = true;
			}
			else if (attrArr[0].Trim().Equals("0"))
			{
				enable = false;
			}
		
			// The second field is read only when the element is enabled. A non-numeric value makes
			// Int32.Parse throw, and a value outside minimum..maximum is clamped, so 150 becomes
			// 100 and -5 becomes 0.
			if (attrArr.Length == 2 && enable)
			{
				int pw = Int32.Parse(attrArr[1].Trim());
				if (pw > maximum)
				{
					bar = maximum;
				}
				else if (pw < minimum)
				{
					bar = minimum;
				}
				else
				{
					bar = pw;
				}
			}			
		}
		
		/// <summary>
		/// Stores the current attributes so that they can be restored on cancel.
		/// </summary>
		public override void setAttributes()
		{
			theCancelAttributes = getAttributes();
		}
		

		/// <summary>
		/// Returns a string with the element attributes to be serialized to xml
		/// </summary>
		/// <returns></returns>
		public override string getAttributes()
		{
			
			// The on/off flag is written, followed by bar when enabled, so a save and reload
			// through this string keeps the level.
			if (enable)
			{
				return "1;" + bar.ToString();
			}
			else
			{
				return "0";
			}
		}

		/// <summary>
		/// Constructs a string which can be displayed to the user in the dialog box identifying the element. 
		/// </summary>
		/// <remarks>This is also independent from cancel methods.</remarks>
		public override string getIdentification()
		{
			if (enable)
			{
				return Params.resTranslate("Seizure") + ": " + Params.resTranslate("SeizureOn");
			}
			else
			{
				return Params.resTranslate("Seizure") + ": " + Params.resTranslate("SeizureOff");
			}			
		}
		
		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			// The seizure type response is always added, and the info response that carries bar is
			// added only when enabled.
			Zalrevel.ScenarioFileLib.SingleValueResponseType seizureType = Unified.getSingleValueResponse(responseGroup);
			seizureType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.SeizureType);
			if(enable)
			{
				Zalrevel.ScenarioFileLib.SingleValueResponseType pw = Unified.getSingleValueResponse(responseGroup);
				pw.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.SeizureInfo);
				pw.NewValue = Unified.toUnifiedString(bar);		
			}
			// Enabled always maps to the Severe convulsion type; there is no level between None
			// and Severe.
			if(enable)
			{
				seizureType.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ConvulsionTypeEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ConvulsionTypeEnum.Severe);
			}
			else
			{
				seizureType.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ConvulsionTypeEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ConvulsionTypeEnum.None);
			
			}
		}

		/// <summary>
		/// Return the associated code returned after the response has been chosen
		/// </summary>
		/// <returns></returns>
		public override string getAssociatedCode()
		{
			string retStr;

			if (enable)
			{
				// The on and off commands differ in spelling, so any parser of this code must
				// match each string exactly as written.
				retStr = "SendSeizureControl " + 42.ToString() + " $ON";

			}
			else
			{
				retStr = "SendSeizureContorl " + 42.ToString() + " $OFF";
			}
			return retStr;
		}

	}
}
