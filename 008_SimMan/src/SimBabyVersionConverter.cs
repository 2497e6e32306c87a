/*
 * Upgrades the text of a SimBaby scenario to the current code generator version, one
 * newline-separated line at a time. The "# Code generator:" header decides the outcome: its
 * version is stored on mainApp and in RuntimeModeController. A newer file only gets a warning and,
 * like a file of the current version, is returned unchanged. An older or unversioned file gets a
 * notice and has its header replaced. Other lines are copied, except that old sound actions are
 * rewritten as generic sound actions when the editor is not converting to the unified format.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
	public class SimBabyVersionConverter : VersionConverter
	{
		private bool loadedScenarioIsPreVer2;

		public SimBabyVersionConverter(ScenEdit _mainApp)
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
					// Header is "# Code generator:" plus one separator, so the version starts at
					// index 18. Major and minor are read as single characters at 0 and 2, so "2.3"
					// gives 2 and 3; a two-digit part makes Convert.ToInt32 throw, and a
					// "NoVersion" header is read as 0.0.
					string loadedVer = smallString.Substring(18);
					mainApp.setLoadedScenarioCodeGenVersionString(loadedVer);
					string loadedMajor = loadedVer.Substring(0, 1);
					string loadedMinor = loadedVer.Substring(2, 1);

					string currentMajor = TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(0, 1);
					string currentMinor = TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(2, 1);

					bool loadedNoVersion = mainApp.getLoadedScenarioCodeGenVersionString().Equals("NoVersion");
					int numMajor1 = loadedNoVersion ? 0 : Convert.ToInt32(loadedMajor);
					int numMinor1 = loadedNoVersion ? 0 : Convert.ToInt32(loadedMinor);
					int numMajor2 = Convert.ToInt32(currentMajor);
					int numMinor2 = Convert.ToInt32(currentMinor);

					RuntimeModeController.SetScenarioVersion(numMajor1, numMinor1);

					string szVersionText = "versionTextScenario";
					if (!RuntimeModeController.IsScenarioMode())
					{
						szVersionText = "versionTextHandler";
					}

					// Worked example against a current 2.5: loaded 3.0 is newer by major and 2.6
					// is newer by minor, while 2.3 and 1.9 are not; dialogs appear only when
					// OnlyDoConversion is false.
					if ((numMajor1 > numMajor2) || ((numMajor1 >= numMajor2) && (numMinor1 > numMinor2)))
					{
						string titleString	= Params.resTranslate("VersionConflictText");
						string textString	= String.Format(Params.resTranslate("versionTextNewer"), Params.resTranslate(szVersionText), "SimBaby");
						if (mainApp.OnlyDoConversion == false)
						{
							MessageBox.Show(mainApp, textString, titleString);
						}
					}

					// A newer file also reaches this test, fails it and is returned unchanged by
					// the else branch, as is a file at exactly the current version.
					if (mainApp.getLoadedScenarioCodeGenVersionString().Equals("NoVersion")
						|| (numMajor1 < numMajor2)
						|| ((numMajor1 == numMajor2) && (numMinor1 < numMinor2)))
					{
						string titleString = "";
						if (RuntimeModeController.IsScenarioMode())
						{
							titleString = Params.resTranslate("UpgradeScenarioTitle");
						}
						else
						{
							titleString = Params.resTranslate("UpgradeHandlerTitle");
						}
						string textString	= String.Format(Params.resTranslate("versionTextOlder"), Params.resTranslate(szVersionText), "SimBaby");
						if (mainApp.OnlyDoConversion == false)
						{
							MessageBox.Show(mainApp, textString, titleString);
						}
						loadedScenarioIsPreVer2 = true;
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

				// Every kept line is re-terminated with "\n", so the output ends with a newline
				// even when the input did not.
				versionConvertedScenario.Append(smallString + "\n");
			}
			return versionConvertedScenario.ToString();
		}
	}
}
