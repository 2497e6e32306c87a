/*
 * Models a directed link between two FrameIconComponent nodes and handles its drawing, erasing,
 * hit-testing and text round trip. A connection is shown in one of three ways: as a state label
 * with the destination's title, as a loop image when source and destination are the same node, or
 * as a straight line with an arrowhead. DrawTheLine stores the absolute endpoints in savedstartPt
 * and savedendPt. EraseLine and the label and loop hit tests read those saved values, so a
 * connection must be drawn before it can be erased or hit in those shapes. ToString writes the
 * tab-separated form that the string constructor parses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SimMan
{
    public class Connection
    {
        /// <summary>
        /// The two endpoints are compared by reference, and when they are the same object the
        /// connection is a loop.
        /// </summary>
        public FrameIconComponent sourceComponent;
        public FrameIconComponent destComponent;

        // Written when the connection is read from file.
        public String sourceComponentString = null;
        public String destComponentString = null;

        // The ID's of how and where to layout this connection.
        public int StartArea;
        /// <summary>
        /// EndArea, like StartArea, is passed to its component's getPartPosition to find the
        /// attachment point relative to that component.
        /// </summary>
        public int EndArea;

        /// <summary>
        /// Set by select and unselect; DrawTheLine paints blue when true and black otherwise.
        /// </summary>
        public bool isSelected;
        /// <summary>
        /// Absolute endpoints recorded by the last DrawTheLine call: the component-relative points
        /// plus the source component's Location. A connection that was never drawn keeps (0,0),
        /// which EraseLine treats as nothing to erase.
        /// </summary>
        private Point savedstartPt;
        private Point savedendPt;
        /// <summary>
        /// Equals 25. The bounding-box test uses it as a 25-pixel margin, while the line tests
        /// compare it with a squared distance, so the line itself is hit within about 5 pixels.
        /// </summary>
        private const int DELTA_HIT2 = 50 / 2;

        //Loop symbol stuff
        private static Image LoopImage = null;
        /// <summary>
        /// Never true for a loop, because both constructors force it to false when source and
        /// destination are the same.
        /// </summary>
        private bool stateLabel;
        /// <summary>
        /// The string size and the textRect and boundRect below are filled only by DrawStateLabel
        /// and are reused by the state-label hit test and erase.
        /// </summary>
        private int stringHeight;
        private int stringWidth;
        private Rectangle textRect;
        private Rectangle boundRect;

        public bool StateLabel
        {
            get
            {
                return stateLabel;
            }
        }

        public bool Loop
        {
            get
            {
                return (sourceComponent == destComponent);
            }
        }

        public int LoopImageHeight
        {
            get
            {
                // Reads the static image shared by all connections and loaded by the constructors.
                return LoopImage.Height;
            }
        }

        public int StateLabelHeight
        {
            get
            {
                // Adds 4 pixels to the measured text height; before the first DrawStateLabel the
                // height is 0, so this returns 4.
                return stringHeight + 4;
            }
        }

        public Connection(FrameIconComponent src, FrameIconComponent dst, int start, int end, bool sl)
        {
            sourceComponent = src;
            destComponent = dst;

            if (sourceComponent == destComponent)
            {
                stateLabel = false;
            }
            else
            {
                stateLabel = sl;
            }

            StartArea = start;
            EndArea = end;

            // Set the loop image
            if (LoopImage == null)
            {
                // Loaded once and then shared by every connection through the static field.
                LoopImage = (Image)Params.resImages("Imgloop");
            }
        }

        /** Constructs a connection from a string */
        public Connection(ScenEdit MainApp, String t)
        {
            // Both '#' and tab are delimiters, so the leading '#' written by ToString yields no
            // empty token and the first token is the source ID. Example: "#12\t7\t3\t1\tj" gives
            // source 12, destination 7, areas 3 and 1, and a state label.
            SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(t, "#\t");

            // The node should be there, since we do not support loading from scenarios of different versions at the same time
            sourceComponentString = tokenizer.NextToken();
            sourceComponent = MainApp.stringToFrameIconComponent(sourceComponentString);
            destComponentString = tokenizer.NextToken();
            destComponent = MainApp.stringToFrameIconComponent(destComponentString);
            // int.Parse throws on a non-numeric area token, and nothing here catches it.
            StartArea = int.Parse(tokenizer.NextToken());
            EndArea = int.Parse(tokenizer.NextToken());
            // The optional fifth token turns the state label on only when it is exactly "j"; any
            // other value, or no token, leaves it off.
            if (tokenizer.HasMoreTokens() && tokenizer.NextToken().Equals("j"))
            {
                stateLabel = true;
            }
            else
            {
                stateLabel = false;
            }

            // When either ID did not resolve, the loop check below is skipped and the state-label
            // flag read from the text is kept.
            if (sourceComponent == null || destComponent == null)
            {
                // Since we load the components first, this should not occur, and if it does, something is majorbroken
                return;
            }
            else
            {
                // Check whether its a loop connection (dest = src)
                if (sourceComponent == destComponent)
                {
                    // A loop never carries a state label, matching the other constructor.
                    stateLabel = false;
                    // Set the loop image
                    LoopImage = (Image)Params.resImages("Imgloop");
                }
            }
        }

        /** Returns true if the position (x,y) hits this connection. */
        public bool inside(int x, int y)
        {
            // The shapes are checked in the same order as drawing: state label first, then loop
            // symbol, then straight line.
            if (stateLabel)
            {
                return insideStateLabel(x, y);
            }

            // Check for a loop connection
            if (sourceComponent == destComponent)
            {
                return insideLoopSymbol(x, y);
            }

            // Find the points of the start and end areas
            Point startPt = sourceComponent.getPartPosition(StartArea);
            Point endPt = destComponent.getPartPosition(EndArea);
            // Unlike the label and loop tests, the line test uses the components' current
            // Locations rather than the saved points, converting part positions to the parent's
            // coordinates.
            startPt.X = startPt.X + sourceComponent.Location.X;
            startPt.Y = startPt.Y + sourceComponent.Location.Y;
            endPt.X = endPt.X + destComponent.Location.X;
            endPt.Y = endPt.Y + destComponent.Location.Y;


            // Calculate the distance from the mouse pointer to the line, using the definition of the ordinary radius calculation
            if (x + DELTA_HIT2 < startPt.X
                && x + DELTA_HIT2 < endPt.X
                || x - DELTA_HIT2 > startPt.X
                && x - DELTA_HIT2 > endPt.X
                || y + DELTA_HIT2 < startPt.Y
                && y + DELTA_HIT2 < endPt.Y
                || y - DELTA_HIT2 > startPt.Y
                && y - DELTA_HIT2 > endPt.Y)
            {
                // Rejects the point when it lies more than 25 pixels beyond both endpoints on any
                // one side, that is, outside the line's bounding box grown by 25.
                return false;
            }

            // Check if the slope of the line is almost horisontal
            float A = endPt.Y - startPt.Y;
            float B = endPt.X - startPt.X;
            // When the horizontal run exceeds 5 pixels (B*B > 25), the line counts as sloped and
            // the vertical gap at x is measured. Otherwise the slope would blow up, so only the
            // horizontal gap is used.
            if (B * B > 25f)
            {
                float k = A / B;	// The slope of the line
                // Example: start (0,0) and end (100,50) give k = 0.5. For the point (40,22) the
                // line is at y 20, disty is -2, and since 4 <= 25 it is a hit.
                int disty = (int)(startPt.Y + k * (x - startPt.X)) - y;
                if (disty * disty <= DELTA_HIT2)
                {
                    return true;
                }
                return false;
            }
            else
            {	// The slope is almost vertical
                // Measures against startPt.X only, since in this branch the two X values differ by
                // at most 5. A hit needs |distx| below 5 and y between the two endpoint Ys, in
                // either order.
                int distx = startPt.X - x;
                if (distx * distx < DELTA_HIT2)
                {
                    if ((endPt.Y <= y && y <= startPt.Y && endPt.Y < startPt.Y) || (startPt.Y <= y && y <= endPt.Y && endPt.Y >= startPt.Y))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /** Returns true if the user clicks the loop symbol */
        private bool insideLoopSymbol(int x, int y)
        {
            // The loop image box is centered horizontally on savedstartPt and extends down by the
            // image height, matching DrawLoopSymbol.
            int width = LoopImage.Width;
            int height = LoopImage.Height;
            if (savedstartPt.X - width / 2 <= x &&
                savedstartPt.X + width / 2 >= x &&
                savedstartPt.Y <= y &&
                savedstartPt.Y + height >= y)
            {
                return true;
            }
            return false;
        }

        /** Returns true if the user clicks the state label */
        private bool insideStateLabel(int x, int y)
        {
            // The width and boundRect come from the last DrawStateLabel call, so the test matches
            // what was last painted.
            if (savedstartPt.X - stringWidth / 2 <= x &&
                savedstartPt.X + stringWidth / 2 >= x &&
                boundRect.Y <= y &&
                boundRect.Y + boundRect.Height >= y)
            {
                return true;
            }
            return false;
        }

        public void EraseLine(Graphics g)
        {
            // Point.IsEmpty is true for (0,0), the state of a connection that was never drawn, so
            // nothing is painted in that case.
            if (savedstartPt.IsEmpty || savedendPt.IsEmpty)
            {
                return;
            }

            // Erase the line by drawing with background color to the parent panel
            Pen myPen = new Pen(Color.White);

            // Check if this is a state label
            if (stateLabel)
            {
                // The label and the loop are erased by filling their areas with white rather than
                // by redrawing their strokes.
                EraseStateLabel(g, myPen);
                return;
            }

            // Check for a loop connection
            if (sourceComponent == destComponent)
            {
                EraseLoopSymbol(g, myPen);
                return;
            }

            int X = savedstartPt.X;
            int Y = savedstartPt.Y;
            int X1 = savedendPt.X;
            int Y1 = savedendPt.Y;

            //calculate head of an arrow:
            double L = 10; /*длина стрелки*/
            double T = 25; /*угол между стрелкой и линией*/
            // T is converted from degrees to radians below. The angle is atan(dx/dy), measured
            // from the vertical. For a horizontal line dy is 0, and the double division gives an
            // infinity, so atan returns plus or minus pi/2 instead of failing.
            double angle = Math.Atan((double)(X1 - X) / (double)(Y1 - Y));
            double ugol1 = angle + T * Math.PI / 180;
            double ugol2 = angle - T * Math.PI / 180;
            int dX1 = (int)(L * Math.Sin(ugol1));
            int dY1 = (int)(L * Math.Cos(ugol1));
            int dX2 = (int)(L * Math.Sin(ugol2));
            int dY2 = (int)(L * Math.Cos(ugol2));
            // L1 is the line length, and the arrowhead tip sits a third of it back from the end
            // point; for example, 30 pixels back on a 90-pixel line.
            double L1 = Math.Sqrt(Math.Pow(X1 - X, 2) + Math.Pow(Y1 - Y, 2));
            int dX = (int)(L1 / 3 * Math.Sin(angle));
            int dY = (int)(L1 / 3 * Math.Cos(angle));
            // Atan alone loses the quadrant of the end point, so these branches pick the sign of
            // the shift. The tip then moves toward the start and the barbs point back along the
            // line.
            if (X1 > X && Y1 > Y)
            {
                X1 -= dX;
                Y1 -= dY;

                g.DrawLine(myPen, X1 - dX1, Y1 - dY1, X1, Y1);
                g.DrawLine(myPen, X1 - dX2, Y1 - dY2, X1, Y1);
            }

            else if (X1 == X && Y1 < Y)
            {
                X1 += dX;
                Y1 += dY;

                g.DrawLine(myPen, X1 + dX1, Y1 + dY1, X1, Y1);
                g.DrawLine(myPen, X1 + dX2, Y1 + dY2, X1, Y1);
            }
            else if (X1 < X && Y1 > Y || X1 == X || Y1 == Y)
            {
                X1 -= dX;
                Y1 -= dY;
                g.DrawLine(myPen, X1 - dX1, Y1 - dY1, X1, Y1);
                g.DrawLine(myPen, X1 - dX2, Y1 - dY2, X1, Y1);
            }
            else
            {
                X1 += dX;
                Y1 += dY;

                g.DrawLine(myPen, X1 + dX1, Y1 + dY1, X1, Y1);
                g.DrawLine(myPen, X1 + dX2, Y1 + dY2, X1, Y1);
            }

            // The line itself is erased last, between the saved absolute endpoints.
            g.DrawLine(myPen, savedstartPt.X, savedstartPt.Y, savedendPt.X, savedendPt.Y);
        }

        public void DrawTheLine(Graphics g)
        {
            FrameIconComponent destCompPar = destComponent;
            Point sourcePanSource = sourceComponent.Location;
            Point destPanDest = destCompPar.Location;
            // Moves the destination's part position into the source component's frame, because the
            // three-argument overload adds the source Location to both points. Example: source at
            // (100,50), destination at (300,80) and destination part (10,0) give a diff of
            // (-200,-30), so p11 is (210,30) and the saved end becomes (310,80).
            int diffX = sourcePanSource.X - destPanDest.X;
            int diffY = sourcePanSource.Y - destPanDest.Y;
            Point p11 = destCompPar.getPartPosition(EndArea);
            Point p21 = sourceComponent.getPartPosition(StartArea);
            p11.X -= diffX;
            p11.Y -= diffY;
            DrawTheLine(g, p21, p11);
        }


        /** Draw a line between startPt and endPt. The line will be drawn to the common
         * parent container of startPt and endPt, in blue when selected */
        public void DrawTheLine(Graphics g, Point startPt, Point endPt)
        {
            int locX = sourceComponent.Location.X;
            int locY = sourceComponent.Location.Y;
            // EraseLine and the label and loop hit tests later read these saved points, so they
            // are recorded before any of the early returns below.
            savedstartPt = new Point(startPt.X + locX, startPt.Y + locY);	//от startPt до savedstartPt
            savedendPt = new Point(endPt.X + locX, endPt.Y + locY);		//от endPt до savedendPt

            Color temp = sourceComponent.ForeColor;
            Color paint;
            if (isSelected)
            {
                paint = Color.Blue;
            }
            else
            {
                paint = Color.Black;
            }

            // Check if this is a state label
            if (stateLabel)
            {
                DrawStateLabel(g, new Pen(paint));
                return;
            }

            // Check for a loop connection
            if (sourceComponent == destComponent)
            {
                DrawLoopSymbol(g, new Pen(paint));
                return;
            }

            // Drawing the straight line is delegated to the source component, which receives the
            // component-relative points rather than the saved absolute ones.
            sourceComponent.drawLineInParentPanel(new Pen(paint), g, startPt, endPt);
            paint = temp;
        }

        private void DrawLoopSymbol(Graphics g, Pen thePen)
        {
            int width = LoopImage.Width;
            int height = LoopImage.Height;
            /* draw picture loop.gif*/
            if (width == -1 || height == -1)
            {
                return;
            }
            // The image is centered horizontally under savedstartPt, with a frame one pixel
            // outside it.
            g.DrawImage(LoopImage, savedstartPt.X - width / 2, savedstartPt.Y);
            g.DrawRectangle(thePen, savedstartPt.X - width / 2 - 1, savedstartPt.Y - 1, width + 2, height + 2);
        }

        private void EraseLoopSymbol(Graphics g, Pen thePen)
        {
            int width = LoopImage.Width;
            int height = LoopImage.Height;
            if (width == -1 || height == -1)
            {
                return;
            }
            // Fills two pixels beyond the image on every side, so the one-pixel frame from
            // DrawLoopSymbol is covered too.
            g.FillRectangle(Brushes.White, new Rectangle(savedstartPt.X - width / 2 - 2, savedstartPt.Y - 2, width + 4, height + 4));
        }

        private void EraseStateLabel(Graphics g, Pen thePen)
        {
            // Rebuilds the label rectangle from the size stored by the last DrawStateLabel, then
            // grows it enough to cover the border drawn around it.
            Rectangle rect = new Rectangle(savedstartPt.X - stringWidth / 2 - 1,
                                           savedstartPt.Y + sourceComponent.offsetY + 1,
                                           stringWidth + 2,
                                           stringHeight + 2);
            Rectangle boundingRect = new Rectangle(rect.X - 1, rect.Y - 2, rect.Width + 4, rect.Height + 4);
            g.FillRectangle(Brushes.White, boundingRect);
        }

        private void DrawStateLabel(Graphics g, Pen thePen)
        {
            // The label shows the destination's title in the source's font, and its measured size
            // is stored for hit testing and erasing.
            String label = destComponent.GetDisplayTitle();
            Font font = sourceComponent.Font;

            // Measure the string
            SizeF size = g.MeasureString(label, font);
            stringWidth = (int)size.Width;
            stringHeight = (int)size.Height;

            // The text box is centered horizontally on savedstartPt.X and shifted down by the
            // source component's offsetY.
            textRect = new Rectangle(savedstartPt.X - stringWidth / 2 - 1,
                                     savedstartPt.Y + sourceComponent.offsetY + 1,
                                     stringWidth + 2,
                                     stringHeight + 2);

            boundRect = new Rectangle(textRect.X - 1,
                                      textRect.Y - 2,
                                      textRect.Width + 2,
                                      textRect.Height + 2);

            g.DrawString(label, font, thePen.Brush, textRect);
            g.DrawRectangle(thePen, boundRect);
        }

        public override String ToString()
        {
            // Produces the exact layout the string constructor parses: '#', source ID, tab,
            // destination ID, tab, start area, tab, end area, an optional tab and 'j' for a state
            // label, then a newline.
            return "#" + sourceComponent.nativeID + "\t" + destComponent.nativeID + "\t" + StartArea.ToString() + "\t" + EndArea.ToString() + (stateLabel ? "\tj" : "") + "\n";
        }

        private FrameIconComponent getSource()
        {
            return sourceComponent;
        }

        private FrameIconComponent getDest()
        {
            return destComponent;
        }

        public void select()
        {
            isSelected = true;
        }

        public void unselect()
        {
            isSelected = false;
        }


    }
}
