using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SAPSMenuItemsLib
{
	/// <summary>
	/// One menu item as stored in a menu file: its text, the simulator parameter, how it is
	/// activated, its category, an optional tag and its sub items.
	/// </summary>
	public class MenuItemMemento
	{
		public string Text = "";
		public string ParameterName = "";
		public ActionType ActionActivationType = ActionType.ACTION;
		public ItemCategory Category = ItemCategory.NONE;
		public string CustomActivateString = "";
		public string CustomDeactivateString = "";
		public bool IsHeading;
		public object Tag;
		public List<MenuItemMemento> Items = new List<MenuItemMemento>();
	}

	/// <summary>
	/// Reads the manikin event menus. Each menu is a file "&lt;menu name&gt;.xml" in MenuFolder
	/// (the "Menus" folder beside the program), holding a list of MenuItemMemento written with
	/// XmlSerializer. A missing or unreadable file gives an empty menu. Texts are translated with
	/// SapsCommonResources.Translator when asked to.
	/// </summary>
	public class SapsMenuSerialization
	{
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<MenuItemMemento>));

		public SapsMenuSerialization()
		{
			MenuFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Menus");
		}

		public string MenuFolder { get; set; }

		public List<MenuItemMemento> readMenu(string menuName)
		{
			string path = Path.Combine(MenuFolder, menuName + ".xml");
			if (!File.Exists(path))
			{
				return new List<MenuItemMemento>();
			}
			try
			{
				using (FileStream stream = File.OpenRead(path))
				{
					return (List<MenuItemMemento>)serializer.Deserialize(stream) ?? new List<MenuItemMemento>();
				}
			}
			catch (InvalidOperationException)
			{
				return new List<MenuItemMemento>();
			}
		}

		/// <summary>
		/// Fills menu with the items of the named menu file; translate says whether the texts go
		/// through Translate.
		/// </summary>
		public void deserializeMenu(ref ContextMenuStrip menu, string menuName, bool translate)
		{
			addItems(menu.Items, readMenu(menuName), translate);
		}

		/// <summary>
		/// Adds the items of the named auto-action menu file to mementoList.
		/// </summary>
		public void appendDeserializedAutoMenu(ref List<MenuItemMemento> mementoList, string menuName)
		{
			mementoList.AddRange(readMenu(menuName));
		}

		/// <summary>
		/// Fills menu with the given items (translated).
		/// </summary>
		public void CreateDeserializedAutoMenu(ref ContextMenuStrip menu, List<MenuItemMemento> mementoList)
		{
			addItems(menu.Items, mementoList, true);
		}

		private void addItems(ToolStripItemCollection target, List<MenuItemMemento> items, bool translate)
		{
			foreach (MenuItemMemento m in items)
			{
				SAPSToolStripMenuItemBase item;
				if (m.IsHeading)
				{
					item = new SAPSHeadingMenuItem();
				}
				else if (m.Items.Count > 0)
				{
					item = new SAPSPopupMenuItem();
				}
				else
				{
					item = new SAPSToolStripMenuItemBase();
				}
				item.Text = translate ? SapsCommonResources.Translator.gettextTranslate(m.Text, false) : m.Text;
				item.ParameterName = m.ParameterName;
				item.ActionActivationType = m.ActionActivationType;
				item.Category = m.Category;
				item.CustomActivateString = m.CustomActivateString;
				item.CustomDeactivateString = m.CustomDeactivateString;
				item.Tag = m.Tag;
				if (m.Items.Count > 0)
				{
					addItems(item.DropDown.Items, m.Items, translate);
				}
				target.Add(item);
			}
		}
	}
}
