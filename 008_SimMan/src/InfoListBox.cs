/*
 * An owner-drawn list of InfoItem entries that highlights the row under the cursor, switches its
 * context menu by hovered row, and runs an item's Action on double-click. Hover is tracked in
 * lastIndex; when it changes, the menu is reassigned and the control repaints at once, and
 * OnDrawItem compares each row with the row under the cursor to pick the text color. DrawToPrint
 * paints the same items into a given rectangle, and RefreshView asks every item to rebuild its
 * text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
    public class InfoListBox : System.Windows.Forms.ListBox
    {       
        /// <summary>
        /// The row last seen under the cursor, where -1 means none. Resetting it on mouse enter
        /// makes the next move reapply the menu and repaint.
        /// </summary>
        private int			lastIndex = -1;
        private ContextMenu	contextMenuPatient;
        private ContextMenu	contextMenuMonitor;
        public	bool		mouseOver = false;

 		public InfoListBox()
 		{
        	DrawMode = DrawMode.OwnerDrawFixed;
        
        	contextMenuPatient	= new ContextMenu();
        	contextMenuMonitor	= new ContextMenu();

 			this.MouseEnter += new EventHandler(InfoListBox_MouseEnter);
 			this.MouseLeave += new EventHandler(InfoListBox_MouseLeave);
 		}

 		private void InfoListBox_MouseLeave(object sender, EventArgs e)
 		{
 			mouseOver = false;
 		}

 		private void InfoListBox_MouseEnter(object sender, EventArgs e)
 		{
 			mouseOver = true;
 		}

        public ContextMenu PatientContextMenu
        {
            get { return contextMenuPatient; }
            set { contextMenuPatient = value; }
        }

        public ContextMenu MonitorContextMenu
        {
            get { return contextMenuMonitor; }
            set { contextMenuMonitor = value; }
        }

        public void AddInfoItem(InfoItem ii)
        {
            this.Items.Add(ii);
        }		

 		protected override void OnDoubleClick(EventArgs e)
 		{
 			// Nothing happens without a selection, and the cast requires the selected entry to be
 			// an InfoItem.
 			if( this.SelectedIndex != -1 )
 			{
 				( (InfoItem)this.SelectedItem ).Action();
 			}
 			
 			base.OnDoubleClick(e);
 		}

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Reads the global cursor position rather than the event's coordinates, and
            // IndexFromPoint returns -1 when no row is under it.
            int idx = this.IndexFromPoint(this.PointToClient(Cursor.Position));
            if (idx != lastIndex)
            {
                lastIndex = idx;
                // Only row index 1 gets the monitor menu; every other row, and empty space (-1),
                // gets the patient menu.
                if (lastIndex == 1)
                {
                    this.ContextMenu = contextMenuMonitor;
                }
                else
                {
                    this.ContextMenu = contextMenuPatient;
                }
                // Invalidate followed by Update repaints immediately, so the highlight keeps up
                // with the cursor.
                this.Invalidate();
                this.Update();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            lastIndex = -1;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Repaints so the hover highlight is redrawn for the cursor's new position outside the
            // list.
            this.Invalidate();
            this.Update();
            base.OnMouseLeave(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // OnDrawItem can receive index -1, and nothing is drawn then.
            if (e.Index == -1)
            {
                return;
            }

            e.Graphics.FillRectangle(Brushes.DarkGray, e.Bounds);
            
            // The row under the cursor gets black text and all other rows get WhiteSmoke, both on
            // dark gray.
            if( e.Index == this.IndexFromPoint(this.PointToClient(Cursor.Position)) )
            {
                e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, Brushes.Black, new Point(0, e.Bounds.Y));
            }
            else
            {
                e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, Brushes.WhiteSmoke, new Point(0, e.Bounds.Y));
            }
            base.OnDrawItem(e);
        }

        public void DrawToPrint(Graphics _gfx, Rectangle _bounds)
        {
            _gfx.FillRectangle(Brushes.DarkGray, _bounds);
            // Rows are stacked one font height apart from the top of _bounds with no wrapping; for
            // example, item 2 is drawn at _bounds.Y + 2 * Font.Height.
            for (int i = 0; i < this.Items.Count; i++)
            {
                _gfx.DrawString(Items[i].ToString(), this.Font, Brushes.White,
                                    new RectangleF(Convert.ToSingle(_bounds.X),
                                                   Convert.ToSingle(_bounds.Y + this.Font.Height * i),
                                                   Convert.ToSingle(_bounds.Width),
                                                   Convert.ToSingle(this.Font.Height)));
            }
        }
         
        /// <summary>
        /// This will allow the info items to refresh themselves, to reflect changes made to
        /// the info items' owner.
        /// 
        /// This only refreshes info items the info listbox already contains, since
        /// we are refreshing in collection items
        /// </summary>
        public void RefreshView()
        {
            // Casts every entry, so items added to Items without AddInfoItem must also be
            // InfoItems or the cast throws.
            foreach (Object ii in this.Items)
            {
                ((InfoItem)ii).RefreshView();
            }
        }
    }

}
