/*
 * Provides a base dialog for editing one scenario element. Subclasses fill contentPanel and
 * override the virtual hooks for attributes, identification, code and the unified-format writers.
 * This form supplies the OK, Cancel and Test buttons and an optional "perform when" group with a
 * minute/second delay. OK, Cancel, Test and window closing all go through OnOKCancelClicked, which
 * sets killDialog before calling onExit or onCancel. Validation can call InvalidExit to clear the
 * flag and keep the dialog open. AdjustLayout moves the content to an 8-pixel margin and sizes the
 * form around the content and the bottom row.
 */
using SimMan;
using Zalrevel.ScenarioFileLib;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SimMan
{
	public class ScenarioElement : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		protected System.Windows.Forms.Panel contentPanel;
		protected System.Windows.Forms.Panel bottomPanel;
		/// <summary>
		/// Set true at the start of each button handling; InvalidExit sets it false so that onExit
		/// leaves DialogResult unset.
		/// </summary>
		bool killDialog;
		protected System.Windows.Forms.Panel performWhenPanel;
		protected System.Windows.Forms.GroupBox grpPerformWhen;
		protected System.Windows.Forms.RadioButton occursButton;
		protected System.Windows.Forms.RadioButton notOccursButton;
		protected System.Windows.Forms.RadioButton neverOccursButton;
		protected FormattedNumericUpDown secondUpDown;
		protected FormattedNumericUpDown minuteUpDown;
		protected System.Windows.Forms.Label secondLabel;
		protected System.Windows.Forms.Label minuteLabel;
		protected string theCancelAttributes;
		public System.Windows.Forms.Button testButton;
		protected System.Windows.Forms.Panel OKCancelPanel;
		private System.Windows.Forms.Panel testPanel;
		private System.Windows.Forms.Label padding1;
		protected System.Windows.Forms.Button OKButton;
		protected System.Windows.Forms.Button theCancelButton;
		protected bool isEventTypeElement;
		/// <summary>
		/// Kept as fields so onExit can detach the same delegate from Closed before accepting.
		/// </summary>
		private event System.EventHandler OKCancelListener;
		private event System.EventHandler WindowCloseListener;

		public bool IsNotOccurred
		{
			get
			{
				return this.notOccursButton.Checked;
			}
			set
			{
				notOccursButton.Checked = value;
			}
		}

		public bool IsNeverOccurred
		{
			get
			{
				return this.neverOccursButton.Checked;
			}
			set
			{
				this.neverOccursButton.Checked = value;
			}
		}

		public int NotOccurredTimeSeconds
		{
			get
			{
				return (Int32)this.secondUpDown.Value;
			}
			set
			{
				// Only the remainder modulo 60 is stored, so 125 becomes 5 and minutes are not
				// carried. For non-negative input this fits the 0–59 range set in
				// InitializeComponent.
				this.secondUpDown.Value = value % 60;
			}
		}

		public int NotOccurredTimeMinutes
		{
			get
			{
				return (Int32)this.minuteUpDown.Value;
			}
			set
			{
				// The upper bound is 999 from InitializeComponent.
				this.minuteUpDown.Value = value;
			}
		}

		public bool IsEventType { get { return isEventType(); } }

		public ScenarioElement()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it attaches to the buttons that method
			// creates.
			InitializeEventHandlers();
			TranslateGUIStrings();
			Font = new Font("Tahoma", 9f);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Event Handlers
		private void InitializeEventHandlers()
		{
			OKCancelListener = new EventHandler(OnOKCancelClicked);
			WindowCloseListener = new EventHandler(OnWindowClosing);
			OKButton.Click += OKCancelListener;
			theCancelButton.Click += OKCancelListener;
			testButton.Click += OKCancelListener;
			Closed += WindowCloseListener;
			// KeyPreview lets the form see keys before the focused control; F1 is then marked
			// handled.
			KeyDown += new KeyEventHandler(KeyDownHandler);
			KeyPreview = true;
		}

		private void KeyDownHandler(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.F1))
			{
				e.Handled = true;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ScenarioElement));
			this.theCancelButton = new System.Windows.Forms.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.testPanel = new System.Windows.Forms.Panel();
			this.testButton = new System.Windows.Forms.Button();
			this.OKCancelPanel = new System.Windows.Forms.Panel();
			this.OKButton = new System.Windows.Forms.Button();
			this.padding1 = new System.Windows.Forms.Label();
			this.performWhenPanel = new System.Windows.Forms.Panel();
			this.grpPerformWhen = new System.Windows.Forms.GroupBox();
			this.secondLabel = new System.Windows.Forms.Label();
			this.secondUpDown = new FormattedNumericUpDown();
			this.minuteLabel = new System.Windows.Forms.Label();
			this.minuteUpDown = new FormattedNumericUpDown();
			this.neverOccursButton = new System.Windows.Forms.RadioButton();
			this.notOccursButton = new System.Windows.Forms.RadioButton();
			this.occursButton = new System.Windows.Forms.RadioButton();
			this.bottomPanel.SuspendLayout();
			this.testPanel.SuspendLayout();
			this.OKCancelPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// theCancelButton
			// 
			this.theCancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.theCancelButton, "theCancelButton");
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.UseVisualStyleBackColor = false;
			//
			// contentPanel
			//
			resources.ApplyResources(this.contentPanel, "contentPanel");
			this.contentPanel.Name = "contentPanel";
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.testPanel);
			this.bottomPanel.Controls.Add(this.OKCancelPanel);
			this.bottomPanel.Controls.Add(this.performWhenPanel);
			resources.ApplyResources(this.bottomPanel, "bottomPanel");
			this.bottomPanel.Name = "bottomPanel";
			// 
			// testPanel
			// 
			this.testPanel.Controls.Add(this.testButton);
			resources.ApplyResources(this.testPanel, "testPanel");
			this.testPanel.Name = "testPanel";
			// 
			// testButton
			// 
			resources.ApplyResources(this.testButton, "testButton");
			this.testButton.Name = "testButton";
			// 
			// OKCancelPanel
			// 
			this.OKCancelPanel.Controls.Add(this.OKButton);
			this.OKCancelPanel.Controls.Add(this.padding1);
			this.OKCancelPanel.Controls.Add(this.theCancelButton);
			resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
			this.OKCancelPanel.Name = "OKCancelPanel";
			//
			// OKButton
			//
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = false;
			// 
			// padding1
			// 
			resources.ApplyResources(this.padding1, "padding1");
			this.padding1.Name = "padding1";
			// 
			// performWhenPanel
			//
			this.performWhenPanel.Controls.Add(this.grpPerformWhen);
			resources.ApplyResources(this.performWhenPanel, "performWhenPanel");
			this.performWhenPanel.Name = "performWhenPanel";
			//
			// grpPerformWhen
			//
			this.grpPerformWhen.Controls.Add(this.secondLabel);
			this.grpPerformWhen.Controls.Add(this.secondUpDown);
			this.grpPerformWhen.Controls.Add(this.minuteLabel);
			this.grpPerformWhen.Controls.Add(this.minuteUpDown);
			this.grpPerformWhen.Controls.Add(this.neverOccursButton);
			this.grpPerformWhen.Controls.Add(this.notOccursButton);
			this.grpPerformWhen.Controls.Add(this.occursButton);
			resources.ApplyResources(this.grpPerformWhen, "grpPerformWhen");
			this.grpPerformWhen.Name = "grpPerformWhen";
			this.grpPerformWhen.TabStop = false;
			//
			// secondLabel
			//
			resources.ApplyResources(this.secondLabel, "secondLabel");
			this.secondLabel.Name = "secondLabel";
			//
			// secondUpDown
			//
			resources.ApplyResources(this.secondUpDown, "secondUpDown");
			this.secondUpDown.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
			this.secondUpDown.Name = "secondUpDown";
			//
			// minuteLabel
			//
			resources.ApplyResources(this.minuteLabel, "minuteLabel");
			this.minuteLabel.Name = "minuteLabel";
			//
			// minuteUpDown
			//
			resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
			this.minuteUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.minuteUpDown.Name = "minuteUpDown";
			//
			// neverOccursButton
			//
			resources.ApplyResources(this.neverOccursButton, "neverOccursButton");
			this.neverOccursButton.Name = "neverOccursButton";
			this.neverOccursButton.CheckedChanged += new System.EventHandler(this.OnNotOccursCheckChanged);
			//
			// notOccursButton
			//
			resources.ApplyResources(this.notOccursButton, "notOccursButton");
			this.notOccursButton.Name = "notOccursButton";
			this.notOccursButton.CheckedChanged += new System.EventHandler(this.OnNotOccursCheckChanged);
			// 
			// occursButton
			// 
			this.occursButton.Checked = true;
			resources.ApplyResources(this.occursButton, "occursButton");
			this.occursButton.Name = "occursButton";
			this.occursButton.TabStop = true;
			this.occursButton.CheckedChanged += new System.EventHandler(this.OnNotOccursCheckChanged);
			// 
			// ScenarioElement
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			this.CancelButton = this.theCancelButton;
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScenarioElement";
			this.ShowInTaskbar = false;
			this.bottomPanel.ResumeLayout(false);
			this.testPanel.ResumeLayout(false);
			this.OKCancelPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Other helper methods
		protected void InvalidExit(string msg)
		{
			// Clearing the flag after the message means the pending onExit does not set
			// DialogResult, so the user can correct the value.
			System.Windows.Forms.MessageBox.Show(this, msg, Params.resTranslate("Invalid value"), System.Windows.Forms.MessageBoxButtons.OK);
			killDialog = false;
		}

		protected void InvalidExit(string msg, string caption)
		{
			System.Windows.Forms.MessageBox.Show(this, msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
			killDialog = false;
		}

		//A clean exit
		protected void fireOK()
		{
			// Runs the same path as a real OK click, including onExit and its killDialog check.
			OnOKCancelClicked(OKButton,new EventArgs());
		}

		protected void fireCancel()
		{
			OnOKCancelClicked(theCancelButton,new EventArgs());
		}
		#endregion

		#region Event Response methods
		private void OnWindowClosing(object sender, EventArgs e)
		{
			// Closing the window counts as Cancel. onExit unhooks this listener before accepting,
			// so a close after OK does not also run onCancel.
			OnOKCancelClicked(theCancelButton,e);
		}

		//handle a button click event
		private void OnOKCancelClicked(object sender, EventArgs e)
		{
			// Reset on each click so that an earlier InvalidExit does not block this one.
			killDialog = true;
			if(sender == OKButton)
			{
				onExit();
			}
			else if(sender == theCancelButton)
			{
				onCancel();
				if (killDialog)
					this.DialogResult = DialogResult.Cancel;
			}
			else if(sender == testButton)
			{
				// The Test button sends data only when a top-level window titled DEBUGGER is
				// found; a handle of 0 means none, and nothing is sent.
				int handle = Win32.FindWindow(null, "DEBUGGER");
				if (handle != 0)
				{
					Win32.COPYDATASTRUCT ident;
					Win32.COPYDATASTRUCT attr;
					Win32.COPYDATASTRUCT code;
					ident = new Win32.COPYDATASTRUCT();
					attr = new Win32.COPYDATASTRUCT();
					code = new Win32.COPYDATASTRUCT();
					String identification = getIdentification();
					String allAttributes = getAttributes();
					String allCode = getAssociatedCode();
					// dwData tags each payload: 2 for identification, 1 for attributes and 3 for
					// code. Each is an ANSI copy whose cbData is three times its character count.
					ident.dwData = (IntPtr)2;
					ident.cbData = identification.Length * 3;
					ident.lpData = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(identification);
					attr.dwData = (IntPtr)1;
					attr.cbData = allAttributes.Length * 3;
					attr.lpData = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(allAttributes);
					code.dwData = (IntPtr)3;
					code.cbData = allCode.Length * 3;
					code.lpData = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(allCode);
					// wParam carries this form's handle. The sends are synchronous, so the three
					// buffers are freed only after all sends return.
					IntPtr anIntPtr = this.Handle;
					Win32.SendMessage(handle, Win32.WM_COPYDATA, anIntPtr.ToInt32(), ref ident);
					Win32.SendMessage(handle, Win32.WM_COPYDATA, anIntPtr.ToInt32(), ref attr);
					Win32.SendMessage(handle, Win32.WM_COPYDATA, anIntPtr.ToInt32(), ref code);
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ident.lpData);
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(attr.lpData);
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(code.lpData);
				}
			}
		}

		private void OnNotOccursCheckChanged(object sender, EventArgs e)
		{
			// All three radio buttons share this handler, so any change enables the delay fields
			// only for "not occurs until".
			if (notOccursButton.Checked)
			{
				minuteUpDown.Enabled = true;
				secondUpDown.Enabled = true;
			}
			else
			{
				minuteUpDown.Enabled = false;
				secondUpDown.Enabled = false;
			}
		}
		#endregion

		#region Public methods
		protected virtual void AdjustLayout()
		{
			// True for non-event elements; scenario mode forces it true as well.
			bool isOkTypeEventElement = !isEventType();

			// Both panels plus the bottom panel's side padding; each hidden panel is subtracted
			// below.
			int bottomWidth = performWhenPanel.Width + OKCancelPanel.Width +
			  bottomPanel.DockPadding.Left + bottomPanel.DockPadding.Right;

			if (RuntimeModeController.IsScenarioMode())
			{
				performWhenPanel.Visible = false;
				isOkTypeEventElement = true;
				bottomWidth -= performWhenPanel.Width;
			}
			else
			{
				BackColor = Color.Silver;
				if (!isEventType())
				{
					performWhenPanel.Visible = false;
					// When the group is hidden outside scenario mode, 4 more pixels are removed
					// with it.
					bottomWidth -= (performWhenPanel.Width + 4); 
				}
			}

			if (isOkTypeEventElement)
			{
				// Without the group, the bottom panel shrinks to the OK/Cancel panel's height plus
				// its vertical padding.
				bottomPanel.Height = OKCancelPanel.Height + bottomPanel.DockPadding.Bottom + bottomPanel.DockPadding.Top;
			}

			//Find the top left control
			int minx = contentPanel.Width;
			// Starts at the panel size and 0 so that any child narrows the bounds. With no
			// children, maxx ends at 8 minus the panel width, and the bottom row sets the width.
			int miny = contentPanel.Height;
			int maxx = 0;
			int maxy = 0;
			foreach (Control childControl in contentPanel.Controls)
			{
				if (childControl.Left < minx)
					minx = childControl.Left;
				if (childControl.Top < miny)
					miny = childControl.Top;
				if (childControl.Right > maxx)
					maxx = childControl.Right;
				if (childControl.Bottom > maxy)
					maxy = childControl.Bottom;
			}

			// Children spanning x from 20 to 220 give adjustX = -12, moving the leftmost to 8 and
			// making maxx 208.
			int adjustX = 8 - minx;
			int adjustY = 8 - miny;

			foreach (Control childControl in contentPanel.Controls)
			{
				childControl.Left = childControl.Left + adjustX;
				childControl.Top = childControl.Top + adjustY;
			}

			maxx += adjustX;
			maxy += adjustY;

			// Client width is the wider of the content's right edge plus contentPanel's right
			// padding and the bottom row, plus the form's side padding.
			int width = DockPadding.Left + DockPadding.Right;

			//Find the right bottom control
			if (maxx + contentPanel.DockPadding.Right < bottomWidth)
				width += bottomWidth;
			else
				width += maxx + contentPanel.DockPadding.Right;

			// Height adds 16 pixels below the content's lowest edge before the bottom panel.
			int height = DockPadding.Top + DockPadding.Bottom + maxy + 16 + bottomPanel.Height;
			ClientSize = new Size(width, height);
		}

		//Must be invoked from subclasses, call from the creating class
		public virtual bool isEventType()
		{
			// A false result hides the "perform when" group in AdjustLayout unless a subclass
			// overrides this.
			return false;			
		}

		public virtual void UnPackAttributes(string attributes)
		{
		}

		//Must be filled in in subclasses
		public virtual void setAttributes()
		{
		}

		//Must be filled in in subclasses at least if they are showboxable
		public virtual string getAttributes()
		{
			// The Test button sends these strings unchanged, so an element without overrides sends
			// empty payloads.
			return "";
		}

		//Must be filled in in subclasses at least if they are showboxable
		public virtual string getAssociatedCode()
		{
			return "";
		}

		//Must be filled in in subclasses at least if they are showboxable
		public virtual string getIdentification()
		{
			return "";
		}
		#endregion

		protected virtual void onCancel()
		{
			// Setting DialogResult on a modal form closes it.
			DialogResult = DialogResult.Cancel;
		}

		public virtual void onExit()
		{
			// Accepts only if no validation cleared killDialog. Closed is detached first so that
			// closing after OK does not take the Cancel path.
			if (killDialog)
			{
				this.Closed -= WindowCloseListener;
				this.DialogResult = DialogResult.OK;
			}
		}

		public virtual void showThis(ScenEdit owner)
		{
			// Modal, with the editor as owner; it returns once DialogResult is set.
			ShowDialog(owner);
		}

		public virtual void writeToUnifiedFormat(ResponseGroupType responseGroup)
		{
		}

		//This function will return the "empty" condition. The condition's parent will interpret this, and check against it.
		public virtual IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			// The base returns null.
			return null;
		}

		private void TranslateGUIStrings()
		{
			this.OKButton.Text = Params.resTranslate("labelOkText");
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");
			this.grpPerformWhen.Text = Params.resTranslate("performActionsWhenEventText");
			this.occursButton.Text = Params.resTranslate("occursText");
			this.notOccursButton.Text = Params.resTranslate("notOccursUntilText");
			this.neverOccursButton.Text = Params.resTranslate("neverOccursText");
			this.minuteLabel.Text = Params.resTranslate("minuteText");
			this.secondLabel.Text = Params.resTranslate("secText");
		}

		//wash path for translation
		public string TranslatePath(string path)
		{
			// Each segment between platform separators is translated separately and then rejoined,
			// so "a\b" becomes the translation of "a", a separator, then the translation of "b".
			// Empty segments from doubled separators are passed to translation as well.
			string[] aPSplitPath = path.Split(System.IO.Path.DirectorySeparatorChar);
			List<string> aPNewPath = new List<string>();
			foreach (var pathPart in aPSplitPath)
			{
				aPNewPath.Add(Params.resTranslate(pathPart));
			}
			return string.Join(Path.DirectorySeparatorChar.ToString(), aPNewPath.ToArray());
		}
	}
}
