using System;
using System.Drawing;
using System.Windows.Forms;

namespace SAPSMenuItemsLib
{
	/// <summary>
	/// How a simulator action of a menu item is switched: a single action, or a pair of states
	/// (on/off, start/stop, increase/decrease, add/remove, or two custom texts).
	/// </summary>
	public enum ActionType
	{
		ACTION,
		ON_OFF,
		START_STOP,
		INC_DEC,
		ADD_REMOVE,
		CUSTOM
	}

	/// <summary>
	/// Group a menu item belongs to; headings and submenus use it to decide what to show.
	/// </summary>
	public enum ItemCategory
	{
		NONE,
		AIRWAY,
		BREATHING,
		CIRCULATION,
		CPR,
		MEDICATION,
		OTHER
	}

	/// <summary>
	/// Menu item of the manikin event menus: a ToolStripMenuItem that carries the simulator
	/// parameter it stands for, its category and how it is activated.
	/// </summary>
	public class SAPSToolStripMenuItemBase : ToolStripMenuItem
	{
		private string parameterName = "";
		private ActionType actionActivationType = ActionType.ACTION;
		private ItemCategory category = ItemCategory.NONE;
		private string customActivateString = "";
		private string customDeactivateString = "";

		public SAPSToolStripMenuItemBase()
		{
		}

		public string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value ?? ""; }
		}

		public ActionType ActionActivationType
		{
			get { return actionActivationType; }
			set { actionActivationType = value; }
		}

		public ItemCategory Category
		{
			get { return category; }
			set { category = value; }
		}

		/// <summary>
		/// Text key of the activating state when ActionActivationType is CUSTOM.
		/// </summary>
		public string CustomActivateString
		{
			get { return customActivateString; }
			set { customActivateString = value ?? ""; }
		}

		/// <summary>
		/// Text key of the deactivating state when ActionActivationType is CUSTOM.
		/// </summary>
		public string CustomDeactivateString
		{
			get { return customDeactivateString; }
			set { customDeactivateString = value ?? ""; }
		}
	}

	/// <summary>
	/// A heading line in a menu: drawn bold on a darker band and not clickable.
	/// </summary>
	public class SAPSHeadingMenuItem : SAPSToolStripMenuItemBase
	{
		public SAPSHeadingMenuItem()
		{
			Enabled = false;
			BackColor = SystemColors.ControlDark;
			ForeColor = SystemColors.ControlLightLight;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(Point.Empty, Size);
			using (SolidBrush back = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(back, r);
			}
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, Text, bold, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}

	/// <summary>
	/// A menu item that opens a submenu of further items.
	/// </summary>
	public class SAPSPopupMenuItem : SAPSToolStripMenuItemBase
	{
		public SAPSPopupMenuItem()
		{
			DropDown = new ContextMenuStrip();
			DropDown.OwnerItem = this;
		}
	}

	/// <summary>
	/// Renderer of the manikin menus; ArrowHeight 0 hides the submenu arrows.
	/// </summary>
	public class SAPSMenuRenderer : ToolStripProfessionalRenderer
	{
		private int arrowHeight = 8;

		public int ArrowHeight
		{
			get { return arrowHeight; }
			set { arrowHeight = value; }
		}

		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
		{
			if (arrowHeight > 0)
			{
				base.OnRenderArrow(e);
			}
		}
	}
}
