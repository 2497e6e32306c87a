using System;
using System.IO;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle drug startup improvements
	/// </summary>
	public class DrugHandlerConverter:ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "DrugHandlerAction";
		}

		/// <summary>
		/// Converts a SimBaby drug handler file (.dhb) to a SimMan drug handler file (.dhn). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result in the description. Input parameter is a string that contains the name of the drug handler to convert. Return value is the
		/// unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">filename without extension to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");
			// Only the first field is used, as the handler name. Throws if the string is empty,
			// because NextToken runs before the try block.
			String drugName			= token.NextToken();

			string inFile			= Params.UserBase + Params.DRUG_HANDLERS_DIR + drugName + ".dhb";
			string outFile			= Params.UserBase + Params.DRUG_HANDLERS_DIR + drugName + ".dhn";

			try
			{
				// The error text and error state are set before the conversion, so any exception
				// leaves them in place. They are replaced only after the write succeeds.
				this.description = String.Format(Params.resTranslate("DrugHandler0NotConvertedText"), drugName);
				notification = ConverterNotificationObject.NotificationTypes.ERROR;
				TypeConverter.read_convert_writeback(inFile, outFile, false);
				this.description = String.Format(Params.resTranslate("DrugHandler0ConvertedText"), drugName);
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch(FileParseException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch(IOException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch(Exception e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			// The event string is returned unchanged, because only the handler file is converted.
			return _attributeString;
		}

		/// <summary>
		/// Converts a SimMan drug handler file (.dhn) to a SimBaby drug handler file (.dhb). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result in the description. Input parameter is a string that contains the name of the drug handler to convert. Return value is the
		/// unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">filename without extension to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");
			// The same first-field rule and pre-try NextToken apply as in the other direction.
			String drugName			= token.NextToken();

			string inFile			= Params.UserBase + Params.DRUG_HANDLERS_DIR + drugName+ ".dhn";
			string outFile			= Params.UserBase + Params.DRUG_HANDLERS_DIR + drugName + ".dhb";

			try
			{
				// Failure is assumed until the write succeeds, so every catch block only needs to
				// log.
				this.description = String.Format(Params.resTranslate("DrugHandler0NotConvertedSimbabyText"), drugName);
				notification = ConverterNotificationObject.NotificationTypes.ERROR;
				TypeConverter.read_convert_writeback(inFile, outFile, true);
				this.description = String.Format(Params.resTranslate("DrugHandler0ConvertedSimbabyText"), drugName);
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch(FileParseException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch(IOException e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch(Exception e)
			{
				Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) DrugHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}

			return _attributeString;
		}
	}
}
