using System;

namespace SimMan
{
	/// <summary>
	/// Converter class to handle generic handler action
	/// </summary>
	public class GenericHandlerConverter:ItemConverter
	{
		/// <summary>
		/// Ease of access for derived classes, returns the correct class name for handling conversion of the parameter
		/// </summary>
		/// <returns>The associated class name</returns>
		public override string getClassName()
		{
			return "GenericHandlerAction";
		}

		/// <summary>
		/// Converts SimBaby generic handler files (.hnb) to SimMan generic handler files (.hne). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result of each file in the description. Input parameter is a semicolon separated string that contains the handler files to convert.
		/// Return value is the unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">semicolon separated handler files to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// Fields are read in pairs: the first of each pair is checked and skipped, and the
			// second is treated as a file name.
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");

			// Any non-empty input produces at least an alert, and the description keeps whatever
			// text it already had, because it is only appended to.
			if(_attributeString != "")
			{
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}

			// The loop stops at an empty first field of a pair, or when no second field follows
			// it.
			while(token.NextToken() != "" && token.HasMoreTokens())
			{
				string file = token.NextToken();
				// The input path is built by swapping the folder name "SimMan" for "SimBaby" in
				// the user base path. The output path swaps it back and changes the extension.
				string inFile = Params.UserBase.Replace("SimMan", "SimBaby") + Params.GENERIC_HANDLERS_DIR + file;
				string outFile = inFile.Replace("SimBaby", "SimMan").Replace(".hnb", ".hne");
				try
				{
					TypeConverter.read_convert_writeback(inFile, outFile, false);
					this.description += String.Format(Params.resTranslate("GenericHandler0ConvertedText"), file) + Environment.NewLine;
				}
				catch(Exception e)
				{
					Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) GenericHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
					this.description += String.Format(Params.resTranslate("GenericHandler0NotConvertedText"), file) + Environment.NewLine;
					notification = ConverterNotificationObject.NotificationTypes.ERROR;
				}
			}
			return _attributeString;
		}

		/// <summary>
		/// Converts SimMan generic handler files (.hne) to SimBaby generic handler files (.hnb). Uses TypeConverter.read_convert_writeback(), logs any exception
		/// and reports the result of each file in the description. Input parameter is a semicolon separated string that contains the handler files to convert.
		/// Return value is the unmodified input parameter.
		/// </summary>
		/// <param name="_attributeString">semicolon separated handler files to convert</param>
		/// <param name="_oldID"></param>
		/// <returns>_attributeString</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer token = new SupportClass.Tokenizer(_attributeString, ";");

			if(_attributeString != "")
			{
				notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}

			// Same pairwise reading as the forward direction: the first field of each pair is
			// skipped and the second is the file name.
			while(token.NextToken() != "" && token.HasMoreTokens())
			{
				string file = token.NextToken();
				// Mirror of the forward path: read from the "SimMan" folder with .hne, and write
				// to the "SimBaby" folder with .hnb.
				string inFile = Params.UserBase.Replace("SimBaby", "SimMan") + Params.GENERIC_HANDLERS_DIR + file;
				string outFile = inFile.Replace("SimMan", "SimBaby").Replace(".hne", ".hnb");
				try
				{
					TypeConverter.read_convert_writeback(inFile, outFile, true);
					this.description += String.Format(Params.resTranslate("GenericHandler0ConvertedSimbabyText"), file) + Environment.NewLine;
				}
				catch(Exception e)
				{
					Params.log (System.DateTime.Now.ToString() + " (TypeConverter.cs) GenericHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
					this.description += String.Format(Params.resTranslate("GenericHandler0NotConvertedSimbabyText"), file) + Environment.NewLine;
					notification = ConverterNotificationObject.NotificationTypes.ERROR;
				}
			}
			return _attributeString;
		}
	}
}
