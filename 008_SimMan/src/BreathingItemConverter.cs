using System;
using System.Text;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle breathing settings in SimMan and SimBaby
	/// </summary>
	public class BreathingItemConverter : ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "BreathingAction";
		}

		/// <summary>
		/// This command transforms breathing settings from simbaby format to simman format
		/// </summary>
		/// <param name="_attributeString">Event string with simbaby settings</param>
		/// <param name="_oldID"></param>
		/// <returns>String with event settings converted to use with simman</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			this.oldID = _oldID.Replace("§", "\r\n");
			string prio = "";
			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			this.description = Params.resTranslate("RespirationSettingsDifferentText");
			this.description += System.Environment.NewLine + System.Environment.NewLine;

			SupportClass.Tokenizer stk = new SupportClass.Tokenizer (_attributeString, ";");
			StringBuilder res = new StringBuilder();

			if(stk.HasMoreTokens())
			{ // respirations
				prio = stk.NextToken();
				// Decimal.Parse throws on a non-numeric rate, and nothing here catches it. Rates
				// above 60 are clamped. For example, 80 becomes "60" with a message, while 60
				// itself is kept.
				decimal d_rate = Decimal.Parse(prio);
				decimal d_limit = new Decimal(60);
				if( d_rate > d_limit )
				{
					prio = d_limit.ToString();		//if rate is over the simman currently allowed limit, lower it
					this.description += String.Format(Params.resTranslate("RespirationValueChangedText"), d_rate, d_limit);
					this.description += System.Environment.NewLine;
				}
				res.Append(prio);
			} 
			if(stk.HasMoreTokens())
			{ // thorax
				res.Append(";" + stk.NextToken());
			}
			// NextToken runs inside the condition, so each field is consumed and never copied. The
			// output has only rate and thorax, and "noChange" means nothing is lost.
			if(stk.HasMoreTokens() && stk.NextToken() != "noChange")
			{ 
				// ignore the following settings, does not exist in SimMan:
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				this.description += String.Format(Params.resTranslate("SettingsNoExistSimmanText"), Params.resTranslate("BreathingPatternText"));
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText") + System.Environment.NewLine;
				this.description += System.Environment.NewLine;
			}
			if(stk.HasMoreTokens() && stk.NextToken() != "noChange")
			{ 
				// ignore the following settings, does not exist in SimMan:
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				this.description += String.Format(Params.resTranslate("SettingsNoExistSimmanText"), Params.resTranslate("ChestRiseText"));
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText") + System.Environment.NewLine;
			}

			return res.ToString();
		}

		/// <summary>
		/// This command transforms breathing settings from simman format to simbaby format
		/// </summary>
		/// <param name="_attributeString">Event string with simman settings</param>
		/// <param name="_oldID"></param>
		/// <returns>String with event settings converted to use with simbaby</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// no changes needed
			return _attributeString;
		}
	}
}
