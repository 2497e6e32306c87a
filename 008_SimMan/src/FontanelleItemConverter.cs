namespace SimMan
{
	/// <summary>
	/// Converter class to handle fontanelle events in SimMan and SimBaby
	/// (There are no such events in SimMan)
	/// 
	/// used in SimBaby.
	/// </summary>
	public class FontanelleItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "FontanelleAction";
		}

		/// <summary>
		/// This command transforms all evet settings from the saps version in simbaby to the one in simman
		/// </summary>
		/// <param name="_attributeString">The attibute string to transform</param>
		/// <param name="_oldID"></param>
		/// <returns>String with transformed data</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// no fontanelle in SimMan
			this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			// The empty return removes the event, and the alert explains that the fontanelle
			// setting was lost.
			this.description = Params.resTranslate("FontanelleSettingNoAvailSimmanText");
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
			// fontanelle does not exist in SimMan, so we don't have to convert back.
			return "";
		}
	}
}
