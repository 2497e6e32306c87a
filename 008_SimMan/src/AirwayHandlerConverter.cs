using System;
using System.IO;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle airway startup improvements
	/// </summary>
	public class AirwayHandlerConverter:ItemConverter
	{
		#region ItemConverter Members

		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "AirwayHandlerAction";
		}


		/// <summary>
		/// Converts a SimBaby airway handler file (.ahb) to a SimMan airway handler file (.ahn). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result in the description. Input parameter is a string that contains the name of the airway handler to convert. Return value is the
		/// unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">filename without extension to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");
			// Only the first field is used, as the handler name, and this runs outside the try
			// block.
			String airwayName		= token.NextToken();

			string inFile = Params.UserBase + Params.AIRWAY_HANDLERS_DIR + airwayName + ".ahb";
			string outFile = Params.UserBase + Params.AIRWAY_HANDLERS_DIR + airwayName + ".ahn";

			try
			{
				// The failure text and ERROR state are set first, so any exception from the
				// conversion leaves them as the reported result.
				this.description = String.Format(Params.resTranslate("AirwayHandler0NotConvertedText"), airwayName);
				notification = ConverterNotificationObject.NotificationTypes.ERROR;
				TypeConverter.read_convert_writeback(inFile, outFile, false);
				this.description = String.Format(Params.resTranslate("AirwayHandler0ConvertedText"), airwayName);
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch(FileParseException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch(IOException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch(Exception e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			// The event string is returned as is; only the handler file changes.
			return _attributeString;
		}

		/// <summary>
		/// Converts a SimMan airway handler file (.ahn) to a SimBaby airway handler file (.ahb). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result in the description. Input parameter is a string that contains the name of the airway handler to convert. Return value is the
		/// unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">filename without extension to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");
			// The same single-name rule applies, and this read also runs outside the try block.
			String airwayName		= token.NextToken();

			//AIRWAY stuff
			string inFile			= Params.UserBase + Params.AIRWAY_HANDLERS_DIR + airwayName + ".ahn";
			string outFile			= Params.UserBase + Params.AIRWAY_HANDLERS_DIR + airwayName + ".ahb";

			try
			{
				// Failure is assumed until the write succeeds; the catch blocks only log the
				// message.
				this.description = String.Format(Params.resTranslate("AirwayHandler0NotConvertedSimbabyText"), airwayName);
				notification = ConverterNotificationObject.NotificationTypes.ERROR;
				TypeConverter.read_convert_writeback(inFile, outFile, true);
				this.description = String.Format(Params.resTranslate("AirwayHandler0ConvertedSimbabyText"), airwayName);
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch(FileParseException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch(IOException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch(Exception e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) AirwayHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
	
			return _attributeString;
		}

		#endregion

	}
}
