/*
 * Loads, saves and edits event menus that are kept as XML files, and fills WinForms TreeView
 * controls with MyTreeNode2 nodes. In the XML, a Parent-TreeNode element is a folder named by its
 * Folder attribute and a Child-TreeNode element is an event whose text is its name; the Visible,
 * Expanded, SystemEvent and BarCode attributes hold display state. loadTree and loadFromXMLFile
 * set the menu type and the target tree, then walk the document recursively; saveTree and
 * createXMLTree rebuild a document from the tree. addUserEventsToXMLTree merges menu-prefixed
 * event paths into a file through addEventToXMLTree, and the static translate helpers convert the
 * last segment of a path with the name list that matches the menu type.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace SimMan
{
	public class TreeViewUtils
	{
		
		/// <summary>
		/// Text put in front of each handler name in the folders built by addHandlerEventsToTree,
		/// which appends the name and a closing quote.
		/// </summary>
		public static string HandlerEventsPrefix {
			get	{
				return Params.resTranslate("versionTextHandlerCapital")+" \"";
			}
		}

		
		/// <summary>
		/// Three-letter menu type codes; addUserEventsToXMLTree compares them, ignoring case, with
		/// the first three characters of each user event, and NOT selects no translation.
		/// </summary>
		public static string ABCMenuType = "ABC";
		public static string MiscMenuType = "MIS";
		public static string MedicMenuType = "MED";
		public static string NoTranslateMenuType = "NOT";

		/// <summary>
		/// The values combine as flags: system adds 1, hidden adds 2, a closed folder adds 4 and an
		/// open folder adds 12, so folderOpenSystemHidden is 12+1+2 = 15.
		/// </summary>
		public static int blank = 0;
		public static int system = 1;
		public static int hidden = 2;
		public static int systemHidden = 3;
		public static int folderClosed = 4;
		public static int folderClosedHidden = 5;
		public static int folderClosedSystem = 6;
		public static int folderClosedSystemHidden = 7;


		public static int folderOpen = 12;
		public static int folderOpenHidden = 13;
		public static int folderOpenSystem = 14;
		public static int folderOpenSystemHidden = 15;
		
		/// <summary>
		/// Tree that receives top-level nodes in loadFromXMLFileRecursive and is read by
		/// createXMLTree when it is given no node; set through setTreeView.
		/// </summary>
		private System.Windows.Forms.TreeView theTree;
		private bool mustTranslate;
		private string menuType;
		/// <summary>
		/// Document built by createXMLTree; it is replaced only on a call without an element, and
		/// recursive calls add to the same document.
		/// </summary>
		private System.Xml.XmlDocument theDoc;
		/// <summary>
		/// Translated label of the system events folder; createXMLTree matches folders by this
		/// label and leaves them out when saving.
		/// </summary>
		private string systemEventsText = "";
		
		public TreeViewUtils()
		{
			systemEventsText = Params.resTranslate("systemEvents");
		}

		public static string translateEvent(string s, string menuType)
		{
			if(s == null)
				return "";

			// Only the text after the last directory separator is translated and the folder part
			// is kept; with '\' as separator, "A\B\C" keeps "A\B" and translates "C".
			int index = s.LastIndexOf(Path.DirectorySeparatorChar);
			string translatedName = s.ToString();
			bool path = false;
			if(index > -1){
				path = true;
				translatedName = s.Substring(index+1);
			}
			// Any other menu type, NOT included, leaves the name unchanged.
			if(menuType.Equals(ABCMenuType)){
				translatedName = Params.DefaultABC.translate(translatedName);
			}else if(menuType.Equals(MiscMenuType)){
				translatedName = Params.DefaultMisc.translate(translatedName);
			}else if(menuType.Equals(MedicMenuType)){
				translatedName = Params.DefaultMedication.translate(translatedName);
			}
			
			if(path){
				String tmp = s.Substring(0,index);
				s = tmp+Path.DirectorySeparatorChar+translatedName;
			}
			else
				s = translatedName;
			return s;
		}

		public static string reTranslateEvent(string s, string menuType)
		{
			if(s == null)
				return "";

			// Same path handling as translateEvent, but it maps the last segment back with
			// retranslate.
			int index = s.LastIndexOf(Path.DirectorySeparatorChar);
			string translatedName = s.ToString();
			bool path = false;
			if(index > -1){
				path = true;
				translatedName = s.Substring(index+1);
			}
			if(menuType.Equals(ABCMenuType)){
				translatedName = Params.DefaultABC.retranslate(translatedName);
			}else if(menuType.Equals(MiscMenuType)){
				translatedName = Params.DefaultMisc.retranslate(translatedName);
			}else if(menuType.Equals(MedicMenuType)){
				translatedName = Params.DefaultMedication.retranslate(translatedName);
			}
			
			if(path){
				String tmp = s.Substring(0,index);
				s = tmp+Path.DirectorySeparatorChar+translatedName;
			}
			else
				s = translatedName;
			return s;
		}
	

		public void setTreeView(TreeView treeView)
		{
			theTree = treeView;
		}

		public void setMenuType(string type)
		{
			if(type.Equals(NoTranslateMenuType)){
				mustTranslate = false;
				menuType = type;
			}else{
				mustTranslate = true;
				menuType = type;
			}
		}

		


		public void loadTree(TreeView _treeView, string _path, string _menuType)
		{
			// Null arguments are rejected before any state is changed.
			if(_treeView == null || _path == null || _menuType == null)
				throw new ArgumentNullException(Params.resTranslate("PassedArgsNotNullText"));
			setMenuType(_menuType);
			setTreeView(_treeView);
			// Any exception from loading is caught and dropped, so the caller sees no error, and
			// nodes added before the failure stay in the tree.
			try{
				loadFromXMLFile(_treeView, _path ,_menuType);
			}catch(Exception e){
				e.ToString();
			}
		}

		
		public void loadFromXMLFile(TreeView mftv, String abs_path, string type)
		{
			setMenuType(type);
			setTreeView(mftv);
			MyTreeNode2 tempNode = null;

			XmlDocument doc = new XmlDocument();
			try{
				// A load failure is rethrown as a plain Exception whose message ends with the
				// path; the original exception is not attached.
				doc.Load(abs_path);
			}catch(Exception e){
				e.ToString();
				throw new Exception(Params.resTranslate("ErrReadXmlText")+abs_path);
			}
				
			// Starts at the children of the root with a null parent, so first-level items go
			// straight into theTree.Nodes.
			XmlNodeList nl = doc.DocumentElement.ChildNodes;
			loadFromXMLFileRecursive(nl, tempNode);
		}



		public void loadFromXMLFileRecursive(System.Xml.XmlNodeList _nodes, MyTreeNode2 _treeNode)
		{
			for(int i=0; i<_nodes.Count; i++) { 
				MyTreeNode2 tempNode = null;
				// Each child is cast to XmlElement, so a comment or text node at this level throws
				// InvalidCastException.
				XmlElement node = (XmlElement)(_nodes.Item(i));
				string s = node.Name;
				if(s == null){
					//error
				}else if(s.Equals("Parent-TreeNode")){
						tempNode = new MyTreeNode2(node.GetAttribute("Folder"));
						tempNode.IsFolder = true;
						if(_treeNode == null)
							theTree.Nodes.Add(tempNode);
						else
							_treeNode.Nodes.Add(tempNode);

						// menu user preferences in version 3.1.1
						string vis = node.GetAttribute("Visible");
						// GetAttribute returns an empty string for a missing attribute, so only an
						// explicit "false" hides the folder.
						if(vis != null && vis.Equals("false"))
							tempNode.IsHidden=true;
						else
							tempNode.IsHidden=false;
				
						string expd = node.GetAttribute("Expanded");
						XmlNodeList nl = node.ChildNodes;
						// Children are loaded before Expand is called, so the node already holds
						// its subnodes when it is expanded.
						loadFromXMLFileRecursive(nl, tempNode);
						if(expd!= null && expd.Equals("true"))
							tempNode.Expand();

				}else if(s.Equals("Child-TreeNode")){
					XmlNode title = node.FirstChild;
					// An event element must begin with a text node, which becomes its label;
					// otherwise nothing is added.
					if(title != null && title.NodeType==XmlNodeType.Text){
						MyTreeNode2 temp = new MyTreeNode2(title.Value);
						if(_treeNode == null)
							theTree.Nodes.Add(temp);
						else
							_treeNode.Nodes.Add(temp);
						bool visible = true;
						bool sysEvent = false;
		
						// menu user preferences in version 3.3.6
						string vis = node.GetAttribute("Visible"); 
						string sysEv = node.GetAttribute("SystemEvent"); 
						if(vis != null && sysEv != null){
							if(vis != null && vis.Equals("false"))
								visible = false;
							if(sysEv != null && sysEvent.Equals("true"))
								sysEvent = true;
						}
						// barcode support
						string bc = node.GetAttribute("BarCode");
						// A missing BarCode gives an empty string rather than null, so every
						// loaded event gets a Barcode, which may be empty.
						if(bc != null)
							temp.Barcode=bc;
						temp.IsHidden=!visible;
						temp.IsFolder = false;
						temp.IsSystemEvent = false;
					}
				}else{
					// Other elements are walked with a null parent, so the folders and events
					// inside them land at the top level of theTree.
					XmlNodeList nl = node.ChildNodes;
					loadFromXMLFileRecursive(nl, tempNode);
				}
			}
		}
        
		public void loadSystemEvents(TreeView _treeView, string _menuType)
		{
			systemEventsText = Params.resTranslate("systemEvents");
			// Builds a hidden system folder with one node for each native name in the list for
			// menuType; that field comes from the last setMenuType call, not from the _menuType
			// argument.
			MyTreeNode2 top = new MyTreeNode2(systemEventsText);
			_treeView.Nodes.Add(top);
			top.IsFolder = true;
			top.IsSystemEvent=true;
			top.IsHidden = true;
			
			AvailableNames tempNames=null;
			if(menuType.Equals(ABCMenuType)){
				tempNames=Params.DefaultABC;
			}else if(menuType.Equals(MiscMenuType)){
				tempNames=Params.DefaultMisc;
			}else if(menuType.Equals(MedicMenuType)){
				tempNames=Params.DefaultMedication;
			}
			// For NOT or an unknown type the empty folder stays in the tree.
			if(tempNames == null)
				return;

			foreach(string s in tempNames.getAllNativeNames()){
				// Entries that are a single space are skipped.
				if(!s.Equals(" ")){
					MyTreeNode2 node = new MyTreeNode2(s);
					top.Nodes.Add(node);
					node.IsSystemEvent = true;
				}
			}
		}


		/// <summary>
		/// A write error is rethrown with the file path in the message.
		/// </summary>
		public void saveTree(TreeView treeView, string path, string menuType)
		{
			if(treeView == null || path == null || menuType == null)
				throw new ArgumentNullException(Params.resTranslate("PassedArgsNotNullText"));
			setMenuType(menuType);
			setTreeView(treeView);
			// Two null arguments start at the top of theTree and create a new document with an
			// empty root.
			System.Xml.XmlDocument _doc = createXMLTree(null, null);
			try{
				_doc.Save(path);
			}catch(Exception e){
				e.ToString();
				throw new Exception(Params.resTranslate("ErrWriteXmlText")+path);
			}
			
		}

		
		public System.Xml.XmlDocument createXMLTree(System.Xml.XmlNode element, MyTreeNode2 _treeNode)
		{
			if(element == null){
				if(_treeNode == null){
					theDoc = new XmlDocument();
					string xmlStringBuilder = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
					xmlStringBuilder += "<root></root>";
					theDoc.LoadXml(xmlStringBuilder);
					element = theDoc.DocumentElement;
				}else{
					theDoc = new XmlDocument();
					string xmlStringBuilder = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
					// Given a node but no element, that node becomes the root; its Tag is escaped
					// for the attribute value with & replaced first, so the entities added after
					// it are not escaped twice.
					xmlStringBuilder += "<root name=\""+(_treeNode.Tag as string).Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;").Replace("\"","&quot;")+"\"";
					xmlStringBuilder += " IsFolder=\""+_treeNode.IsFolder.ToString()+
						"\" IsHidden=\""+_treeNode.IsHidden.ToString()+
						"\" SndId=\""+_treeNode.getSenderID()+"\">";
					xmlStringBuilder += "</root>";
					theDoc.LoadXml(xmlStringBuilder);
					element = theDoc.DocumentElement;
				}
			}
			
			TreeNodeCollection nodeColl = null;
			if(_treeNode == null)
				nodeColl = theTree.Nodes;
			else
				nodeColl = _treeNode.Nodes;
			
			foreach(MyTreeNode2 temp in nodeColl){
				bool hasSubNodes = false;
				TreeNodeCollection nd = temp.Nodes;
				if(nd != null && nd.Count > 0)
					hasSubNodes = true;
				// A node is saved as a folder if it is flagged as one or has children, and the
				// system events folder is left out with everything under it.
				if(hasSubNodes || temp.IsFolder){ // folder || no subitems
					// don't save the "systempreference"-folder
					if(!(temp.Tag as string).Equals(systemEventsText)){
						System.Xml.XmlElement elem = theDoc.CreateElement("Parent-TreeNode");
						elem.SetAttribute("Folder", (temp.Tag as string));
				
						// Only a hidden folder is saved with Visible false, so a non-folder node
						// with children is always saved as visible.
						if(temp.IsFolder && temp.IsHidden)
							elem.SetAttribute("Visible", "false");
						else
							elem.SetAttribute("Visible", "true");

						if(temp.IsFolder){
							if(temp.IsExpanded)
								elem.SetAttribute("Expanded", "true");
							else
								elem.SetAttribute("Expanded", "false");
						}
						element.AppendChild(elem);
						// Recurses with the new element so the subtree is written under it into
						// the same theDoc.
						createXMLTree(elem, temp);
					}
				}else{	// document
					System.Xml.XmlElement docElem = theDoc.CreateElement("Child-TreeNode");
					string vis = temp.IsHidden ? "false" : "true";
					string sysEv = temp.IsSystemEvent ? "true" : "false";
					docElem.SetAttribute("Visible", vis);
					docElem.SetAttribute("SystemEvent", sysEv);
					docElem.SetAttribute("BarCode", temp.Barcode);
					
					// The Tag becomes the element text, which loadFromXMLFileRecursive reads back
					// as the node label.
					string str = temp.Tag as string;
					System.Xml.XmlText docText = theDoc.CreateTextNode(str);
					element.AppendChild(docElem);
					docElem.AppendChild(docText);
				}
			}
			return theDoc;
		}


		public void addUserEventsToXMLTree(System.Collections.ArrayList userEvents, string inPath, string outPath, string menuType, bool hide)
		{
			if(userEvents == null || inPath == null || outPath == null || menuType == null)
				throw new ArgumentNullException(Params.resTranslate("PassedArgsNotNullText"));
			setMenuType(menuType);

			System.Xml.XmlDocument doc = new XmlDocument();
			doc.Load(inPath);
			// With hide set, every existing node is hidden first; addEventToXMLTree then makes
			// visible each folder and event on the paths it adds, so only those stay shown.
			if(hide)
				setAttributeForAll(doc, "Visible", "false");
			foreach(object o in userEvents){
				string tmpS = string.Copy((String)o);
				// Entries shorter than the type code are skipped; with type ABC, "abcFolder" plus
				// a separator plus "Event" matches and adds the path "Folder", separator, "Event".
				if(tmpS.Length < 3)
					continue;
				string mT = menuType.ToLower();
				if(tmpS.Substring(0, 3).ToLower().Equals(mT)){
					tmpS = tmpS.Substring(3);
					addEventToXMLTree(doc, tmpS);
				}
			}
			doc.Save(outPath);
		}


		// A user-defined event added in NOTIS
		public System.Xml.XmlNode addEventToXMLTree(System.Xml.XmlDocument _doc, string _path)
		{
			System.Xml.XmlNode node = null;
			System.Xml.XmlNode curNode = null;
			
			// Each segment before a separator is a folder: an existing Parent-TreeNode with that
			// Folder name under the current node is reused and made visible, or else one is
			// appended. With '\' as separator, "A\B\C" finds or creates A, then B under A, then
			// adds the event C under B.
			int sepIndex = _path.IndexOf(Path.DirectorySeparatorChar);
			while(sepIndex > -1){
				string folderName = _path.Substring(0, sepIndex);
				string xPath = "Parent-TreeNode[@Folder=\""+folderName+"\"]";
				bool illegalChars = false;
				// A double quote would end the XPath string literal, so no lookup is made for such
				// a name.
				if(folderName.IndexOf("\"") > -1){
					illegalChars = true;
				}
				if(illegalChars){
				}else if(node == null)
				{
					curNode = _doc.DocumentElement.SelectSingleNode(xPath);
				}else{
					curNode = node.SelectSingleNode(xPath);
				}

				if(curNode != null) // the node exist
				{
					System.Xml.XmlNode display = curNode.Attributes.GetNamedItem("Visible");
					if(display == null){
						System.Xml.XmlAttribute att = _doc.CreateAttribute("Visible", "");
						att.Value = "true";
						curNode.Attributes.SetNamedItem(att);
					}else
						display.Value = "true";
					node = curNode;
				}
				else{	// child does NOT exist
					System.Xml.XmlElement elem = _doc.CreateElement("Parent-TreeNode");
					elem.SetAttribute("Folder", folderName);
					// A clone of the new element is appended and becomes the current node for the
					// next segment.
					System.Xml.XmlNode newNode = elem.Clone();
					if(node == null)
						node = _doc.DocumentElement.AppendChild(newNode);
					else
						node = node.AppendChild(newNode);
				}
				_path = _path.Substring(sepIndex+1);
				sepIndex = _path.IndexOf(Path.DirectorySeparatorChar);
			}
			// The rest of the desired path
			if(_path != null && !_path.Equals("") && !_path.Equals(" ")){
				string xPath = "Child-TreeNode[.=\""+_path+"\"]";
				bool illegalChars = false;
				if(_path.IndexOf("\"") > -1){
					illegalChars = true;
				}
				if(illegalChars){
				}else if(node == null){
					curNode = _doc.DocumentElement.SelectSingleNode(xPath);
				}else{
					curNode = node.SelectSingleNode(xPath);
				}
	
				// An existing event with the same text is made visible and returned, so no
				// duplicate is added.
				if(curNode != null) // the node exist
				{
					curNode.Attributes.GetNamedItem("Visible").Value = "true";
					return curNode;
				}
	
				// New events are visible, are not system events and have no BarCode attribute.
				System.Xml.XmlElement elem = _doc.CreateElement("Child-TreeNode");
				elem.SetAttribute("Visible", "true");
				elem.SetAttribute("SystemEvent", "false");
				System.Xml.XmlText xmlText = _doc.CreateTextNode(_path);

				elem.AppendChild(xmlText);
				System.Xml.XmlNode newNode = elem.Clone();
				if(node == null)
					node = _doc.DocumentElement.AppendChild(newNode);
				else
					node = node.AppendChild(newNode);
				return node;
			}
			return null;
		}

		/// <summary>
		/// Builds one bold folder for each handler and adds it to the tree only if at least one of
		/// its events starts with prefix; the prefix is removed before the path is split into
		/// folders.
		/// </summary>
		public void addHandlerEventsToTree(TreeView theTree, SortedList usedByHandlers, string prefix)
		{
			foreach(DictionaryEntry de in usedByHandlers){
				string handler = de.Key as string;
				ArrayList alOfEvents = de.Value as ArrayList;
				MyTreeNode2 newHandlerTreeNode = new MyTreeNode2(HandlerEventsPrefix+handler+"\"");
				newHandlerTreeNode.IsHandler = true;
				newHandlerTreeNode.NodeFont = new System.Drawing.Font("tahoma", 8,System.Drawing.FontStyle.Bold);
				newHandlerTreeNode.IsFolder = true;
				bool foundAnyEvFromHandler = false;

				foreach(string tmpS in alOfEvents){
					if((tmpS).StartsWith(prefix))
					{
						foundAnyEvFromHandler = true;
						addHandlerEventsToTreeRecursive(newHandlerTreeNode.Nodes, tmpS.Substring(prefix.Length));
					}
				}
				if(foundAnyEvFromHandler)
					theTree.Nodes.Add(newHandlerTreeNode);
			}
		}
		// Adds an event to the nodes, creating a folder for each part of its path
		private void addHandlerEventsToTreeRecursive(TreeNodeCollection theNodes, string evName)
		{
			// The test is sep > 0, so a path that begins with a separator becomes one event name.
			// Folders are matched by Tag, so "A\B" followed by "A\C" gives one folder A holding
			// the events B and C.
			int sep = evName.IndexOf(Path.DirectorySeparatorChar);
			if(sep>0){
				MyTreeNode2 next = null;
				foreach(MyTreeNode2 mtn in theNodes){
					if((mtn.Tag as string) == evName.Substring(0,sep)){
						next = mtn;
						break;
					}
				}
				if(next == null){
					next = new MyTreeNode2(evName.Substring(0,sep));
					next.IsFolder = true;
					theNodes.Add(next);
				}
				addHandlerEventsToTreeRecursive(next.Nodes, evName.Substring(sep+1));
			}else{
				MyTreeNode2 newhandlerEvent = new MyTreeNode2(evName);
				newhandlerEvent.IsFolder=false;
				theNodes.Add(newhandlerEvent);
			}
		}				
		
		
		
		// Sets the attribute to the given value on all tree nodes in the document
		public void setAttributeForAll(System.Xml.XmlDocument _doc, string attribute, string val)
		{
			// First all Child-elements
			System.Xml.XmlNodeList nl1 = _doc.SelectNodes("//Child-TreeNode");
			// Child and Parent nodes get the attribute created
			// when it is missing.
			for(int i = 0; i < nl1.Count; i++) 
			{
				((System.Xml.XmlElement)nl1.Item(i)).SetAttribute(attribute, val);
			}
			
			// Then all Parent-elements
			nl1 = _doc.SelectNodes("//Parent-TreeNode");
			for(int i = 0; i < nl1.Count; i++) 
			{
				// For Parent elements, an existing attribute is updated in place and a missing one
				// is created with the value.
				System.Xml.XmlNode n = nl1.Item(i);
				if(n.Attributes.GetNamedItem(attribute) == null){
					System.Xml.XmlNode defVis= _doc.CreateAttribute(attribute);
					defVis.Value = val;
					n.Attributes.SetNamedItem(defVis);
				}else
					n.Attributes.GetNamedItem(attribute).Value = val;
			}
		}

		public void IsDefaultEvent(string stringToTest)
		{
		}

	}
}
