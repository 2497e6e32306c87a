/*
 * Extends TreeNode with folder, hidden, system, handler and encrypted flags, a sender ID and a
 * barcode. Setting the folder, hidden or system flag recomputes the node's image indices. Text
 * holds the translated label, while Tag keeps the raw name used for paths and lookups. Nodes can
 * be read from XML, serialized with their children, and cloned with all custom fields.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.Serialization;
using System.Drawing;

namespace SimMan
{
    [Serializable]
    public class MyTreeNode2 : System.Windows.Forms.TreeNode, ISerializable
	{
		private string barcode = "";
		private string senderID = "";
		private bool isHidden = false;
		private bool isSystem = false;
		private bool isFolder = false;

	    public void setSenderID(string sID)
	    {
	        this.senderID = sID;
	    }

	    public string getSenderID()
	    {
	        return this.senderID;
	    }
		public bool IsHidden
		{
			get {return isHidden;}
			set 
			{
				isHidden = value;
				setImageIndexFromBools();
			}
		}
		public bool IsSystemEvent
		{
			get {return isSystem;}
			set 
			{
				isSystem = value;
				setImageIndexFromBools();
			}
		}
		public bool IsFolder
		{
			get {return isFolder;}
			set 
			{
				isFolder = value;
				setImageIndexFromBools();
			}
		}
		public bool IsHandler
		{
			get;
            set;
		}

		public bool IsEncrypted
		{
			get;
			set;
		}

		/// <summary>
		/// Treats the flags as bits, hidden 1, system 2, folder 4, with the selected image 8
		/// higher: a hidden folder gets image 5 and selected image 13, so the image list needs
		/// indices 0 to 15.
		/// </summary>
		private void setImageIndexFromBools()
		{
			int ind = 0;
			if (isHidden) 
			{
				ind ++;
			}
			if (isSystem) 
			{
				ind += 2;
			}
			if (isFolder)
			{
				ind += 4;
			}
			this.ImageIndex = ind;
            this.SelectedImageIndex = ind + 8;
		}



		public MyTreeNode2()
		{
			this.NodeFont = new Font("tahoma", 9, FontStyle.Regular);
		}
		public MyTreeNode2(string text)
            : this(text, false, true) { }
        public MyTreeNode2(string text, bool isEncrypted)
            : this(text, isEncrypted, true) { }
        /// <summary>
        /// Tag always keeps the raw text even when Text is translated, which lets GetFullPath and
        /// setSelectedNodeFromPath work regardless of language.
        /// </summary>
        public MyTreeNode2(string text, bool isEncrypted, bool doTranslate)
		{
			this.NodeFont = new Font("tahoma", 9, FontStyle.Regular);
			this.IsEncrypted = isEncrypted;

			this.Text = doTranslate ? Params.resTranslate(text) : text;
			this.Tag = text;
		}
		public string Barcode 
		{
			get { return barcode;}
			set { barcode = value;}
		}

		public string GetXmlDescription()
		{
			TreeViewUtils tvu = new TreeViewUtils();
			tvu.setMenuType("NOT");
			XmlNode xn = tvu.createXMLTree(null, this);
			return xn.InnerXml;
		}


		public void loadFromXml(string _xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(_xml);
			// Reads the name into Tag and translates it into Text. Missing IsFolder or IsHidden
			// attributes read as empty strings and so count as false. Child elements are then
			// loaded under this node.
			this.Tag = doc.DocumentElement.GetAttribute("name");
			this.Text = Params.resTranslate(this.Tag as string);
			string folder = doc.DocumentElement.GetAttribute("IsFolder");
			if (folder != null && folder.Equals("True"))
				this.IsFolder = true;
			else
				this.IsFolder = false;
			string hidden = doc.DocumentElement.GetAttribute("IsHidden");
			if (hidden != null && hidden.Equals("True"))
				this.IsHidden = true;
			else
				this.IsHidden = false;

			this.senderID = doc.DocumentElement.GetAttribute("SndId");
			if (senderID == null) this.senderID = "";

			// everything that's in a menu file is assumed to be non-system
			this.IsSystemEvent = false;

			TreeViewUtils tvu = new TreeViewUtils();
			tvu.loadFromXMLFileRecursive(doc.DocumentElement.ChildNodes, this);
		}

		/// <summary>
		/// Restores only the values written by GetObjectData; Tag, sender ID, IsHandler and
		/// IsEncrypted keep their defaults. Every stored child must be a MyTreeNode2.
		/// </summary>
		public MyTreeNode2(SerializationInfo info, StreamingContext context)
		{
			ArrayList nodes = (ArrayList)info.GetValue("Nodes", typeof(ArrayList));
			foreach (MyTreeNode2 node in nodes)
				this.Nodes.Add(node);
			Text = info.GetString("Text");
			IsFolder = info.GetBoolean("IsFolder");
			IsSystemEvent = info.GetBoolean("IsSystemEvent");
			IsHidden = info.GetBoolean("IsHidden");
			Barcode = info.GetString("Barcode");
			this.setImageIndexFromBools();
		}

		public override Object Clone()
		{
			// The custom fields are copied after the base clone, and the image indices are
			// recomputed from the copied flags.
			MyTreeNode2 deepCopiedNode = (MyTreeNode2)base.Clone();
			deepCopiedNode.IsFolder = this.IsFolder;
			deepCopiedNode.IsHidden = this.IsHidden;
			deepCopiedNode.IsSystemEvent = this.IsSystemEvent;
			deepCopiedNode.setImageIndexFromBools();
			deepCopiedNode.Barcode = this.Barcode;
			deepCopiedNode.senderID = this.senderID;
			deepCopiedNode.IsHandler = this.IsHandler;
			deepCopiedNode.IsEncrypted = this.IsEncrypted;
			return deepCopiedNode;
		}

		/// <summary>
		/// Writes the keys read by the serialization constructor, with the children as an ArrayList
		/// of nodes.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
				info.AddValue("IsHidden", this.IsHidden);
				info.AddValue("IsFolder", this.IsFolder);
				info.AddValue("IsSystemEvent", this.IsSystemEvent);
				info.AddValue("Text", this.Text);
				info.AddValue("Barcode", this.Barcode);
				
				ArrayList nodes = new ArrayList();
				foreach (MyTreeNode2 node in Nodes)
					nodes.Add(node);
				info.AddValue("Nodes", nodes);
		}
	}
}
