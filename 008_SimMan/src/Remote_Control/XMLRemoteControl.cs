using System;
using System.Collections;
using System.Xml;
using System.IO;

namespace SimMan.Remote_Control
{
	/// <summary>
	/// Maps remote-control button names to event names, held as string keys and values in a
	/// Hashtable.
	/// </summary>
	public class XMLRemoteControl
	{
		public static Hashtable LoadRemoteControlFromXMLString(string xmlDoc) {
			Hashtable ht = new Hashtable();
			XmlDocument doc = new XmlDocument();
			// A null resolver stops external entities and DTDs from being fetched while loading.
			doc.XmlResolver = null;
			doc.LoadXml(xmlDoc);

			IEnumerator child = doc.DocumentElement.GetEnumerator();
			while (child.MoveNext()) {
				XmlNode childtree = (XmlNode)child.Current;
				// Here the children of the root element are read and the text of their two
				// children taken, as in the file loader.
				if (childtree.ChildNodes.Count==2) {
					string buttonName = childtree.ChildNodes[0].InnerText;
					string buttonEvent = childtree.ChildNodes[1].InnerText;
					ht.Add(buttonName, buttonEvent);
				}
			}
			return ht;
		}

		/// <summary>
		/// Values prefixed "SND" name sound files; the returned list holds them without the prefix,
		/// e.g. "SNDcough.wav" gives "cough.wav".
		/// </summary>
		public static ArrayList GetUsedSoundsOnRemoteControl(string xmlDocFullPath) {
			ArrayList al = new ArrayList();
			Hashtable ht = LoadRemoteControlFromXMLFile(xmlDocFullPath);

			IDictionaryEnumerator files = ht.GetEnumerator();
			while (files.MoveNext()) {
				string soundFile = (string)files.Value;
				if (soundFile.StartsWith("SND")) {
					string trimmedSoundFile = soundFile.Substring(3);
					al.Add(trimmedSoundFile);
				}
			}
			return al;
		}
		/// <summary>
		/// Reads Remote Control from XML file.
		/// </summary>
		/// <param name="xmlDocFullPath"></param>
		/// <returns>a Hashtable containing the contents for rc mapping</returns>
		public static Hashtable LoadRemoteControlFromXMLFile(string xmlDocFullPath) {
			Hashtable ht = new Hashtable();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try {
				doc.Load(xmlDocFullPath);
				IEnumerator child = doc.DocumentElement.GetEnumerator();
				while (child.MoveNext()) {
					XmlNode childtree = (XmlNode)child.Current;
					// Only Button elements with exactly two children are used: the name first,
					// then the event, each holding a text node.
					if (childtree.ChildNodes.Count==2) {
						string buttonName = childtree.ChildNodes[0].ChildNodes[0].Value;
						string buttonEvent = childtree.ChildNodes[1].ChildNodes[0].Value;
						// A duplicate button name throws here and is caught below, so the partly
						// filled table is returned.
						ht.Add(buttonName, buttonEvent);
					}
				}
				return ht;
			} catch (System.IO.FileNotFoundException) {
				Params.dbPriOut("remote control file \""+xmlDocFullPath+"\" does not exist.", (int)Severity.MESSAGE_ERROR);
			} catch (Exception) {
				Params.dbPriOut("Unable to load remote control from file \""+xmlDocFullPath+"\".", (int)Severity.MESSAGE_ERROR);
			}
			// On any load failure the result is an empty or partial table, never null.
			return ht;
		}// end func LoadRemoteControlFromXMLFile()
		/// <summary>
		/// Saves Remote Control to XML file
		/// </summary>
		/// <param name="xmlDocFullPath">Full path to the xml document</param>
		/// <param name="buttons">Hashtable containing the names of the buttons (as keys) and their
		/// new function (values)</param>
		public static void SaveRemoteControlToXMLFile(string xmlDocFullPath, Hashtable buttons) {
			XmlDocument doc = new XmlDocument();
			XmlNode declaration = doc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			doc.AppendChild(declaration);
			XmlNode rootnode = doc.CreateNode(XmlNodeType.Element, "RemoteControl","");
			doc.AppendChild(rootnode);
			IDictionaryEnumerator enum1 = buttons.GetEnumerator();
			while (enum1.MoveNext()) {
				string buttonName = (string)enum1.Key;
				string buttonEvent = (string)enum1.Value;
				// make childnodes
				XmlNode button = doc.CreateElement("","Button","");
					XmlNode buttonname = doc.CreateElement("","ButtonName","");
						XmlNode buttonnametxt = doc.CreateTextNode(buttonName);
						buttonname.AppendChild(buttonnametxt);
					button.AppendChild(buttonname);
					XmlNode buttonevent = doc.CreateElement("","EventName","");
						XmlNode buttoneventtxt = doc.CreateTextNode(buttonEvent);
						buttonevent.AppendChild(buttoneventtxt);
					button.AppendChild(buttonevent);
				rootnode.AppendChild(button);
			}
			// save
			try {
				// Save errors are only logged, so callers cannot tell whether the file was
				// written.
				doc.Save(xmlDocFullPath);
			} catch (Exception) {
				Params.dbPriOut("Unable to save Remote Control to file \""+xmlDocFullPath+"\".", (int)Severity.MESSAGE_ERROR);
			}
		}// end SaveRemoteControlToXMLFile()
		/// <summary>
		/// Writes remote control mapping to XML string
		/// </summary>
		/// <param name="buttons">Hashtable containing the names of the buttons (as keys) and their
		/// new function (values)</param>
		/// <returns></returns>
		public static string WriteRemoteControlToXML(Hashtable buttons) {
			XmlDocument doc = new XmlDocument();
			IDictionaryEnumerator enum1 = buttons.GetEnumerator();
			while (enum1.MoveNext()) {
				string buttonName = (string)enum1.Key;
				string buttonEvent = (string)enum1.Value;
				XmlNode tmpnode = doc.CreateNode(XmlNodeType.Element, "Button", "RemoteControl");
				XmlNode tmpnode2 = doc.CreateNode(XmlNodeType.Element, "ButtonName", "RemoteControl");
				XmlNode tmpnode3 = doc.CreateNode(XmlNodeType.Element, "EventName", "RemoteControl");
				if (doc.DocumentElement == null) {
					doc.AppendChild(doc.CreateNode(XmlNodeType.Element, "RemoteControl", "RemoteControl"));
				}
				doc.DocumentElement.AppendChild(tmpnode);
				tmpnode2.InnerText=buttonName;
				tmpnode.AppendChild(tmpnode2);
				tmpnode3.InnerText=buttonEvent;
				tmpnode.AppendChild(tmpnode3);
			}
			return doc.OuterXml;
		}
	}
}
