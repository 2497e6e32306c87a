namespace SimMan
{
	/// <summary>
	/// Converter class to handle PrecordialThump events in SimMan and SimBaby
	/// (There are no such events in SimBaby)
	/// </summary>
	public class PrecordialThumpItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "PrecordialThumpEvent";
		}

		/// <summary>
		/// This command transforms all evet settings from the saps version in simbaby to the one in simman
		/// </summary>
		/// <param name="_attributeString">The attibute string to transform</param>
		/// <param name="_oldID"></param>
		/// <returns>String with transformed data</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			//Simbaby does not handle precordial thumb throught the FactorySimulator, drop it.
			return "";
		}


		/// <summary>
		/// This command transforms all evet settings from the saps version in simman to the one in simbaby
		/// </summary>
		/// <param name="_attributeString">The attibute string to transform</param>
		/// <param name="_oldID"></param>
		/// <returns>String with transformed data</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// The empty return removes the event, and the alert records that it was lost.
			this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			this.description = Params.resTranslate("PrecordialThumpEvNoAvailSimbabyText");
			this.description += "\r\n\r\n";
			this.description += Params.resTranslate("ItemRemovedText");
			this.oldID = _oldID.Replace("§", "\r\n");
			return "";
		}
	}
}
