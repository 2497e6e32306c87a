using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Window listing the notifications a scenario conversion recorded (items converted with
	/// changes, items removed, manual work needed). The list shows one row per notification; the
	/// selected row's full description shows below it. Closing the window only hides it and hands
	/// it to the main form, so "show latest converter log" can bring it back.
	/// </summary>
	public class ConverterLog : System.Windows.Forms.Form
	{
		private ScenEdit mainApp;
		private ArrayList notifications = new ArrayList();
		private bool displayFrameNames = true;

		private ListBox notificationList;
		private TextBox descriptionBox;
		private Button closeButton;

		public ConverterLog(ScenEdit _mainApp)
		{
			mainApp = _mainApp;
			InitializeComponent();
		}

		/// <summary>
		/// Number of notifications recorded.
		/// </summary>
		public int Count
		{
			get { return notifications.Count; }
		}

		/// <summary>
		/// When false, rows show only the item description, without the frame name before it.
		/// </summary>
		public bool DisplayFrameNames
		{
			get { return displayFrameNames; }
			set
			{
				displayFrameNames = value;
				fillList();
			}
		}

		public void addNotificationItem(ConverterNotificationObject _item)
		{
			notifications.Add(_item);
			notificationList.Items.Add(rowText(_item));
		}

		private string rowText(ConverterNotificationObject _item)
		{
			string prefix = _item.Type == ConverterNotificationObject.NotificationTypes.ERROR ? "[!] " :
				_item.Type == ConverterNotificationObject.NotificationTypes.ALERT ? "[?] " : "";
			return prefix + _item.ToString(displayFrameNames);
		}

		private void fillList()
		{
			notificationList.Items.Clear();
			foreach (ConverterNotificationObject item in notifications)
			{
				notificationList.Items.Add(rowText(item));
			}
		}

		private void InitializeComponent()
		{
			notificationList = new ListBox();
			descriptionBox = new TextBox();
			closeButton = new Button();

			Text = Params.resTranslate("Conversion log");
			ClientSize = new Size(520, 400);
			StartPosition = FormStartPosition.CenterParent;

			notificationList.Location = new Point(8, 8);
			notificationList.Size = new Size(504, 220);
			notificationList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			notificationList.HorizontalScrollbar = true;
			notificationList.SelectedIndexChanged += new EventHandler(notificationList_SelectedIndexChanged);

			descriptionBox.Location = new Point(8, 236);
			descriptionBox.Size = new Size(504, 120);
			descriptionBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			descriptionBox.Multiline = true;
			descriptionBox.ReadOnly = true;
			descriptionBox.ScrollBars = ScrollBars.Vertical;

			closeButton.Text = Params.resTranslate("labelOkText");
			closeButton.Location = new Point(432, 364);
			closeButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			closeButton.Click += new EventHandler(closeButton_Click);

			Controls.Add(notificationList);
			Controls.Add(descriptionBox);
			Controls.Add(closeButton);
			AcceptButton = closeButton;
		}

		private void notificationList_SelectedIndexChanged(object sender, EventArgs e)
		{
			int i = notificationList.SelectedIndex;
			descriptionBox.Text = (i >= 0 && i < notifications.Count) ? ((ConverterNotificationObject)notifications[i]).Description : "";
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Kept for "show latest converter log": hide instead of disposing.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				if (mainApp != null)
				{
					mainApp.setLastLogWindow(this);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
