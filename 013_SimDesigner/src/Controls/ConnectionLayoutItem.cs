/*
 * Wraps a FrameConnector as a Graphviz layout node with a size, a name and a position, and writes
 * a computed position back to the connector. The name carries the ids of both connected frames, so
 * parsed Graphviz output can be routed back to this object.
 */
using SimDesigner;
using System.Windows;

namespace SimDesigner.Controls
{
    internal class ConnectionLayoutItem : ILayoutItem
    {
        public string Name { get { return name; } }
        public Point Position { get { return position; } set { position = value; } }
        public double Width { get { return width; } }
        public double Height { get { return height; } }
        public FrameConnector Item { get { return item; } }

        private string name;
        private Point position;
        private double width;
        private double height;
        private FrameConnector item;

        /// <summary>
        /// Shared by all instances and incremented on each construction, so two connectors between
        /// the same pair of frames still get distinct names.
        /// </summary>
        private static int UniqueId = 1000;

        public ConnectionLayoutItem(FrameConnector item)
        {
            this.item = item;
            width = item.ContentControl.ActualWidth;
            // ActualWidth and ActualHeight are 0 before the control has been laid out, so a 60 by
            // 60 box is assumed instead.
            if (width == 0)
                width = 60;
            height = item.ContentControl.ActualHeight;
            if (height == 0)
                height = 60;

            // For example, a connector from frame 3 to frame 8 with the counter at 1004 is named
            // "con_3_8_1004". FramesLayout splits this name on '_' to read both ids.
            if (item.ItemTo == null || item.ItemFrom == null)
                name = "con_" + (ConnectionLayoutItem.UniqueId++);
            else
                name = "con_" + item.ItemFrom.Id.ToString() + "_" + item.ItemTo.Id.ToString() + "_" + (ConnectionLayoutItem.UniqueId++);
        }

        public object ToFrameName
        {
            get
            {
                return FrameLayoutItem.FrameName(Item.ItemTo.Id);
            }
        }

        public void ApplyPosition()
        {
            Item.Location = new Point(Position.X, Position.Y);
            Item.SaveLocationInDataModel();
        }
    }
}
