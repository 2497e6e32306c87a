namespace SimMan
{
	/// <summary>
	/// Converter class to handle ChinLift events in SimMan and SimBaby
	/// (There are no such events in SimBaby, and will be removed)
	/// </summary>
	public class ChinLiftItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "HeadTilt_ChinLift_Event";
		}

		/// <summary>
		/// This command transforms all evet settings from the saps version in simbaby to the one in simman
		/// </summary>
		/// <param name="_attributeString">The attibute string to transform</param>
		/// <param name="_oldID"></param>
		/// <returns>String with transformed data</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// The event has no counterpart in the other model, so the empty result removes it and
			// the alert tells the user why.
			this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			this.description = Params.resTranslate("HeadChinEventNoAvailSimmanText");
			this.description += "\r\n\r\n";
			this.description += Params.resTranslate("ItemRemovedText");
			this.oldID = _oldID.Replace("§", "\r\n");
			// The empty string signals that the event should be dropped.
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
			// does not exist in SimBaby
			return "";
		}
	}
}
