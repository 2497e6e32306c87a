using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace SimMan
{
	/// <summary>
	/// The common (user defined) actions of the open scenario. They travel with the scenario as
	/// "commonActions.xml", with the action editor's own additions in "actionEditorAdds.xml"; while
	/// a scenario is open both are kept in the temp folder under the process id
	/// (&lt;temp&gt;&lt;pid&gt;commonActions.xml), where the loader unpacks them and which
	/// FolderManager removes. A scenario without them starts from the user's actions folder. Custom actions used in the diagram are added
	/// to the list, so a saved scenario always names every action it uses.
	/// </summary>
	public class CommonActionsHandler
	{
		private const string ACTION_EDITOR_EXE = "ActionEditor.exe";

		private static CommonActionsHandler instance;

		private List<ActionStruct> commonActions = new List<ActionStruct>();

		public static CommonActionsHandler get()
		{
			if (instance == null)
			{
				instance = new CommonActionsHandler();
			}
			return instance;
		}

		private CommonActionsHandler()
		{
		}

		public List<ActionStruct> CommonActionsList
		{
			get { return commonActions; }
		}

		/// <summary>
		/// The user's actions folder (custom and default common actions).
		/// </summary>
		public string GetDefaultActionsPath()
		{
			return Path.Combine(FolderManager.get().getLocalUserdataDirectory(), "actions");
		}

		private static string tempFile(string name)
		{
			return Params.GetTempURL() + Process.GetCurrentProcess().Id.ToString() + name;
		}

		public void clearCommonActions()
		{
			commonActions = new List<ActionStruct>();
		}

		/// <summary>
		/// Where the loader unpacks the scenario's commonActions.xml.
		/// </summary>
		public string getCommonActionFilename()
		{
			return tempFile(Params.ACTIONS_FILENAME);
		}

		/// <summary>
		/// Where the loader unpacks the scenario's actionEditorAdds.xml.
		/// </summary>
		public string getActionEditorAddsFilename()
		{
			return tempFile(Params.ACTION_EDITOR_ADDS_FILENAME);
		}

		/// <summary>
		/// Reads the common actions of the scenario just loaded (unpacked to the temp files); a
		/// scenario without them starts from the files of the actions folder.
		/// </summary>
		public void loadCommonActionsFromFile()
		{
			foreach (string name in new string[] { Params.ACTIONS_FILENAME, Params.ACTION_EDITOR_ADDS_FILENAME })
			{
				string fromDefaults = Path.Combine(GetDefaultActionsPath(), name);
				try
				{
					if (!File.Exists(tempFile(name)) && File.Exists(fromDefaults))
					{
						File.Copy(fromDefaults, tempFile(name), true);
					}
				}
				catch (IOException e)
				{
					Params.log(DateTime.Now + " (CommonActionsHandler.cs) loadCommonActionsFromFile(): " + e.Message);
				}
			}
			commonActions = readActions(getCommonActionFilename());
		}

		/// <summary>
		/// The common or custom action with the given doc parameter; an empty action when none
		/// has it.
		/// </summary>
		public ActionStruct getActionFromDocParamInAllLists(string docParam)
		{
			foreach (ActionStruct a in commonActions)
			{
				if (a.docParam == docParam)
				{
					return a;
				}
			}
			foreach (ActionStruct a in CustomActionsHandler.get().getCustomActionList())
			{
				if (a.docParam == docParam)
				{
					return a;
				}
			}
			return new ActionStruct();
		}

		/// <summary>
		/// Adds the action an event dialog stands for, when it is a custom action not yet listed.
		/// </summary>
		public void addEvent(ScenarioElement element)
		{
			if (element is CustomActionsInput)
			{
				addAction(element.getAttributes());
			}
		}

		/// <summary>
		/// Adds the custom actions that the given diagram events use.
		/// </summary>
		public void updateCommonActions(List<MyCanvas> events)
		{
			foreach (MyCanvas canvas in events)
			{
				if (canvas.OutputType == "CustomActionsInput" && canvas.OutputAttr != null)
				{
					addAction(canvas.OutputAttr.Split(';')[0]);
				}
			}
		}

		private void addAction(string actionName)
		{
			if (string.IsNullOrEmpty(actionName))
			{
				return;
			}
			foreach (ActionStruct a in commonActions)
			{
				if (a.actionName == actionName)
				{
					return;
				}
			}
			ActionStruct action = new ActionStruct();
			action.actionName = actionName;
			action.docParam = actionName + "/main";
			action.tag = actionName + "/CustomAction";
			action.autoEvent = "false";
			commonActions.Add(action);
		}

		/// <summary>
		/// Writes the list to its temp file (the editor's additions file is kept as it is).
		/// </summary>
		public void saveAllFiles()
		{
			writeActions(tempFile(Params.ACTIONS_FILENAME), commonActions);
		}

		/// <summary>
		/// The temp files that go into the saved scenario.
		/// </summary>
		public ArrayList getFilenames()
		{
			ArrayList files = new ArrayList();
			foreach (string name in new string[] { Params.ACTIONS_FILENAME, Params.ACTION_EDITOR_ADDS_FILENAME })
			{
				if (File.Exists(tempFile(name)))
				{
					files.Add(tempFile(name));
				}
			}
			return files;
		}

		/// <summary>
		/// Opens the common action editor (a separate program beside this one) on the temp
		/// files and reads the list back when it closes. Only one editor runs at a time.
		/// </summary>
		public void runCommonActionEditor()
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ACTION_EDITOR_EXE);
			if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ACTION_EDITOR_EXE)).Length > 0)
			{
				MessageBox.Show(SimMan.midero_common_scenario_files.myResources.CommonActionEditorAlreadyRunning);
				return;
			}
			if (!File.Exists(exe))
			{
				MessageBox.Show(Params.resTranslate("UnableOpenFileText") + " " + exe);
				return;
			}
			Process editor = new Process();
			editor.StartInfo.FileName = exe;
			editor.StartInfo.Arguments = "\"" + tempFile(Params.ACTIONS_FILENAME) + "\" \"" + tempFile(Params.ACTION_EDITOR_ADDS_FILENAME) + "\"";
			editor.EnableRaisingEvents = true;
			editor.Exited += (sender, e) => commonActions = readActions(tempFile(Params.ACTIONS_FILENAME));
			editor.Start();
		}

		private static List<ActionStruct> readActions(string file)
		{
			List<ActionStruct> actions = new List<ActionStruct>();
			if (!File.Exists(file))
			{
				return actions;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(file);
				foreach (XmlElement e in doc.GetElementsByTagName("Action"))
				{
					ActionStruct a = new ActionStruct();
					a.actionName = e.GetAttribute("name");
					a.abcCategory = e.GetAttribute("abcCategory");
					a.one23Category = e.GetAttribute("one23Category");
					a.userCategory = e.GetAttribute("userCategory");
					int.TryParse(e.GetAttribute("abcOrderId"), out a.abcOrderId);
					int.TryParse(e.GetAttribute("one23OrderId"), out a.one23OrderId);
					int.TryParse(e.GetAttribute("userOrderId"), out a.userOrderId);
					a.docParam = e.GetAttribute("docParam");
					a.tag = e.GetAttribute("tag");
					a.route = e.GetAttribute("route");
					a.toggleEvent = e.GetAttribute("toggleEvent");
					a.autoEvent = e.GetAttribute("autoEvent");
					a.unifiedName = e.GetAttribute("unifiedName");
					actions.Add(a);
				}
			}
			catch (XmlException e)
			{
				Params.log(DateTime.Now + " (CommonActionsHandler.cs) readActions(): " + e.Message);
			}
			return actions;
		}

		private static void writeActions(string file, List<ActionStruct> actions)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("CommonActions");
			doc.AppendChild(root);
			foreach (ActionStruct a in actions)
			{
				XmlElement e = doc.CreateElement("Action");
				e.SetAttribute("name", a.actionName);
				e.SetAttribute("abcCategory", a.abcCategory);
				e.SetAttribute("one23Category", a.one23Category);
				e.SetAttribute("userCategory", a.userCategory);
				e.SetAttribute("abcOrderId", a.abcOrderId.ToString());
				e.SetAttribute("one23OrderId", a.one23OrderId.ToString());
				e.SetAttribute("userOrderId", a.userOrderId.ToString());
				e.SetAttribute("docParam", a.docParam);
				e.SetAttribute("tag", a.tag);
				e.SetAttribute("route", a.route);
				e.SetAttribute("toggleEvent", a.toggleEvent);
				e.SetAttribute("autoEvent", a.autoEvent);
				e.SetAttribute("unifiedName", a.unifiedName);
				root.AppendChild(e);
			}
			doc.Save(file);
		}
	}
}
