using System;
using System.Text;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle Airway settings in SimMan and SimBaby
	/// </summary>
	public class AirwayItemConverter : ItemConverter
	{
		/// <summary>
		/// Construct a converter object that converts airway actions between Simbaby and Simman
		/// </summary>
		public AirwayItemConverter()
		{
		}

		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			// This name is the key that ties the converter to the event class it handles; changing
			// it detaches every stored event of that class.
			return "AirwayAction";
		}

		/// <summary>
		/// This command transforms airway settings from simbaby format to simman format
		/// </summary>
		/// <param name="_attributeString">Event string with simbaby settings</param>
		/// <param name="_oldID"></param>
		/// <returns>string with event settings converted to use with simman</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// The result fields are reset on every call, so one converter object can be reused for
			// many events without carrying over an earlier alert.
			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			this.description = Params.resTranslate("AvailableAirwaySettingsDifferText");
			this.description += "\r\n\r\n";

			// The "§" marks in a stored ID become line breaks so the ID can be shown on several
			// lines in the user message.
			this.oldID = _oldID.Replace("§", "\r\n");

			SupportClass.Tokenizer stk = new SupportClass.Tokenizer(_attributeString, ";");
			StringBuilder res = new StringBuilder();

			if(stk.HasMoreTokens())
			{ // unknown, ignored
				stk.NextToken();
			}

			// The first output field is always "-1", whatever the first input field held, so the
			// output keeps its column layout.
			res.Append("-1");

			String tmp;

			if(stk.HasMoreTokens())
			{ // tongue
				tmp = stk.NextToken();
				// Three-level input collapses to on/off: "0" becomes "1", "50" and "100" both
				// become "0", and anything else becomes "-1". The "50" case loses information, so
				// only that case raises an alert.
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "1");
				}
				else if(tmp.Equals("50"))
				{
					res.Append(";" + "0");
					this.description += String.Format(Params.resTranslate("SettingsForXChangedText"), Params.resTranslate("TongueText"));
					this.description += "\r\n\r\n";
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
				}
				else if(tmp.Equals("100"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}
			if(stk.HasMoreTokens())
			{ // front jaw
				// Copied unchanged; the output position depends on every earlier step appending
				// exactly one field.
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // throat
				res.Append(";" + stk.NextToken());
			} 

			if(stk.HasMoreTokens())
			{ // unknown 1	ignore, unknown
				stk.NextToken();
			}

			// Written in place of the dropped input field so that later fields keep their output
			// positions.
			res.Append(";" + "-1");

			if(stk.HasMoreTokens())
			{ // right lung
				tmp = stk.NextToken();
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "1");
				}
				else if(tmp.Equals("50"))
				{
					res.Append(";" + "0");
					this.description += String.Format(Params.resTranslate("SettingsForXChangedText"), Params.resTranslate("RightLungText"));
					this.description += "\r\n\r\n";
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
				}
				else if(tmp.Equals("100"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}
			if(stk.HasMoreTokens())
			{ // left lung
				tmp = stk.NextToken();
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "1");
				}
				else if(tmp.Equals("50"))
				{
					res.Append(";" + "0");
					this.description += String.Format(Params.resTranslate("SettingsForXChangedText"), Params.resTranslate("LeftLungText"));
					this.description += "\r\n\r\n";
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
				}
				else if(tmp.Equals("100"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}

			if(stk.HasMoreTokens())
			{ // unknown 2	ignore
				stk.NextToken();
			}
			
			// Two filler fields are written here so that the eye and pupil fields land at the same
			// positions as in the output layout.
			res.Append(";" + "-1");
			
			if(stk.HasMoreTokens())
			{ // unknown3	ignore
				stk.NextToken();
			}

			res.Append(";" + "-1");

			if(stk.HasMoreTokens())
			{ // Eyes
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Non-stimulating pupils
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Fixed pupils
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Pupil reaction
				res.Append(";" + stk.NextToken());
			}
			// Passed through unchanged even though its meaning is unknown, to keep the field
			// count.
			if(stk.HasMoreTokens())
			{ // unknown
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // tongue impact
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // Front jaw impact
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // Throat impact
				res.Append(";" + stk.NextToken());
			}

			// ignore the following settings, do not exist in SimMan:
			if(stk.HasMoreTokens())
			{ // Cyanose eyes
				tmp = stk.NextToken();
				// "-1" means the setting is not used, so only a real value is reported as removed.
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimmanText"), Params.resTranslate("CyanoseText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
			}
			if(stk.HasMoreTokens())
			{ // Upper airway obstruction
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimmanText"), Params.resTranslate("UpperAirwayObstructionText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
			}
			if(stk.HasMoreTokens())
			{ // Compliance
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimmanText"), Params.resTranslate("ComplianceText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
			}

			// With a short input string, the missing trailing fields are simply left off rather
			// than padded.
			return res.ToString();
		}

		/// <summary>
		/// This command transforms airway settings from simman format to simbaby format
		/// </summary>
		/// <param name="_attributeString">Event string with simman settings</param>
		/// <param name="_oldID"></param>
		/// <returns>String with event settings converted to use with simbaby</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			// The reverse direction uses its own header text, which is why it differs from the
			// forward method.
			this.description = Params.resTranslate("AvailableAirwaySettingsDifferFrameText");
			this.description += "\r\n\r\n";
			this.oldID = _oldID.Replace("§", "\r\n");

			SupportClass.Tokenizer stk = new SupportClass.Tokenizer (_attributeString, ";");
			StringBuilder res = new StringBuilder();
			
			String tmp;

			// ignore the following settings, does not exist in SimBaby:
			if(stk.HasMoreTokens())
			{ // trismus
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("trismusText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
				// The dropped field still writes "-1" so the tongue value stays in the second
				// position.
				res.Append("-1");
			}

			if(stk.HasMoreTokens())
			{ // tongue
				tmp = stk.NextToken();
				// Reverse of the forward mapping: "0" becomes "100" and "1" becomes "0". No "50"
				// is ever produced, so going forward and back can change a value.
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "100");
				}
				else if(tmp.Equals("1"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}
			if(stk.HasMoreTokens())
			{ // front jaw
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // throat
				res.Append(";" + stk.NextToken());
			}

			// ignore the following settings, does not exist in SimBaby:
			if(stk.HasMoreTokens())
			{ // CRM, unknown 1
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("CRMText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
				res.Append(";" + "-1");	// forced
			}

			if(stk.HasMoreTokens())
			{ // right lung
				tmp = stk.NextToken();
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "100");
				}
				else if(tmp.Equals("1"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}
			if(stk.HasMoreTokens())
			{ // left lung
				tmp = stk.NextToken();
				if(tmp.Equals("0"))
				{ // off
					res.Append(";" + "100");
				}
				else if(tmp.Equals("1"))
				{ // on
					res.Append(";" + "0");
				}
				else
				{
					res.Append(";" + "-1");
				}
			}

			// ignore the following settings, does not exist in SimBaby:
			if(stk.HasMoreTokens())
			{ // Stomach, unknown 2
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("StomachText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
				res.Append(";" + "-1");	// forced
			}

			// ignore the following settings, does not exist in SimBaby:
			if(stk.HasMoreTokens())
			{ // right pneumothorax, unknown3
				tmp = stk.NextToken();
				if(tmp != "-1")
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					this.description += String.Format(Params.resTranslate("SettingsNoExistSimbabyText"), Params.resTranslate("rightPneumothoraxText"));
					this.description += " ";
					this.description += Params.resTranslate("ItemRemovedText");
					this.description += "\r\n\r\n";
				}
				res.Append(";" + "-1");	// forced
			}

			if(stk.HasMoreTokens())
			{ // Eyes
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Non-stimulating pupils
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Fixed pupils
				res.Append(";" + stk.NextToken());
			} 
			if(stk.HasMoreTokens())
			{ // Reactive pupils
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // unknown
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // tongue impact
				res.Append(";" + stk.NextToken());
			}
			if(stk.HasMoreTokens())
			{ // front jaw impact
				res.Append(";" + stk.NextToken());
			}
			// Three fields close the output: the throat impact (or "-1" when it is missing) and two
			// fixed "-1" placeholders, no matter how many input fields are left.
			if(stk.HasMoreTokens())
			{ // throat impact
				res.Append(";" + stk.NextToken());
			}
			else
			{
				res.Append(";" + "-1");	// throat impact, forced
			}
			res.Append(";" + "-1");	// chin impact, forced
			res.Append(";" + "-1");	// head impact, forced

			return res.ToString();
		}
	}
}
