using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace SimMan
{
	
	/// <summary> 
	/// Converts VocalSoundsAction. Only relevant when converting from SimBaby to SimMan.
	/// Copies the desired sound from the SimBaby installation if necessary (They are not provided
	/// in the bachelor installation even if a bachelor installation might have the ability to feature
	/// sounds). We do this since the bachelor does have the capability of utilizing SimMan sounds.
	/// </summary>
	public class VocalSoundsActionConverter : ItemConverter
	{
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "VocalSoundsAction";
		}

		/// <summary> 
		/// Handles convertion for objects within one frame. Does not do anything to
		/// the attributeString in this case. Instead the .wav file is copied over to the 
		/// bachelor installation.
		/// This will generally be the case for of non consist items in the XML-description.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
			string _name = _attributes.NextToken();
			// The sound name is the first attribute token. The copy happens only when the file is
			// absent at the SOUNDS_DIR_TEMP path, so an existing file is never overwritten.
			string sourceFile = Params.SOUNDS_DIR_TEMP + _name + ".wav";
			// The copy source is the same path with the edition name swapped.
			string destFile = sourceFile.Replace("SimMan", "SimBaby");
			if (!System.IO.File.Exists(sourceFile))
                {
					try
                    {
						// A failed copy, for example when neither file exists, is only logged. The
						// description and notification then keep whatever values they held before.
						System.IO.File.Copy(destFile, sourceFile);
						description = String.Format(Params.resTranslate("VocalSoundActionConvertedText"), _name, "SimMan", "SimBaby");
						notification = ConverterNotificationObject.NotificationTypes.ALERT;
					}
					catch (Exception e)
                    {
						Params.log(DateTime.Now.ToString()+ " (TypeConverter.cs) VocalSoundsActionConverter.SimBaby_to_SimMan(): " + e.Message);
					}
			}
			return _attributeString;
		}
		/// <summary> 
		/// Handles convertion for objects within one frame. Does not do anything to
		/// the attributeString in this case. Instead the .wav file is copied over to the 
		/// simbaby installation.
		/// This will generally be the case for of non consist items in the XML-description.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
			string _name = _attributes.NextToken();

			string sourceFile = Params.SOUNDS_DIR_TEMP + _name + ".wav";
			// This is the same scheme as SimBaby_to_SimMan with the edition names reversed.
			string destFile = sourceFile.Replace("SimBaby", "SimMan");
			if (!System.IO.File.Exists(sourceFile))
			{
					try
					{
						System.IO.File.Copy(destFile, sourceFile);
						description = String.Format(Params.resTranslate("VocalSoundActionConvertedText"), _name, "SimBaby", "SimMan");
						
						notification = ConverterNotificationObject.NotificationTypes.ALERT;
					}
					catch (Exception e)
					{
						Params.log(DateTime.Now.ToString()+ " (TypeConverter.cs) VocalSoundsActionConverter.SimMan_to_SimBaby(): " + e.Message);
					}
			}
			return _attributeString;
		}
	}

	/// <summary>
	/// Converts VocalSoundsHandlerAction. An important feature and areas of attention introduced
	/// in the simbaby system is the use of handlers. This is described both in the sapsmenuitems 
	/// xml structure and the comparer controlling the convertion of auto saved .vhn-files. In order
	/// to basicly utilize handlers within a bachelor installation a .vhb version of the vochal handler
	/// is needed. This converter enables copy/read/convert/write back functionality.
	/// </summary>
	public class VocalSoundHandlerConverter : ItemConverter
	{
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "VocalSoundHandlerAction";
		}
		/// <summary> 
		/// Handles convertion for serveral conventions. In the this case the Compare()
		/// (which also copies the .hvn-file (the .txt part of Handler is removed)) method is invoked for both
		/// the .vhn and .vhb version of the vocal sounds handler.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes = new SupportClass.Tokenizer(_attributeString, ";");
			string _name = _attributes.NextToken();

			string compopenstr = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + _name + ".vhb";
			string destopenstr = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + _name + ".vhn";
			try 
			{
				// The failure text and the ERROR type are set before the conversion runs. If
				// read_convert_writeback throws, the user still sees an error notification, and
				// only the log receives the exception message.
				this.description = String.Format(Params.resTranslate("VocSoundHandler0NotConvertedText"), _name);
				this.notification = ConverterNotificationObject.NotificationTypes.ERROR;
				// Reads the .vhb handler and writes the converted .vhn beside it in the same user
				// handler directory. The false flag selects this direction, and SimMan_to_SimBaby
				// passes true.
				TypeConverter.read_convert_writeback(compopenstr, destopenstr, false);
				// This line is reached only when the writeback did not throw, so success replaces
				// the error set above.
				this.description = String.Format(Params.resTranslate("VocSoundHandler0ConvertedText"), _name);
				this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch (FileParseException e) 
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch (IOException e)
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimBaby_to_SimMan(): " + e.Message);
			}
			return _attributeString;
		}
		
		/// <summary> 
		/// Handles convertion for several conventions. In this case the  Compare()
		/// (which also copies the .hvn-file (the .txt part of Handler is removed)) method is invoked for both 
		/// the .vhn and .vhb version of the vocal sounds handler.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes = new SupportClass.Tokenizer(_attributeString, ";");
			string _name = _attributes.NextToken();

			// This is the reverse of SimBaby_to_SimMan, reading the .vhn and writing the .vhb.
			string compopenstr = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + _name + ".vhn";
			string destopenstr = Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR + _name + ".vhb";
			try 
			{
				this.description = String.Format(Params.resTranslate("VocSoundHandler0NotConvertedSimbabyText"), _name);
				this.notification = ConverterNotificationObject.NotificationTypes.ERROR;
				TypeConverter.read_convert_writeback(compopenstr, destopenstr, true);
				this.description = String.Format(Params.resTranslate("VocSoundHandler0ConvertedSimbabyText"), _name);
				this.notification = ConverterNotificationObject.NotificationTypes.ALERT;
			}
			catch (FileParseException e) 
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch (IOException e)
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) VocalSoundHandlerConverter.SimMan_to_SimBaby(): " + e.Message);
			}
			return _attributeString;
		}
	}

	/// <summary> 
	/// Converts TrendAction.  The converter copies the desired trend file from 
	/// one installation path to another. This means that there will be maintained
	/// a complete set of the equal trendcurves in both installations. There will then be
	/// one central tool to maintain trendcurves (The SimBaby Trend Configurer). 
	/// </summary>
	public class TrendConverter : ItemConverter
	{
		/// <summary>
		/// This list is static, so refusals are shared by every TrendConverter instance and last
		/// for the whole process. It holds destination paths.
		/// </summary>
		public static ArrayList trendsNotToCopy = new System.Collections.ArrayList();
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "TrendAction";
		}

		/// <summary> 
		/// Handles convertion for objects within one frame. Does not do anything to
		/// the attributeString in this case. Instead the .tnd-file is copied and (if necessary)
		/// overwritten.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
			if(_attributes.HasMoreTokens())
			{
				// The trend file name is the first attribute token. The same file is looked up
				// under the other edition's user base by swapping the edition name in the path, so
				// both installations end up holding the same curve.
				string fileName = Params.TRENDS_DIR + _attributes.NextToken() + ".tnd";
				string sourceFile = Params.UserBase.Replace("SimMan", "SimBaby") + fileName;
				string destFile = Params.UserBase + fileName;
				try 
				{
					// copyTrend takes the destination first and the source second. Any failure,
					// including a source that does not exist, is only logged, and the attribute
					// string is returned unchanged either way.
					copyTrend(destFile, sourceFile);
				}
				catch (Exception e)
				{
					Params.log(DateTime.Now.ToString()+ " (TypeConverter.cs) TrendConverter.SimBaby_to_SimMan(): " + e.Message);
				}
			}
			return _attributeString;
		}
		/// <summary> 
		/// Handles convertion for objects within one frame. Does not do anything to
		/// the attributeString in this case. Instead the .tnd-file is copied and (if necessary)
		/// overwritten.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted.</param>
		/// <returns>Returns the new scenario code attributes.</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
			if(_attributes.HasMoreTokens())
			{
				// This mirrors SimBaby_to_SimMan with the edition names swapped. The destination
				// is always under the current UserBase.
				string fileName = Params.TRENDS_DIR + _attributes.NextToken() + ".tnd";
				string sourceFile = Params.UserBase.Replace("SimBaby", "SimMan") + fileName;
				string destFile = Params.UserBase + fileName;
				try 
				{
					copyTrend(destFile, sourceFile);
				}
				catch (Exception e) 
				{
					Params.log(DateTime.Now.ToString()+ " (TypeConverter.cs) TrendConverter.SimMan_to_SimBaby(): " + e.Message);
				}
			}
			return _attributeString;
		}

		/// <summary>
		/// Copies a trend file from the other installation. It never prompts when the destination
		/// is missing, and it never copies when both files have the same last write time. When the
		/// times differ it asks the user, and a "No" answer is remembered in trendsNotToCopy so the
		/// same destination is not asked about again.
		/// </summary>
		private void copyTrend(string to, string from)
		{
			// The directory is created first because File.Copy does not create missing folders.
			string directory = Path.GetDirectoryName(to);
			if (! Directory.Exists(directory)) 
			{
				Directory.CreateDirectory(directory);			
			}
		
			bool overrideIt = true;

			if (File.Exists(to)) 
			{
				overrideIt = false;
				// Any difference in time counts as a difference, newer or older. File sizes are
				// shown to the user but are not compared.
				if (File.GetLastWriteTime(from) != File.GetLastWriteTime(to)) 
				{
					if(!trendsNotToCopy.Contains(to))
					{
						string title = Params.resTranslate("CopyTrendHeaderText");
						string message = Params.resTranslate("CopyTrendQuestionText");
						FileInfo fromFile = new FileInfo(from);
						FileInfo toFile = new FileInfo(to);
						message = String.Format(message,
							new Object[] {to, toFile.Length, File.GetLastWriteTime(to).ToString(), from, fromFile.Length, File.GetLastWriteTime(from).ToString()});
						
						DialogResult res = 
							MessageBox.Show(null, message, title, 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					
						if (res == DialogResult.Yes) 
						{
							overrideIt = true;
						} 
						else 
						{
							trendsNotToCopy.Add(to);
						}
					}
				}
			}
			if (overrideIt) 
			{
				// Passing true for overwrite is needed because this line is also reached after the
				// user agrees to replace an existing file.
				File.Copy(from, to, true);
			}
		}

	}
	
	/// <summary>
	/// Converts TrendMaxMinAction. Sets a QString that won't change in the next time the theScenarioParameters are recalculated
	/// </summary>
	public class TrendMaxMinConverter : ItemConverter 
	{
		private TrendParamReader myTrendReader;

		public TrendMaxMinConverter()
		{
			myTrendReader = new TrendParamReader(Params.TrendParamXmlPath);
		}


		public override string getClassName() 
		{
			return "TrendMaxMinAction";
		}
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
		   
			// The attributes come in pairs, a max token followed by a min token, one pair for each
			// trend curve. The pair index _counter starts at 1 and is used as the curve number in
			// the trend parameter file.
			SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
		    DataRow dr;
			string _returnString="";
		    string _r="";
			int _counter=1;
			int _factor=1;
			description="";
			notification = ConverterNotificationObject.NotificationTypes.NONE;
			
			while(_attributes.HasMoreTokens())
			{
				
				_r=_attributes.NextToken();
				// A missing row for this curve number ends the scan, and the untouched input
				// string is returned at once.
				dr=myTrendReader.ReadUniqueCurveDataRow(Convert.ToString(_counter));
				
				// If trend file with this number does not exist, stop checking.
				if(dr==null)
					return _attributeString;
					
				// A "-" token means no limit is set. It is copied through unchanged and is not
				// clamped.
				if(!_r.Equals("-"))
				{
					decimal _val=decimal.Parse(_r);
					decimal _maxVal=Convert.ToDecimal(dr["absmax"]);
					
					
					// SpO2, RespirationEfficiency, Sensitivity and TidalVolume
					if(_counter==2 || _counter==3 || _counter==8 || _counter==9)
					{
						_factor=100;
						_maxVal=decimal.Multiply(_maxVal, 100);
						_maxVal=decimal.Round(_maxVal, 0);
					}
					// Only values above the absolute maximum are changed. Values inside the range
					// keep their original text.
					if(_val>_maxVal)
					{
						_r=_maxVal.ToString();
						description=description+String.Format(Params.resTranslate("TrendValueChanged"),Params.resTranslate("maxText"),dr["name"], _val/_factor, _maxVal/_factor)+Environment.NewLine;
					}

				}			
			
				// Every token in the output, including "-", is followed by ";".
				_returnString=_returnString+_r+ ";";
				// The min token is read without checking HasMoreTokens, so the input is expected
				// to hold complete max/min pairs.
				_r=_attributes.NextToken();
				
				if(!_r.Equals("-"))
				{
					decimal _val=decimal.Parse(_r);
					decimal _minVal=Convert.ToDecimal(dr["absmin"]);

					// SpO2, RespirationEfficiency, Sensitivity and TidalVolume
					if(_counter==2 || _counter==3 || _counter==8 || _counter==9)
					{
						_factor=100;
						_minVal=decimal.Multiply(_minVal, 100);
						_minVal=decimal.Round(_minVal, 0);
					}
						
					if(_val<_minVal)
					{
						_r=_minVal.ToString();
						description=description+String.Format(Params.resTranslate("TrendValueChanged"),Params.resTranslate("minText"), dr["name"], _val/_factor, _minVal/_factor)+Environment.NewLine;
					}					
				}
				
				_returnString=_returnString+_r+ ";";
				_counter++;
				// The factor is reset so the scaling of one curve does not carry over to the next
				// curve's message.
				_factor=1;
							
			}

			// An alert is raised only when the rebuilt string differs from the input text.
			if(_attributeString!=_returnString)
				notification = ConverterNotificationObject.NotificationTypes.ALERT;

			return _returnString;
		}
		
		/// <summary>
		/// It is not neccessary to implement the "to SimMan" method, but it is possible to do so.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// Trend limits are clamped the same way in both directions.
			return SimBaby_to_SimMan(_attributeString, _oldID);
		}
	}

	/// <summary> 
	/// Converts VitalSignsActionn.  It is not necessary to implement the
	/// Q-string reader part, since the VitalSignsReader takes care of 
	/// compatablity themselves when loading a scenario file for the first time.
	/// For more information see "readAndRemoveQString" methods.
	/// </summary>
	public class VitalSignsActionConverter : ItemConverter
	{
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "VitalSignsAction";
		}
		/// <summary>
		/// It is not neccessary to implement the "to SimMan" method, but it is possible to do so.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// Attributes pass through unchanged in both directions.
			return _attributeString;
		}
		/// <summary>
		/// It is not neccessary to implement the "to SimMan" method, but it is possible to do so.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			return _attributeString;
		}
	}

	/// <summary> Holds the information about one converted or removed item of a frame,
	/// to be shown to the user after a conversion.
	/// </summary>
	public class ConverterNotificationObject
	{
		public enum NotificationTypes {ERROR, ALERT, NONE};
		private string _objectType = String.Empty;
		private string _oldIdentification = String.Empty;
		private string _frameLocalName;
		private string _itemDescription;
		private string _description;
		private NotificationTypes _type;
		private string _frameNativeID;

		public string ObjectType
		{
			get
			{
				return this._objectType;
			}
			set 
			{
				this._objectType = value;
			}
		}

		public string IDBeforeConversion
		{
			get
			{
				return _oldIdentification;
			}
		}
		public string Description
		{
			get
			{
				return _description;
			}
		}
		public NotificationTypes Type
		{
			get
			{
				return _type;
			}
		}

		public string FrameNativeID
		{
			get
			{
				return _frameNativeID;
			}
		}


		/// <summary> Constructs a ConverterNotificationObject.
		/// </summary>
		public ConverterNotificationObject(string _frameNatID, string _frameLocName, string _itemDesc, string _desc, string _oldID, NotificationTypes _type)
		{
			_frameNativeID=_frameNatID;
			_frameLocalName=_frameLocName;
			_itemDescription=_itemDesc;
			_description = _desc;
			this._type = _type;
			_oldIdentification=_oldID;
		}
		/// <summary>Default.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The display text is the frame's local name followed by the item description. The
			// native ID and the old identification are not shown.
			return _frameLocalName+": "+_itemDescription;
		}
		/// <summary> Perhaps using in the future where the frame local name are desired to be accessed.
		/// Frame local names could e.g be the name of a new output when using standard user conventions.
		/// </summary>
		/// <param name="showFrameName"></param>
		/// <returns></returns>
		public string ToString(bool showFrameName)
		{
			if(showFrameName)
                    return _frameLocalName+": "+_itemDescription;
			return _itemDescription;
		}
	}
	
	/// <summary> A spawn object of the ConverterNotificationObject object containing additonal attributes that are 
	/// specific for output objects (events).
	/// </summary>
	public class OutputConverterNotificationObject : ConverterNotificationObject
	{
		private int _outputField;
		public int OutputField
		{
			get 
			{
				return _outputField;
			}
		}

		public OutputConverterNotificationObject(string _frameNatID, string _frameLocName, string _itemDesc, string _desc, string _oldID, NotificationTypes _type, int _output) :
			base(_frameNatID, _frameLocName, _itemDesc, _desc, _oldID, _type)
		{
			// The output index is stored so the notification can point to a specific output of the
			// frame.
			_outputField = _output;
		}
	}

	/// <summary>
	/// A spawn object of the ConverterNotification object containing an additional string 
	/// representing the class name of the Action the object is to represent.
	/// </summary>
	public class ActionConverterNotificationObject : ConverterNotificationObject
	{
		
		private string _className;
		public string ClassName
		{
			get
			{
				return _className;
			}
		}

		public ActionConverterNotificationObject(string _frameNatID, string _frameLocName, string _itemDesc, string _desc, string _oldID, NotificationTypes _type, string _class) :
			base (_frameNatID, _frameLocName, _itemDesc, _desc, _oldID, _type)
		{
			_className = _class;
		}
	}
	

	/// <summary>
	/// Exception interface used when users tries to merge a file that has wrong syntax
	/// </summary>
	public class FileParseException : Exception
	{
		
		public FileParseException(string Message) : base(Message)
		{
		}
	}
	
	/// <summary> 
	/// A OldToNewUserConventionConverter is invoked when a old user convention file (or the vital signs file) 
	/// is read. The converter will if an conversion is needed handle adding of two extra outputs, 
	/// updating of the 2 remaining outputs, and (if exists) procced to call a converter that converts 
	/// the action in the first input lable of the frame.
	/// </summary>
	public class OldToNewUserConventionConverter : TypeConverter
	{
		public bool someThingHasBeenConverted;

		public OldToNewUserConventionConverter(ScenEdit _se) : base(_se) 
		{
		}
		/// <summary>
		/// This method conducts apart from the convertion the .ssg/.ssm/.ssf-file itself if 
		/// there exists and outdated user convention.
		/// </summary>
		/// <param name="fic">The FrameIconComponent (frame) containing old user conventions.</param>
		public override void convert(FrameIconComponent fic)
		{
			// Is Action converted, then modify lableText in displayed icon..
			foreach (ActionListObject theAction in fic.actionList)
			{
				string aActionID = theAction.Name, 
					aAttributes = theAction.Attributes, 
					aCommentID = theAction.Identification;

				// Types in table are converted and kept. Types in removeTable are reported and
				// left for removal. A type found in both tables is handled as a conversion.
				if (table.ContainsKey(aActionID))
				{
					ItemConverter ic = (ItemConverter)table[aActionID];

					SetProgressText(Params.resTranslate("ConvertingText")+
						aActionID + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle()+"\"...");		

					// Here are the simBaby <=> SimMan methods
					aAttributes = ic.SimMan_to_SimBaby(aAttributes, aCommentID);

					// When no there are no comparer for this type aAttributes initially contains the correct value, and thus needs
					// no manipulation as convertion.
					if (ic.Notification != ConverterNotificationObject.NotificationTypes.NONE)
					{
						ActionConverterNotificationObject ocno = new ActionConverterNotificationObject(
						                                             fic.nativeID, 
						                                             fic.GetDisplayTitle(), 
						                                             MainApp.getActionToolTip(aActionID), 
						                                             ic.ConversionDescription,
						                                             ic.IDBeforeConversion,
						                                             ic.Notification,
						                                             aActionID);

						logWindow.addNotificationItem(ocno);
					}
					// Running the converted attributes through a fresh scenario element rebuilds
					// the attributes, the associated code and the identification, so all three
					// stay consistent with each other. The element is disposed once its values
					// have been copied.
					ScenarioElement theElement = ScenEdit.getScenarioElement(aActionID);
					theElement.UnPackAttributes(aAttributes);
					theAction.Attributes = theElement.getAttributes();
					theAction.AssociatedCode=theElement.getAssociatedCode();
					theAction.Identification=theElement.getIdentification();

					theElement.Dispose();
				}
				else if (removeTable.ContainsKey(aActionID))
				{
					SetProgressText(Params.resTranslate("RemovingText")+
						aActionID + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle()+"\"...");		
					
					
					
					ItemConverter ic = (ItemConverter)removeTable[aActionID];
					// An empty attribute string is passed because only the converter's description
					// and notification are needed. The return value is ignored.
					ic.SimMan_to_SimBaby("", aCommentID);

					// A removed action is always logged to the user, whatever its notification
					// type.
					ActionConverterNotificationObject ocno = new ActionConverterNotificationObject(
					                                             fic.nativeID, 
					                                             fic.GetDisplayTitle(), 
					                                             MainApp.getActionToolTip(aActionID), 
					                                             ic.ConversionDescription,
					                                             ic.IDBeforeConversion,
					                                             ic.Notification,
					                                             aActionID);
					logWindow.addNotificationItem(ocno);

				}
				
			}
				
			ArrayList connectedEvents = new ArrayList();
			// In scenario mode every output event of the frame is checked. Otherwise only the
			// single frame-0 output that is connected to this frame is checked.
			if (RuntimeModeController.IsScenarioMode())
			{
				connectedEvents=fic.outputEvents;			
			}
			else
			{
				connectedEvents.Add(fic.getFrame0OutputConnectedToMe());
			}
			
			foreach (MyCanvas k in connectedEvents)
			{
				
				
				// Outputs without a type are skipped, including the call to resize the frame.
				if (k.OutputType != null) 
				{
					string aActionID = k.OutputType.ToString();
					// Output types that are listed in table are not changed here. Only types that
					// appear just in removeTable are cleared.
					if (!table.ContainsKey(aActionID))
					{
						if (removeTable.ContainsKey(aActionID))
						{
							someThingHasBeenConverted=true;
							SetProgressText(Params.resTranslate("RemovingText")+
								aActionID + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle()+"\"...");		

							ItemConverter ic = (ItemConverter)removeTable[aActionID];
							ic.SimMan_to_SimBaby("", k.OutputText);
							ActionConverterNotificationObject ocno = new ActionConverterNotificationObject(
							                                             fic.nativeID, 
							                                             fic.GetDisplayTitle(), 
							                                             MainApp.getActionToolTip(aActionID), 
							                                             ic.ConversionDescription,
							                                             ic.IDBeforeConversion,
							                                             ic.Notification,
							                                             aActionID);
							logWindow.addNotificationItem(ocno);


							// Clearing all four fields empties the output, so it no longer carries
							// the removed event.
							k.OutputType=null;
							k.OutputCode=null;
							k.OutputAttr=null;
							k.OutputText=null;
							if (!RuntimeModeController.IsScenarioMode())
							{
								// Outside scenario mode the label of the connected component is
								// cleared as well, so it does not keep showing the removed event.
								Connection conn = MainApp.getFrame0().getConnectionFromOutput(k);
								if ( conn != null && conn.destComponent != null )
								{
									conn.destComponent.SetEmptyEventLabelText();
								}
							}
						}
					}
					// The frame is resized and redrawn once for every typed output, whether or not
					// that output was changed.
					fic.CallCalculateBoxSizeAndRedrawActions();
				}
			}
		}
	}


	/// <summary> Converts  
	/// ABCEventItem.
	/// As the name implies, this converter is invoked when an ABCEventItem is 
	/// being read when loading a outdated scenario file.
	/// </summary>
	public class ABCEventItemConverter : ItemConverter
	{
		/// <summary>
		/// Instantiate an ABCEventItemConverter.
		/// </summary>
		public ABCEventItemConverter()
		{
		}
		
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "ABCActionEvent";
		}
		
		/// <summary>
		/// The conversion could just as well be handled in the ItemConverter as a common function
		/// since the logic can just as well be handled automatically without the implementing
		/// class producing any code, but this way the different event converters are kept
		/// with the same "interface" as all previous version.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// Both directions behave the same for this type.
			return this.SimMan_to_SimBaby(_attributeString, _oldID);
		}

		/// <summary>
		/// When converting from new user conventions in SimBaby to old conventions in 
		/// SimMan remove the portion of the scenario code and alert.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// Items of this type are always reported as removed. The attribute string is returned
			// unchanged, and the removal itself is carried out by the caller through removeTable.
			notification = ConverterNotificationObject.NotificationTypes.ALERT;
			
			description = Params.resTranslate("ThisEventTypeIsNoLongerUsed");
			description += "\r\n\r\n";
			description += Params.resTranslate("ItemRemovedText");
			// The "§" character separates lines in the stored identification and is turned into
			// CRLF for display.
			oldID = _oldID.Replace("§", "\r\n");
			
			return _attributeString;
		}
	}

	/// <summary> Converts  
	/// MedicEventItem.
	/// As the name implies, this converter is invoked when an MedicEventItem is 
	/// being read when loading a outdated scenario file.
	/// </summary>
	public class MedicEventItemConverter : ItemConverter
	{
		/// <summary>
		/// Instantiate an MedicEventItemConverter.
		/// </summary>
		public MedicEventItemConverter()
		{
		}
		
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "MedicationEvent";
		}
		
		/// <summary>
		/// The conversion could just as well be handled in the ItemConverter as a common function
		/// since the logic can just as well be handled automatically without the implementing
		/// class producing any code, but this way the different event converters are kept
		/// with the same "interface" as all previous version.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			return this.SimMan_to_SimBaby(_attributeString, _oldID);
		}

		/// <summary>
		/// When converting from new user conventions in SimBaby to old conventions in 
		/// SimMan remove the portion of the scenario code and alert.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// This converter always reports the item as no longer used and returns the attributes
			// unchanged.
			notification = ConverterNotificationObject.NotificationTypes.ALERT;
			description = Params.resTranslate("ThisEventTypeIsNoLongerUsed");
			description += "\r\n\r\n";
			description += Params.resTranslate("ItemRemovedText");
			oldID = _oldID.Replace("§", "\r\n");
			
			return _attributeString;
		}

	}

	/// <summary>
	/// Converts  
	/// MiscEventItem.
	/// As the name implies, this converter is invoked when an MiscEventItem is 
	/// being read when loading a outdated scenario file.
	/// </summary>
	public class MiscEventItemConverter : ItemConverter
	{
		/// <summary>
		/// Instantiate an MiscEventItemConverter.
		/// </summary>
		public MiscEventItemConverter()
		{
		}
		
		/// <summary>
		/// Returns the name class of this item.
		/// </summary>
		/// <returns>The name of this event class.</returns>
		public override string getClassName()
		{
			return "MiscActionEvent";
		}
		
		/// <summary>
		/// The conversion could just as well be handled in the ItemConverter as a common function
		/// since the logic can just as well be handled automatically without the implementing
		/// class producing any code, but this way the different event converters are kept
		/// with the same "interface" as all previous version.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			return this.SimMan_to_SimBaby(_attributeString, _oldID);
		}

		/// <summary>
		/// When converting from new user conventions in SimBaby to old conventions in 
		/// SimMan remove the portion of the scenario code and alert.
		/// </summary>
		/// <param name="_attributeString"></param>
		/// <param name="_oldID"></param>
		/// <returns></returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			// This converter always reports the item as no longer used and returns the attributes
			// unchanged.
			notification = ConverterNotificationObject.NotificationTypes.ALERT;
			description = Params.resTranslate("ThisEventTypeIsNoLongerUsed");
			description += "\r\n\r\n";
			description += Params.resTranslate("ItemRemovedText");
			oldID = _oldID.Replace("§", "\r\n");
			
			return _attributeString;
		}
	}

	/// <summary> Converts the universal Handler action format
	/// "GenericHandlerAction". As the name suggests this is a 
	/// container (hook) for all different type of handlers. 
	/// Instead of using numerous decleration of new conventions
	/// this generic action can be used where name or/and type is 
	/// unkown at compile time. The attribute string are a serie
	/// of <code> <i>token</i><i><b>;</b></i></code> like. The place of 
	/// and identity of the token indicate what file/object to 
	/// check for it's existance on the computer.
	/// </summary>
	public class HandlerConverter : ItemConverter
	{
		/// <summary>
		/// Default.
		/// </summary>
		/// <returns>"GenericHandlerAction"</returns>
		public override string getClassName()
		{
			return "GenericHandlerAction";
		}

		/// <summary>
		/// Performs the same check as SimMan_to_SimBaby.
		/// </summary>
		/// <param name="_attributeString">The scenario code attributes of the item.</param>
		/// <param name="_oldID">The old scenario code identification of the item.</param>
		/// <returns>The scenario code attributes.</returns>
		public override string SimBaby_to_SimMan(string _attributeString, string _oldID)
		{
			// Handler conventions are checked the same way in both directions.
			return this.SimMan_to_SimBaby(_attributeString, _oldID);
		}

		/// <summary>
		/// In this case this action handler is to check all its handlers in the 
		/// local user handler directory. If just one handler does not follow the new
		/// user conventions the item will be notified of.
		/// </summary>
		/// <param name="_attributeString">The variable defining the scenario code attributes
		/// for the item/event that should be converted.</param>
		/// <param name="_oldID">The variable defining the old scenario code identification for 
		/// the item/event that should be converted. (not used in this converter).</param>
		/// <returns>The new scenario code attributes (not used in this case).</returns>
		public override string SimMan_to_SimBaby(string _attributeString, string _oldID)
		{
			ArrayList wrongHandlers = new System.Collections.ArrayList();
			try
			{
				SupportClass.Tokenizer _attributes=new SupportClass.Tokenizer(_attributeString, ";");
				
				if(_attributes.HasMoreTokens())
				{
					// The first token is not a handler file and is skipped.
					_attributes.NextToken();
				}
				else
				{
					return _attributeString;
				}

				// Designed to be more than just one. Each handler file name is
				// followed by its mouth token.
				while(_attributes.HasMoreTokens())
				{
					string fileName = _attributes.NextToken();
					string handlerDirectory = FolderManager.get().getLocalUserHandlerDirectory();
					FileInfo file = new FileInfo(handlerDirectory + Path.DirectorySeparatorChar.ToString() + fileName);
					TCLCodeLoader codeLoader = TCLCodeLoader.Get(null);
					// The handler is read through the code loader from the local user handler
					// directory, and only the file name and the directory are passed in.
					string fileString = codeLoader.loadFileFromZip(file.Name, file.DirectoryName);
					
					if(!codeLoader.getScenarioIsNewUserConvention(fileString))
					{
						wrongHandlers.Add(file.Name);
					}
					// skip the mouth thing.
					_attributes.NextToken();
				}
				if(wrongHandlers.Count > 0)
				{
					notification = ConverterNotificationObject.NotificationTypes.ALERT;
					// This text is appended with +=, so it is added to any description that this
					// instance already holds.
					description+=Params.resTranslate("UserCheckHandler");
					description+=Environment.NewLine;
					description+=Environment.NewLine;

					foreach(string wrongHandler in wrongHandlers)
					{
						description+=wrongHandler;
						description+=Environment.NewLine;
					}
				}
				else
				{
					notification = ConverterNotificationObject.NotificationTypes.NONE;
					description = Params.resTranslate("HandlerNoAction");
				}
			}
			catch(Exception ex)
			{
				Params.log(ex.Message);
				notification = ConverterNotificationObject.NotificationTypes.ERROR;
				description = Params.resTranslate("HandlerConvertingError");
				return _attributeString;
			}
			// The "§" character separates lines in the stored identification and is turned into
			// CRLF for display.
			oldID = _oldID.Replace("§", "\r\n");
			return _attributeString;
		}
	}
}
