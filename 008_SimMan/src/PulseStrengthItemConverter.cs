using System;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle puls strength-settings in SimMan and SimBaby
	/// </summary>
	public class PulseStrengthItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "PulseStrengthAction";
		}

		/// <summary>
		/// Converts the PulsStrength-settings from simbaby to simman
		/// </summary>
		/// <param name="_attributeString">The string with the current settings</param>
		/// <param name="_oldID"></param>
		/// <returns>a string with new coordinates and settings.</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// No translation needed.
			return _attributeString;
		}


		/// <summary>
		/// Converts the PulsStrength-settings from simman to simbaby
		/// </summary>
		/// <param name="_attributeString">The string with the current settings</param>
		/// <param name="_oldID"></param>
		/// <returns>a string with new coordinates and settings.</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			this.description = Params.resTranslate("PulseStrengthActionDiffersSimbabyText");
			this.description += "\r\n\r\n";

			this.oldID = _oldID.Replace("§", "\r\n");
			SupportClass.Tokenizer stk = new SupportClass.Tokenizer (_attributeString, ";");
			string res = "";
			
			// Only the first field survives. With empty input the result is just the three
			// placeholders.
			if(stk.HasMoreTokens())
			{ // only carotis
				res = stk.NextToken();
			}
			// NextToken is called inside the condition, so each check uses up exactly one field,
			// whether or not it raises an alert. "-" means unset.
			if(stk.HasMoreTokens() && stk.NextToken() != "-")
			{ 
				// radial/brachial pulse strength does not exist in SimBaby
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("RadBrachPulseText"));
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText");
				this.description += "\r\n\r\n";
			}
			if(stk.HasMoreTokens() && stk.NextToken() != "-")
			{ 
				// left pedal pulse strength does not exist in SimBaby
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("LeftPedalPulseText"));
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText");
				this.description += "\r\n\r\n";
			}
			if(stk.HasMoreTokens() && stk.NextToken() != "-")
			{ 
				// right pedal pulse strength does not exist in SimBaby
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("RightPedalPulseText"));
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText");
				this.description += "\r\n\r\n";
			}
			// The output always has four fields, with the last three forced to "-". Example:
			// "3;2;-;1" becomes "3;-;-;-" with alerts for the second and fourth fields.
			return res + ";-;-;-";
		}
	}
}
