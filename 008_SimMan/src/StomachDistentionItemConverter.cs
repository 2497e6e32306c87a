namespace SimMan
{
	/// <summary>
	/// Converter class to handle StomachDistention-events in SimMan and SimBaby
	/// (There are no such events in SimMan, and will be removed)
	/// </summary>
	public class StomachDistentionItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "StomachDistentionEvent";
		}

		/// <summary>
		/// This command transforms all evet settings from the saps version in simbaby to the one in simman
		/// </summary>
		/// <param name="_attributeString">The attibute string to transform</param>
		/// <param name="_oldID"></param>
		/// <returns>String with transformed data</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// there are no stomachdistentionevents in simman
			this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			// An empty return drops the event, and the alert explains the removal to the user.
			this.description = Params.resTranslate("StmoachDistNotAvailInSimmanText");
			this.description += "\r\n\r\n";
			this.description += Params.resTranslate("ItemRemovedText");
			this.oldID = _oldID.Replace("§", "\r\n");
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
			//no StomachDistentionEvents in Simbaby, drop it.
			return "";
		}
	}
}
