/*
 * Wraps a FrameItem as a Graphviz layout node. It builds one ConnectionLayoutItem for each of the
 * frame's connectors, and it moves the frame once a layout position has been assigned.
 */
using SimDesigner;
using System.Collections.Generic;
using System.Windows;

namespace SimDesigner.Controls
{
    internal class FrameLayoutItem : ILayoutItem
    {
        public string Name { get { return name; } }
        public Point Position { get { return position; } set { position = value; } }
        public double Width { get { return width; } }
        public double Height { get { return height; } }
        public FrameItem Item { get { return item; } }
        public List<ConnectionLayoutItem> Connections { get { return connections; } }

        private string name;
        private Point position;
        private double width;
        private double height;
        private FrameItem item;
        private List<ConnectionLayoutItem> connections;

        public FrameLayoutItem(FrameItem item)
        {
            this.item = item;
            width = item.ActualWidth;
            // A frame that has not been laid out yet reports 0, so a 200 by 200 box is used and
            // Graphviz still reserves space for it.
            if (width == 0)
                width = 200;
            height = item.ActualHeight;
            if (height == 0)
                height = 200;

            connections = new List<ConnectionLayoutItem>();
            foreach (FrameConnector connector in item.FrameConnectors)
            {
                connections.Add(new ConnectionLayoutItem(connector));
            }

            name = FrameName(item.Id);
        }

        /// <summary>
        /// Produces names like "sta_12". FramesLayout splits on '_' and parses the part after "sta"
        /// back into the id, so the prefix and separator must stay in step with that parser.
        /// </summary>
        public static string FrameName(uint id)
        {
            return "sta_" + id;
        }

        public void ApplyPosition()
        {
            // Position is the node centre as Graphviz reports it. Subtracting half the size gives
            // the top-left Location: a centre of (300, 400) with a 200 by 200 size gives (200,
            // 300).
            Item.Location = new Point(Position.X - Width / 2, Position.Y - Height / 2);
            Item.SaveLocationInDataModel();
        }
    }
}
