using System;
using System.Text;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle sound settings in SimMan and SimBaby
	/// </summary>
	public class SoundActionItemConverter : ItemConverter
	{
		/// <summary>
		/// Internal struct to carry mappings from one index in source to another index in target when converting
		/// </summary>
		public struct IndexStringPair {
			/// <summary>
			/// Sound files count from one, so the value stored in a scenario is index plus one.
			/// </summary>
			public int index;						// index of the sound (zero begins)
			public string name;						// Sound description in the source device, used in error message
			/// <summary>
			/// A value of 100 or more marks an approximate replacement: the real target index is
			/// the value minus 100, and the user is warned. For example, 102 means target index 2
			/// with a warning.
			/// </summary>
			public int replaceIndex;				// index wanted when converted to or from, in target device, 100 added when the sound has no match
			public string replaceName;				// Sound description in the target device, used in error message

			internal IndexStringPair( 
				int _index, 
				string _name, 
				int _replaceIndex, 
				string _replaceName)
			{
				index = _index;
				name = _name;
				replaceIndex = _replaceIndex;
				replaceName = _replaceName;
			}
		};
		#region BodySettings
		// special mappings, only for simbaby to simman
		public static IndexStringPair[] baby_to_man_lung_mapping_invalid = {
			new IndexStringPair(8, "Fine Crackles", 2, "Crackles")
		};
		// special mappings, only for simman to simbaby
		public static IndexStringPair[] man_to_baby_lung_mapping_invalid = {
			new IndexStringPair(2, "Gurgling Rhonchi", 8, "Rhonchi"),
			new IndexStringPair(6, "Pleural Rub", 101, "Normal"),
			new IndexStringPair(3, "Pneumonia", 8, "Rhonchi")
		};
		
		/// <summary>
		/// Sounds missing from these tables pass through with their number unchanged.
		/// </summary>
		public static IndexStringPair[] baby_to_man_heart_mapping_invalid = {
			new IndexStringPair(13, "Early Systolic Murmur", 2, "Systolic Murmur"),
			new IndexStringPair(12, "Holosystolic Murmur", 2, "Systolic Murmur"),
			new IndexStringPair(15, "Continuous Murmur", 102, "Systolic Murmur"),
			new IndexStringPair(14, "Gallop", 101, "Normal")
		};

		public static IndexStringPair[] man_to_baby_heart_mapping_invalid = {
			new IndexStringPair(3, "Friction Rub", 101, "Normal"),
			new IndexStringPair(4, "Mitral Valve Prolapse", 13, "Holosystolic Murmur"),
			new IndexStringPair(7, "OS70 (opening snap of Mitral Stenosis)", 3, "Diasystolic Murmur"),
			new IndexStringPair(8, "Stills Murmur", 14, "Early Systolic Murmur"),
			new IndexStringPair(9, "Ventricular Septal Defect", 15, "Gallop"),
			new IndexStringPair(10, "Atrial Septal Defect", 15, "Gallop"),
			new IndexStringPair(11, "Pulmonary Stenosis", 13, "Holosystolic Murmur")
		};
		#endregion
		/// <summary>
		/// Construct a converter object that converts sound actions between Simbaby and Simman
		/// </summary>
		public SoundActionItemConverter()
		{
		}

		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "SoundAction";
		}

		/// <summary>
		/// The flag is shared by all mapsound calls in one conversion and is cleared at the start
		/// of each public method.
		/// </summary>
		bool mismatch = false;

		// transforms one index as string in 'sound_to_map' to another index as string to use in simulator specific auscultation sound functions
		// 'array' is a list of mappings between one simulator and the other, for the specific body part denoted in _bodypart,
		// and a string containing the name of calling body part for error messages.
		private string mapsound(ref IndexStringPair[] array, string sound_to_map, string _bodypart) 
		{
			if (sound_to_map.Equals("-1"))
			{
				return "-1";
			}

			bool bNoMatchSound = false;

			string fromSoundName = string.Empty;
			string toSoundName	 = string.Empty;
			string newSoundStr		 = sound_to_map;

			// find index mapping
			foreach (IndexStringPair mapping in array)
			{
				// Example: the mapping (8, "Fine Crackles", 2, ...) matches the stored value "9"
				// and produces "2".
				if((mapping.index+1).ToString().Equals(sound_to_map))	// checks for mapped index, note that mapping.index is zero based, while SoundFile.aus is not
				{
					fromSoundName = mapping.name;
					toSoundName = mapping.replaceName;
					if( mapping.replaceIndex >= 100 )
					{
						newSoundStr =  ( mapping.replaceIndex - 100 ).ToString();	// strip 100 value if present.
						bNoMatchSound = true;
						break;	// one mapping found, break to save some time
					}
					else
					{
						newSoundStr = mapping.replaceIndex.ToString();
						break;	// one mapping found, break to save some time
					}
				}
			}

			// create list entry describing the differences in settings on the two devices:
			if( bNoMatchSound == true)
			{
				// tell the user that something needs to be reset
				mismatch = true;
				this.description += String.Format(Params.resTranslate("Sound0NoExistSound1Set2Text"), fromSoundName, _bodypart, toSoundName);
				this.description += "\r\n\r\n";
			}
			return newSoundStr;
		}

		/// <summary>
		/// This command transforms actions from simbaby format to simman format
		/// </summary>
		/// <param name="_attributeString">a string containing all settings for the event in simbaby format</param>
		/// <param name="_oldID"></param>
		/// <returns>a string containing all settings for the event in simman format</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			mismatch = false;

			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			this.description = Params.resTranslate("AvailableSoundsDifferText");
			this.description += "\r\n\r\n";

			this.oldID = _oldID.Replace("§", "\r\n");
			
			SupportClass.Tokenizer stk = new SupportClass.Tokenizer (_attributeString, ";");
			StringBuilder res = new StringBuilder();

			string tmp;

			if(stk.HasMoreTokens())
			{ // Left lung sound
				tmp = stk.NextToken();
				res.Append(mapsound(ref baby_to_man_lung_mapping_invalid, tmp, "Left Lung" ));
			} 
			else 
			{
				// A missing field is filled with "0" so the output always has the first four
				// fields.
				res.Append("0");
			}
			if(stk.HasMoreTokens())
			{ // Right lung sound
				tmp = stk.NextToken();
				res.Append(";" + mapsound(ref baby_to_man_lung_mapping_invalid, tmp, "Right Lung" ));
			}
			else 
			{
				res.Append(";0");
			}

			if(stk.HasMoreTokens())
			{ // Heart sound
				tmp = stk.NextToken();
				res.Append(";" + mapsound(ref baby_to_man_heart_mapping_invalid, tmp, "Heart" ));
			}
			else 
			{
				res.Append(";0");
			}

			// The fourth output field is forced to "0", and the fourth input field is read below
			// and discarded.
			res.Append(";" + "0");// can't use tension

			if(stk.HasMoreTokens())
			{ // ignore the following settings, do not exist in SimMan:
				tmp = stk.NextToken();
			}
			// Any remaining fields are copied unchanged after the fixed four.
			while(stk.HasMoreTokens())
			{
				res.Append(";" + stk.NextToken());
			}
			if( mismatch == true )
			{
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			return res.ToString();
		}

		/// <summary>
		/// This command transforms actions from simman format to simbaby format
		/// </summary>
		/// <param name="_attributeString">a string containing all settings for the event in simman format</param>
		/// <param name="_oldID"></param>
		/// <returns>a string containing all settings for the event in simbaby format</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			mismatch = false;

			this.notification = ConverterNotificationObject.NotificationTypes.NONE;
			this.description = Params.resTranslate("AvailableSoundsDifferText");
			this.description += "\r\n\r\n";

			this.oldID = _oldID.Replace("§", "\r\n");
			
			SupportClass.Tokenizer stk = new SupportClass.Tokenizer (_attributeString, ";");
			StringBuilder res = new StringBuilder();

			string tmp;

			if(stk.HasMoreTokens())
			{ // left lung sound
				tmp = stk.NextToken();
				res.Append(mapsound(ref man_to_baby_lung_mapping_invalid, tmp, "Left Lung" ));
			} 
			else 
			{
				res.Append("0");
			}
			if(stk.HasMoreTokens())
			{ // right lung sound
				tmp = stk.NextToken();
				res.Append(";" + mapsound(ref man_to_baby_lung_mapping_invalid, tmp, "Right Lung" ));
			}
			else 
			{
				res.Append(";0");
			}
			if(stk.HasMoreTokens())
			{ // Heart sound
				tmp = stk.NextToken();
				res.Append(";" + mapsound(ref man_to_baby_heart_mapping_invalid, tmp, "Heart" ));
			}
			else
			{
				res.Append(";0");
			}

			res.Append(";" + "0");//bowel / tension

			if(stk.HasMoreTokens())
			{ // ignore the following settings, do not exist in SimBaby:
				stk.NextToken();
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
				// This message lacks the blank-line separator used by other messages, so anything
				// appended after it runs on.
				this.description += Params.resTranslate("BowelSoundNoAvailSimmanText");
				this.description += " ";
				this.description += Params.resTranslate("ItemRemovedText");
			}
			while(stk.HasMoreTokens())
			{
				res.Append(";" + stk.NextToken());
			}
			if( mismatch == true )
			{
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			return res.ToString();
		}
	}
}
