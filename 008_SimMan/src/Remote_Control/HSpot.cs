using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan.Remote_Control
{
	/// <summary>
	/// A hot spot over one button of the remote control picture. An event name dragged from the
	/// event trees (a string) is dropped on it and shown; the spot itself can be dragged away, for
	/// instance onto the dust bin. After a drop HSpotDDPerformed tells the owner which spot changed.
	/// </summary>
	public class HSpot : System.Windows.Forms.Label
	{
		public delegate void HSpotDDPerformedEvent(HSpot hs);
		public event HSpotDDPerformedEvent HSpotDDPerformed;

		private string eventName = "";
		private Font usedFont = new Font("tahoma", 7F);

		public HSpot()
		{
			AllowDrop = true;
			TextAlign = ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// The (translated) event name bound to this button; the text shows it.
		/// </summary>
		public string EventName
		{
			get { return eventName; }
			set
			{
				eventName = value ?? "";
				Text = eventName;
			}
		}

		public Font UsedFont
		{
			get { return usedFont; }
			set
			{
				usedFont = value;
				Font = value;
			}
		}

		/// <summary>
		/// Clears the shown event.
		/// </summary>
		public void empty()
		{
			eventName = "";
			Text = "";
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			if (e.Data.GetDataPresent(typeof(String)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (e.Data.GetDataPresent(typeof(String)))
			{
				EventName = (string)e.Data.GetData(typeof(String));
				if (HSpotDDPerformed != null)
				{
					HSpotDDPerformed(this);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && eventName.Length > 0)
			{
				DoDragDrop(this, DragDropEffects.Move);
			}
		}
	}
}
