/*
 * Borderless popup holding one text box for renaming an item. SetText records the old name, and
 * pressing Enter or leaving the box with text that differs from it raises NameFinished(oldName,
 * newText). Unchanged text raises nothing and only hides the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
	public class FrameNameWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox frameName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public delegate void NameChangedEventHandler( string oldName, string newName );
		public event NameChangedEventHandler NameFinished;
		
		private string oldName;
		/// <summary>
		/// Set once Enter has raised NameFinished, so a LostFocus that follows does not raise it a
		/// second time; LostFocus then clears it again.
		/// </summary>
		private bool enterPressedFlag;
		public FrameNameWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();

			enterPressedFlag = false;
			frameName.Focus();
			frameName.LostFocus += new EventHandler(OnTextBoxLostFocus);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			this.frameName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
            this.frameName.Dock = DockStyle.Fill;
            this.frameName.Location = new System.Drawing.Point(0, 0);
			this.frameName.Name = "frameName";
			this.frameName.Size = new System.Drawing.Size(292, 20);
			this.frameName.TabIndex = 0;
			this.frameName.SizeChanged += new EventHandler(frameName_SizeChanged);
			this.frameName.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);

			// 
			// FrameNameWindow
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 20);
			this.Controls.Add(this.frameName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrameNameWindow";
			this.ShowInTaskbar = false;
			this.Text = "FrameNameWindow";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				string a = oldName;
				if(this.frameName.Text.Equals(a))
				{
					Hide();
					return;
				}
				enterPressedFlag = true;
				endThis();
			}
		}
		private void OnTextBoxLostFocus(object sender, System.EventArgs e)
		{
			string a = oldName;
			if(this.frameName.Text.Equals(a))
			{
				Hide();
				return;
			}
			if(!(enterPressedFlag))
			{
				endThis();
				enterPressedFlag = false;
			}
			else
				enterPressedFlag = false;
		}
		
		protected void endThis()
		{			
			// With no subscribers the edited name is dropped without notice.
			if(NameFinished!=null)
				NameFinished(oldName, this.frameName.Text);
		}

		public void SetText(string s)
		{
			this.oldName = s;
			frameName.Text = s;
		}

		public string GetText()
		{
			// Any \n characters are removed from the returned text.
			return this.frameName.Text.Replace("\n", "");
		}
        
		public void SelectAll()
		{
			this.frameName.SelectAll();
		}

        public void FocusTextBox()
        {
            this.frameName.Focus();
        }

		private void frameName_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the borderless window exactly as tall as the docked text box whenever the
			// box's height changes.
			this.Height  = this.frameName.Height;
			this.Invalidate();
		}
	}
}
