/*
 * Offers two choices as buttons in a context menu strip drawn over a borderless form. Clicking
 * either button sets its matching public flag and sets DialogResult to OK, so a caller showing the
 * form modally can read startTitle1 or startTitle2 after it closes. The menu is built in the
 * constructor, not in InitializeComponent, and appears only when the form paints, which also sizes
 * the form to the menu.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for miniMenu.
	/// </summary>
	public class miniMenu : System.Windows.Forms.Form{

		#region Member variables
		private ContextMenuStrip menu;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The first and second buttons set these to true; nothing here resets them, so they stay
		/// set for the life of the form.
		/// </summary>
		public bool startTitle1;
		public bool startTitle2;
		#endregion

		#region Getters/setters

		public miniMenu(string title1, string title2, string toolTipTitle1, string toolTipTitle2){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			menu = new ContextMenuStrip();

			// Each title is padded with two spaces on each side, and a null tool tip leaves the
			// button without one.
			ToolStripButton tStrip = new ToolStripButton("  " + title1 + "  ");
			if (toolTipTitle1 != null) {
				tStrip.ToolTipText = toolTipTitle1;
			}
			tStrip.Click += new EventHandler(button1_Click);
			menu.Items.Add(tStrip);

			ToolStripButton tStrip2 = new ToolStripButton("  " + title2 + "  ");
			if (toolTipTitle2 != null) {
				tStrip2.ToolTipText = toolTipTitle2;
			}
			tStrip2.Click += new EventHandler(button2_Click);
			menu.Font = this.Font;
			menu.Items.Add(tStrip2);

		}

		/// <summary>
		/// Constructor without tool tips.
		/// </summary>
		public miniMenu(string title1, string title2)
			: this(title1, title2, null, null) {
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e) {
			this.startTitle1 = true;
			this.DialogResult = DialogResult.OK;
		}
		private void button2_Click(object sender, System.EventArgs e) {
			this.startTitle2 = true;
			this.DialogResult = DialogResult.OK;
		}

		private void miniMenu_Paint(object sender, System.Windows.Forms.PaintEventArgs e){
			// Each paint re-shows the menu at the form's top-left corner and then matches the
			// form's width and height to the menu.
			menu.Show(this, 0, 0);
			this.Width = menu.Width;
			this.Height = menu.Height;
		}

		private void miniMenu_MouseLeave(object sender, System.EventArgs e) {
			 menu.Font = new Font(menu.Font, FontStyle.Bold);
		}

		private void miniMenu_MouseEnter(object sender, System.EventArgs e) {
			menu.Font = new Font(menu.Font, FontStyle.Regular);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(miniMenu));
			this.SuspendLayout();
			// 
			// miniMenu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(190, 61);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.Name = "miniMenu";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.miniMenu_Paint);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
