/*
 * Upgrades SimMan scenario text to the current code generator version and reads value ranges from
 * trend files. convert walks the newline-separated lines, and the "# Code generator:" header does
 * most of the work. It stores the loaded version and can end the call early with null when only
 * the version is wanted. It also marks RASim files, refuses other files older than 2.0, warns
 * about newer files, and asks through versionConverterDialog before replacing the header of older
 * ones. Files that need no upgrade are returned unchanged; otherwise old sound actions and
 * version-1 trend actions are rewritten along the way. readMaxMinValsFromTrend fills a
 * TrendMaxMinValues from a separate keyword-based trend file.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms; 
using Zalrevel.ScenarioFileLib;


namespace SimMan
{
	public class SimManVersionConverter : VersionConverter
	{
		/// <summary>
		/// convert sets this true in the upgrade branch only when the loaded major is below 2,
		/// which non-RASim files never reach; otherwise it keeps its earlier value on this
		/// instance, and #TrendAction handling reads it.
		/// </summary>
		private bool loadedScenarioIsPreVer2;

		public SimManVersionConverter(ScenEdit _mainApp)
			: base(_mainApp)
		{
		}

		public override string convert(string scenario, bool onlySetVersion = false)
		{
			StringBuilder versionConvertedScenario = new StringBuilder();
			SupportClass.Tokenizer str = new SupportClass.Tokenizer(scenario, "\n");
			while (str.HasMoreTokens())
			{
				string smallString = str.NextToken();
				if (smallString.StartsWith("# Code generator:"))
				{
					string loadedVer = smallString.Substring(18);
					mainApp.setLoadedScenarioCodeGenVersionString(loadedVer);
					if (onlySetVersion)
					{
						// Only the version string has been recorded at this point; nothing is
						// compared or converted, and null is returned instead of text.
						return null;
					}
					string loadedMajor = loadedVer.Substring(0, 1);
					string loadedMinor = loadedVer.Substring(2, 1);

					string currentMajor = TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(0, 1);
					string currentMinor = TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(2, 1);

					int numMajor1 = Convert.ToInt32(loadedMajor);
					int numMinor1 = Convert.ToInt32(loadedMinor);
					int numMajor2 = Convert.ToInt32(currentMajor);
					int numMinor2 = Convert.ToInt32(currentMinor);

					// Is this a RASim scenario?
					if (loadedVer.EndsWith("RASim"))
					{
						// A version ending in "RASim" switches the unified layer to RASim mode and
						// is exempt from the 2.0 minimum; its major and minor are still read from
						// the first and third characters.
						Unified.vitalSimMode = Unified.VitalSimMode.RASIM;
					}
					else 
					{
						// Scenarios older than version 2 cannot be loaded.
						if (numMajor1 < 2)
						{
							throw new ScenarioConversionException("Scenario was created by a Scenario Editor version 1.x or lower. This scenario is too old to be loaded by this Scenario Editor (version " + numMajor2.ToString() + "." + numMinor2.ToString() + ".");
						}
					}

					RuntimeModeController.SetScenarioVersion(numMajor1, numMinor1);

					string szVersionText = "versionTextScenario";
					if (!RuntimeModeController.IsScenarioMode())
					{
						szVersionText = "versionTextHandler";
					}

					if ((numMajor1 > numMajor2) || ((numMajor1 >= numMajor2) && (numMinor1 > numMinor2)))
					{
						string titleString	= Params.resTranslate("VersionConflictText");
						string textString	= String.Format(Params.resTranslate("versionTextNewer"), Params.resTranslate(szVersionText), "SimMan");
						if (mainApp.OnlyDoConversion == false)
						{
							MessageBox.Show(mainApp, textString, titleString);
						}
					}

					// Worked example against a current 3.1: loaded 2.3 fails the middle test (3 <
					// 1 is false) but passes 2 < 3; loaded 3.0 passes the middle test; loaded 3.1
					// goes to the else branch and is returned unchanged.
					if (mainApp.getLoadedScenarioCodeGenVersionString().Equals("NoVersion")
						|| (numMajor1 <= numMajor2 && numMinor1 < numMinor2)
						|| (numMajor1 < numMajor2))
					{
						if (mainApp.OnlyDoConversion == false)
						{
							// Show upgrade scenario dialog
							versionConverterDialog versDlg = new versionConverterDialog();
							DialogResult result = versDlg.ShowDialog();
							if (result == DialogResult.OK)
							{
								// Use new user convention
								Params.GO_DIRECT_TO_NEW_USER_CONVENTION = versDlg.useNewUserConvetion;
							}
							else if (result == DialogResult.Cancel)
							{
								// Cancel stops conversion and returns this fixed marker string in
								// place of scenario text; any result other than OK or Cancel goes
								// on converting and leaves the setting untouched.
								return "dummyUniqueString_ghfdhkj";
							}
						}
						if (numMajor1 < 2)
						{
							loadedScenarioIsPreVer2 = true;
						}
					}
					else
					{
						loadedScenarioIsPreVer2 = false;
						return scenario;
					}

					// Substitute version number
					versionConvertedScenario.Append("# Code generator:\t" + currentMajor + "." + currentMinor + "\n");
					versionConvertedScenario.Append("# Encoding: utf-8\n");
					continue;
				}
				if (!ScenEdit.CurrentInstance.ConvertToUnifiedFormat  && (smallString.StartsWith("#SoundAction")))
				{
					//convert a soundAction to a SoundActionSAPS
					string soundParameters = str.NextToken();
					SoundAction oldAction = new SoundAction();
					oldAction.UnPackAttributes(soundParameters.Substring(1));
					SoundActionSAPS newAction = new SoundActionSAPS();
					newAction.fromOldSoundAction(oldAction);
					string attributes = newAction.getAttributes();
					if (attributes != "")
					{
						versionConvertedScenario.Append("#GenericAction: SoundAction\n");
						versionConvertedScenario.Append(attributes + "\n");
					}
					continue;
				}
				// A trend action is a header line followed by a data line of the form
				// "#time;V..."; if no data line follows, the header is dropped as well.
				if (smallString.StartsWith("#TrendAction"))
				{
					string trendActionHeader = smallString;
					if (str.HasMoreTokens())
					{
						string trendData = str.NextToken();
						string nonManModData = trendData.ToString();
						int indexOfSep = trendData.IndexOf(";");
						string trendActionTime = trendData.Substring(1, indexOfSep - 1);
						string trendActionVersionChar = trendData.Substring(indexOfSep + 1, 1);
						
						if (loadedScenarioIsPreVer2 && trendActionVersionChar.Equals("1"))
						{
							// Example for a pre-2 scenario: "#120;1abc" has its separator at index
							// 4, time "120" and version "1", and becomes "#120;2abc"; other data
							// lines are copied as read. A data line without ";" makes Substring
							// throw.
							string manModData = "#" + trendActionTime + ";2" + trendData.Substring(indexOfSep + 2);
							versionConvertedScenario.Append(trendActionHeader + "\n");
							versionConvertedScenario.Append(manModData + "\n");
						}
						else
						{
							versionConvertedScenario.Append(trendActionHeader + "\n");
							versionConvertedScenario.Append(nonManModData + "\n");
						}
					}
					continue;
				}

				versionConvertedScenario.Append(smallString + "\n");
			}
			return versionConvertedScenario.ToString();
		}

		public void readMaxMinValsFromTrend(TrendMaxMinValues values, string filepath)
		{
			try
			{
				string decimalSeparator; 
				decimalSeparator= System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToString();
				string point = ".";

				using (var sr = new StreamReader(File.OpenRead(filepath)))
				{
					// Stays 0 until a "Version" line is read, so sections before it, or in a file
					// without one, get fixed defaults instead of stored limits.
					double version = 0;
					String line;
					while ((line = sr.ReadLine()) != null)
					{
						if (line.Equals("Version"))
						{
							version = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
						}
						else if (line.Equals("BPSys"))
						{
							// Each section's first two lines are skipped; with a nonzero version,
							// the next two lines hold the maximum and then the minimum.
							sr.ReadLine().Replace(point, decimalSeparator);
							sr.ReadLine().Replace(point, decimalSeparator);
							if (version == 0)
							{
								values.BPMax = 230;
								values.BPMin = 0;
							}
							else
							{
								values.BPMax = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.BPMin = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
						else if (line.Equals("BPDia"))
						{
							// BPDia contributes no values, and its four lines are skipped whatever
							// the version.
							sr.ReadLine();
							sr.ReadLine();
							sr.ReadLine();
							sr.ReadLine();
						}
						else if (line.Equals("SpO2"))
						{
							sr.ReadLine();
							sr.ReadLine();
							if (version == 0)
							{
								values.SpO2Max = 100;
								values.SpO2Min = 0;
							}
							else
							{
								values.SpO2Max = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.SpO2Min = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
						else if (line.Equals("CO2"))
						{
							sr.ReadLine();
							sr.ReadLine();
							if (version == 0)
							{
								values.CO2Max = 15000;
								values.CO2Min = 0;
							}
							else
							{
								values.CO2Max = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.CO2Min = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
						else if (line.Equals("HR"))
						{
							sr.ReadLine();
							sr.ReadLine();
							if (version == 0)
							{
								values.HRMax = 200;
								values.HRMin = 0;
							}
							else
							{
								values.HRMax = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.HRMin = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
						else if (line.Equals("BR"))
						{
							sr.ReadLine();
							sr.ReadLine();
							if (version == 0)
							{
								values.BRMax = 60;
								values.BRMin = 0;
							}
							else
							{
								values.BRMax = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.BRMin = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
						else if (line.Equals("Temp"))
						{
							sr.ReadLine();
							sr.ReadLine();
							if (version == 0)
							{
								// Version-0 defaults are 4500 and 2500 here, alongside 230/0 for
								// BPSys, 100/0 for SpO2, 15000/0 for CO2, 200/0 for HR and 60/0
								// for BR.
								values.TempMax = 4500;
								values.TempMin = 2500;
							}
							else
							{
								values.TempMax = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
								values.TempMin = Convert.ToDouble(sr.ReadLine().Replace(point, decimalSeparator));
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Any failure lands here: a missing file, an unparsable number, or a file ending
				// right after a keyword so that ReadLine returns null. values keeps whatever was
				// assigned before the failure.
				MessageBox.Show(mainApp, Params.resTranslate("ErrLoadTrendConvertText"), Params.resTranslate("TrendLoadErrText"));
				Params.log(DateTime.Now.ToString() + " (SimManVersionConverter.cs) readMaxMinValsFromTrend() " + exc.ToString());
			}
		}
	}

}
