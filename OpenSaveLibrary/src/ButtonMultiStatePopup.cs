using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenSaveLibrary
{
	/// <summary>
	/// How a ButtonMultiStatePopup reacts to a click.
	/// </summary>
	public enum Behaviours
	{
		/// <summary>A short click steps to the next state (when AllowToggle); holding the button
		/// for TimerDelay ms opens the list of states.</summary>
		MultiStates,
		/// <summary>Every click opens the list of states.</summary>
		OpenList
	}

	/// <summary>
	/// A button showing one of NumStates states (image and/or text of Buttons[State]) with a
	/// description under it. The states are picked from a popup row of buttons; picking one sets
	/// State and raises StateChanged. Buttons and ButtonTexts hold MaxStates entries, so callers
	/// may fill them before or after setting NumStates.
	/// </summary>
	public class ButtonMultiStatePopup : UserControl
	{
		public const int MaxStates = 10;

		public delegate void PopupEventHandler(Control sender, int state);
		public event PopupEventHandler StateChanged;

		private readonly ScaledImageButton mainButton = new ScaledImageButton();
		private readonly Label descriptionLabel = new Label();
		private readonly ScaledImageButton[] buttons = new ScaledImageButton[MaxStates];
		private readonly string[] buttonTexts = new string[MaxStates];
		private readonly Timer holdTimer = new Timer();
		private ToolStripDropDown popup;
		private int numStates = 0;
		private int state = 0;
		private bool popupOpenedByHold = false;

		public ButtonMultiStatePopup()
		{
			for (int i = 0; i < MaxStates; i++)
			{
				buttons[i] = new ScaledImageButton();
				buttons[i].Tag = i;
				buttons[i].Click += new EventHandler(popupButton_Click);
				buttonTexts[i] = "";
			}
			ItemWidth = 50;
			ButtonSize = new Size(16, 16);
			Behaviour = Behaviours.MultiStates;
			CloseOnPopupSelect = true;
			TimerDelay = 200;

			descriptionLabel.Dock = DockStyle.Bottom;
			descriptionLabel.Height = 16;
			descriptionLabel.TextAlign = ContentAlignment.MiddleCenter;
			mainButton.Dock = DockStyle.Fill;
			mainButton.MouseDown += new MouseEventHandler(mainButton_MouseDown);
			mainButton.MouseUp += new MouseEventHandler(mainButton_MouseUp);
			Controls.Add(mainButton);
			Controls.Add(descriptionLabel);

			holdTimer.Tick += new EventHandler(holdTimer_Tick);
		}

		public Behaviours Behaviour { get; set; }

		/// <summary>
		/// Whether a short click steps to the next state in MultiStates behaviour.
		/// </summary>
		public bool AllowToggle { get; set; }

		public bool CloseOnPopupSelect { get; set; }

		/// <summary>
		/// Milliseconds the button must be held before the list opens.
		/// </summary>
		public int TimerDelay { get; set; }

		/// <summary>
		/// Width of each button in the popup row.
		/// </summary>
		public int ItemWidth { get; set; }

		/// <summary>
		/// Size of the images on the buttons.
		/// </summary>
		public Size ButtonSize { get; set; }

		public string DescriptionText
		{
			get { return descriptionLabel.Text; }
			set
			{
				descriptionLabel.Text = value;
				descriptionLabel.Visible = !string.IsNullOrEmpty(value);
			}
		}

		public ScaledImageButton[] Buttons
		{
			get { return buttons; }
		}

		public string[] ButtonTexts
		{
			get { return buttonTexts; }
		}

		/// <summary>
		/// Number of states in use (0 to MaxStates); State is kept inside the range.
		/// </summary>
		public int NumStates
		{
			get { return numStates; }
			set
			{
				numStates = Math.Max(0, Math.Min(MaxStates, value));
				if (numStates > 0 && state >= numStates)
				{
					state = numStates - 1;
				}
				showState();
			}
		}

		/// <summary>
		/// The current state. Setting it shows the state and raises StateChanged when it changes;
		/// values outside 0..NumStates-1 are ignored once NumStates is set.
		/// </summary>
		public int State
		{
			get { return state; }
			set
			{
				if (value < 0 || (numStates > 0 && value >= numStates))
				{
					return;
				}
				bool changed = value != state;
				state = value;
				showState();
				if (changed && StateChanged != null)
				{
					StateChanged(this, state);
				}
			}
		}

		private void showState()
		{
			ScaledImageButton current = buttons[Math.Min(state, MaxStates - 1)];
			mainButton.ButtonImage = current.ButtonImage;
			mainButton.BackColor = current.BackColor;
			mainButton.Text = current.ButtonImage == null ? buttonTexts[Math.Min(state, MaxStates - 1)] : "";
		}

		private void mainButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || numStates == 0)
			{
				return;
			}
			popupOpenedByHold = false;
			if (Behaviour == Behaviours.OpenList || !AllowToggle)
			{
				openPopup();
			}
			else
			{
				holdTimer.Interval = Math.Max(1, TimerDelay);
				holdTimer.Start();
			}
		}

		private void mainButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (!holdTimer.Enabled)
			{
				return;
			}
			holdTimer.Stop();
			if (!popupOpenedByHold && numStates > 0)
			{
				State = (state + 1) % numStates;
			}
		}

		private void holdTimer_Tick(object sender, EventArgs e)
		{
			holdTimer.Stop();
			popupOpenedByHold = true;
			openPopup();
		}

		private void openPopup()
		{
			if (popup != null)
			{
				popup.Close();
			}
			popup = new ToolStripDropDown();
			popup.Padding = Padding.Empty;
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.AutoSize = true;
			row.WrapContents = false;
			row.Margin = Padding.Empty;
			for (int i = 0; i < numStates; i++)
			{
				ScaledImageButton b = buttons[i];
				b.Text = buttonTexts[i];
				b.Size = new Size(ItemWidth, Math.Max(ButtonSize.Height + 24, 40));
				b.FlatStyle = i == state ? FlatStyle.Flat : FlatStyle.Standard;
				row.Controls.Add(b);
			}
			ToolStripControlHost host = new ToolStripControlHost(row);
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			popup.Items.Add(host);
			popup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);
			popup.Show(mainButton, new Point(0, mainButton.Height));
		}

		private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// The state buttons are reused; take them out of the closed popup.
			ToolStripDropDown closed = (ToolStripDropDown)sender;
			foreach (ToolStripItem item in closed.Items)
			{
				ToolStripControlHost host = item as ToolStripControlHost;
				if (host != null)
				{
					host.Control.Controls.Clear();
				}
			}
		}

		private void popupButton_Click(object sender, EventArgs e)
		{
			State = (int)((Control)sender).Tag;
			if (CloseOnPopupSelect && popup != null)
			{
				popup.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				holdTimer.Dispose();
				if (popup != null)
				{
					popup.Dispose();
				}
				foreach (ScaledImageButton b in buttons)
				{
					b.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
