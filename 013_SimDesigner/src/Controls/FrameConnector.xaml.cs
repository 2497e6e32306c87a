/*
 * A WPF user control that draws a two-segment arrow from one frame item through a draggable
 * condition box to another item, with a rotated cap at the arrow end. The parameterless
 * constructor makes a drag arrow with no view model, whose points the caller sets, while the
 * three-argument constructor binds a condition view model and wires the mouse handlers. Location
 * places the condition box by its margin, MoveConnection derives border points with
 * BorderIntersection, and Update then redraws both lines and the cap. A location requested before
 * the box has a measured size is kept and applied on the next SizeChanged. Mouse-down captures the
 * mouse, moves drag the box, and mouse-up saves the location to the view model and handles click
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.Controls
{
    /// <summary>
    /// Represents a connector for a frame.
    /// </summary>
    public partial class FrameConnector : UserControl
    {
        /// <summary>
        /// Backing field read directly by Update; setting StartPoint only stores the value, so the
        /// lines move only after Update runs.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// Gets or sets the start point of the connector.
        /// </summary>
        public Point StartPoint
        {
            get => startPoint; set
            {
                if (startPoint.X == value.X && startPoint.Y == value.Y)
                    return;

                startPoint = value;
            }
        }


        private Point endPoint;

        /// <summary>
        /// Gets or sets the end point of the connector.
        /// </summary>
        public Point EndPoint
        {
            get => endPoint; set
            {
                if (endPoint.X == value.X && endPoint.Y == value.Y)
                    return;

                endPoint = value;
            }
        }

        /// <summary>
        /// Creates a new instance of a frame connector.
        /// </summary>
        public FrameConnector()
        {
            InitializeComponent();

            // A drag arrow has no view model, so ConditionViewModel stays null and
            // Condition_MouseLeftButtonUp returns at once for it.
            DataContext = null;

            // Makes Update draw the middle point halfway between StartPoint and EndPoint instead
            // of at Location.
            IsDragArrow = true;
        }

        private FrameItem itemFrom = null;

        /// <summary>
        /// Gets item where the connector starts.
        /// </summary>
        public FrameItem ItemFrom { get => itemFrom; }


        private FrameItem itemTo = null;

        /// <summary>
        /// Gets item where the connector ends.
        /// </summary>
        public FrameItem ItemTo { get => itemTo; }


        private ConditionViewModel conditionViewModel = null;

        /// <summary>
        /// Gets data context of the item as condition view model.
        /// </summary>
        public ConditionViewModel ConditionViewModel { get => conditionViewModel; }

        public bool IsDragArrow { get; private set; }

        /// <summary>
        /// Creates a new instance of the connector.
        /// </summary>
        /// <param name="conditionViewModel">The data context of the item as condition view model.</param>
        /// <param name="itemFrom">The item where the connector starts.</param>
        /// <param name="itemTo">The item where the connector ends.</param>
        public FrameConnector(ConditionViewModel conditionViewModel, FrameItem itemFrom, FrameItem itemTo)
        {
            InitializeComponent();

            IsDragArrow = false;

            this.conditionViewModel = conditionViewModel;

            this.itemFrom = itemFrom;
            this.itemTo = itemTo;

            // At construction Condition usually has no measured size yet, so the Location setter
            // below stores the value in newLocation and SizeChanged applies it later.
            DataContext = conditionViewModel;

            Location = conditionViewModel.Location;

            // Passing true registers the handlers even for events a child inside Condition has
            // already marked handled, so clicks on inner content still start and end drags.
            Condition.AddHandler(Grid.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Condition_MouseLeftButtonDown), true);
            Condition.AddHandler(Grid.MouseLeftButtonUpEvent, new MouseButtonEventHandler(Condition_MouseLeftButtonUp), true);
            CapCircle.MouseEnter += CapCircle_MouseEnter;
            CapCircle.MouseLeave += CapCircle_MouseLeave;
            CapCircle.MouseLeftButtonDown += CapCircle_MouseLeftButtonDown;
            ContentControl.SizeChanged += ContentControl_SizeChanged;
        }

        /// <summary>
        /// Writes the position of the frame connector to the data model.
        /// </summary>
        public void SaveLocationInDataModel()
        {
            if (conditionViewModel != null)
                conditionViewModel.Location = Location;
        }


        /// <summary>
        /// Location waiting for Condition to get a size; null when nothing is pending.
        /// </summary>
        private Point? newLocation = null;
        private void ContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (newLocation != null)
            {
                // A pending (0,0) means the view model held no position, so the condition is
                // auto-laid out; any other value is applied and the endpoints are recomputed
                // toward it.
                if (newLocation.Value.X == 0 && newLocation.Value.Y == 0)
                {
                    newLocation = null;
                    MoveConnection(true);
                }
                else
                {
                    Location = newLocation.Value;
                    newLocation = null;
                    MoveConnection(false);
                }
            }
        }

        /// <summary>
        /// The setter raises HeadHover only when the value changes, passing the current end point
        /// coordinates.
        /// </summary>
        private bool mouseOverCap;
        private bool MouseOverCap
        {
            get => mouseOverCap; set
            {
                if (value == mouseOverCap)
                    return;

                mouseOverCap = value;

                if (HeadHover != null)
                    HeadHover(this, endPoint.X, endPoint.Y, mouseOverCap);
            }
        }

        /// <summary>
        /// Gets or sets the center of the connector.
        /// </summary>
        public Point Location
        {
            // Center of the Condition element: with margin left 100 and width 40 the X value is
            // 120.
            get => new Point(Condition.Margin.Left + Condition.ActualWidth / 2, Condition.Margin.Top + Condition.ActualHeight / 2);
            set
            {
                double actualWidth = Condition.ActualWidth;
                double actualHeight = Condition.ActualHeight;

                // Both sizes zero means Condition has not been laid out, so centering by half its
                // size would be wrong; the value is deferred to ContentControl_SizeChanged.
                if (actualHeight == 0 && actualWidth == 0)
                {
                    newLocation = value;
                    return;
                }

                // Converts the center to a top-left margin; with value (30,50) and a box 80 by 40,
                // left is -10 and top is 30.
                double left = value.X - actualWidth / 2;
                double top = value.Y - actualHeight / 2;

                // A negative edge is clamped to 0 and the owner's other content is shifted by the
                // overflow, so with left -10 it moves them 10 to the right; ItemFrom must be set
                // for this.
                if (left < 0)
                {
                    ItemFrom.Owner.MoveOthers(this, -left, 0);
                    left = 0;
                }

                if (top < 0)
                {
                    ItemFrom.Owner.MoveOthers(this, 0, -top);
                    top = 0;
                }

                Condition.Margin = new Thickness(left, top, 0, 0);

                // Lets the owner remeasure after the margin change.
                ItemFrom.Owner.InvalidateMeasure();
            }
        }

        private bool isLeftMouseDown = false;
        private bool isDragging;
        /// <summary>
        /// While the left button is down, moves the condition by the mouse delta since the last
        /// event, marks the gesture as a drag so mouse-up does not treat it as a click, and redraws
        /// the lines toward the new position.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isLeftMouseDown)
            {
                // Measured against Parent, the same reference used when lastMousePosition was
                // recorded on mouse-down.
                Point currentMousePosition = e.GetPosition(Parent as UIElement);
                Point diff = new Point(currentMousePosition.X - lastMousePosition.X, currentMousePosition.Y - lastMousePosition.Y);

                lastMousePosition = currentMousePosition;

                var oldLocation = Location;

                if (diff.X != 0 || diff.Y != 0)
                {
                    Location = new Point(oldLocation.X + diff.X, oldLocation.Y + diff.Y);

                    isDragging = true;
                    MoveConnection(false);

                    // Keeps the dragged condition visible while it is moved.
                    itemFrom.Owner.ScrollIntoView(Condition);
                }
            }

            // Cap hover is true only when the element under the mouse is named CapCircle.
            var el = e.OriginalSource as FrameworkElement;
            if (el?.Name == "CapCircle")
                MouseOverCap = true;
            else
                MouseOverCap = false;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// If no handler marked the release handled, runs the condition's mouse-up here as well, so
        /// the drag state is reset and capture released.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!e.Handled)
                Condition_MouseLeftButtonUp(this, e);
        }

        private void CapCircle_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseOverCap = false;
        }

        private void CapCircle_MouseEnter(object sender, MouseEventArgs e)
        {
            var el = e.OriginalSource as FrameworkElement;
            if (el.Name == "CapCircle")
                MouseOverCap = true;
        }

        /// <summary>
        /// Saves the location; a click without dragging selects the condition and raises Edit when
        /// no modifier is held, or toggles IsSelected when only Control is held.
        /// </summary>
        private void Condition_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (conditionViewModel?.Frame == null)
                return;

            SaveLocationInDataModel();

            if (!isDragging && isLeftMouseDown)
            {
                if (Keyboard.Modifiers.Equals(ModifierKeys.None))
                {
                    if(!Keyboard.Modifiers.Equals(ModifierKeys.Control))
                    {
                        if (this.DataContext is ISelectable)
                            (this.DataContext as ISelectable).Select(true);

                        if (Edit != null)
                            Edit(this);
                    }                   
                }
                else if(!Keyboard.Modifiers.Equals(ModifierKeys.None))
                {
                    // Only Control alone toggles; combinations such as Ctrl+Shift do nothing.
                    if(Keyboard.Modifiers.Equals(ModifierKeys.Control))
                    {
                        conditionViewModel.IsSelected = !conditionViewModel.IsSelected;                      
                    } 
                }
                
            }
            // Ends the gesture and releases the capture taken in Condition_MouseLeftButtonDown.
            isLeftMouseDown = false;
            this.ReleaseMouseCapture();
            isDragging = false;
        }


        private Point lastMousePosition;
        /// <summary>
        /// Records the start position and captures the mouse so moves outside the control still
        /// reach OnMouseMove.
        /// </summary>
        private void Condition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseOverCap = false;
            isDragging = false;
            lastMousePosition = e.GetPosition(Parent as UIElement);
            isLeftMouseDown = true;
            this.CaptureMouse();
        }


        /// <summary>
        /// Starts dragging the arrow head through the source item instead of moving the condition
        /// box; no capture is taken here.
        /// </summary>
        private void CapCircle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseOverCap = false;
            isDragging = false;
            lastMousePosition = e.GetPosition(Parent as UIElement);
            isLeftMouseDown = true;

            itemFrom.BeginMoveDragArrow(this, e);
        }


        /// <summary>
        /// Raise the framed removed event (if there are subscribers).
        /// </summary>
        public void RaiseRemove()
        {
            if (Remove != null)
                Remove(this);
        }


        /// <summary>
        /// Delegate that handles the remove event of the frame connector.
        /// </summary>
        /// <param name="connector">The frame connector.</param>
        public delegate void FrameConnectorRemoveHandler(FrameConnector connector);

        /// <summary>
        /// Event will be raised when the frame connector is removed.
        /// </summary>
        public event FrameConnectorRemoveHandler Remove;

        /// <summary>
        /// Delegate that handles the edit event of the frame connector.
        /// </summary>
        /// <param name="connector">The frame connector.</param>
        public delegate void FrameConnectorEditHandler(FrameConnector connector);

        /// <summary>
        /// Event raised when the frame connector should edited.
        /// </summary>
        public event FrameConnectorEditHandler Edit;

        /// <summary>
        /// Delegate that handles the head hover event of the connector.
        /// </summary>
        /// <param name="connector">The frame connector.</param>
        /// <param name="x">The x position.</param>
        /// <param name="y">The y position.</param>
        /// <param name="enter">Indicates if the mouse enters.</param>
        public delegate void FrameConnectorHeadHoverHandler(FrameConnector connector, double x, double y, bool enter);

        /// <summary>
        /// Event raised when the head of connector is hovered.
        /// </summary>
        public event FrameConnectorHeadHoverHandler HeadHover;
        /// <summary>
        /// Added to the target item's size so EndPoint lies about 10.5 units outside each of its
        /// borders.
        /// </summary>
        const double ArrowMargin = 21;
        /// <summary>
        /// Vertical spacing between conditions sharing the same items, and the offset used to place
        /// a self-loop condition.
        /// </summary>
        private const double MultipleConditionsHeightSeparation = 50;
        /// <summary>
        /// Shift applied to the start point of a self-loop.
        /// </summary>
        private const double PointBackSeparation = 30;
        /// <summary>
        /// Stands in for a zero run or slope so the divisions in BorderIntersection do not divide
        /// by zero.
        /// </summary>
        private const double Epsilon = 1e-06;

        /// <summary>
        /// Returns where the line from center b toward a crosses the border of a w by h box
        /// centered on b. With b (0,0), a (100,0), w 40 and h 20, the slope is 0, so the right edge
        /// (20,0) is returned; with a (0,100), the slope is huge, so the bottom edge (about 0,10)
        /// is returned.
        /// </summary>
        public static Point BorderIntersection(Point a, Point b, double w, double h)
        {
            double halfWidth = w / 2;
            double halfHeight = h / 2;
            double dy = a.Y - b.Y;
            double dx = a.X - b.X;
            // When dx is exactly 0, Math.Sign is 0 and dx stays 0; the next line then divides by
            // Epsilon instead.
            if (Math.Abs(dx) < Epsilon) dx = Math.Sign(dx) * Epsilon;
            double slope = -dy / (dx == 0 ? Epsilon : dx);
            double y = halfWidth * slope;
            if (Math.Abs(y) < halfHeight)
            {
                return new Point(Math.Sign(dx) * halfWidth + b.X,
                                        -Math.Sign(dx) * y + b.Y);
            }
            else
            {
                double x = halfHeight / (slope == 0 ? Epsilon : slope);
                return new Point(-Math.Sign(dy) * x + b.X,
                                        Math.Sign(dy) * halfHeight + b.Y);
            }
        }

        /// <summary>
        /// Does nothing until a target item exists and both items have a numeric X location. With
        /// autoLayout the condition goes to the midpoint of the two border points; otherwise the
        /// current Location is kept and only the endpoints are aimed at it.
        /// </summary>
        public void MoveConnection(bool autoLayout)
        {
            if (itemTo != null && !double.IsNaN(itemFrom.Location.X) && !double.IsNaN(itemTo.Location.X))
            {
                Point condit;
                Point itemFromLoc = itemFrom.Location;
                Point itemToLoc = itemTo.Location;
                // Item locations are top-left corners, so half the size is added to get the
                // centers.
                Point itemFromCenter = new Point(itemFromLoc.X + itemFrom.ActualWidth / 2, itemFromLoc.Y + itemFrom.ActualHeight / 2);
                Point itemToCenter = new Point(itemToLoc.X + itemTo.ActualWidth / 2, itemToLoc.Y + itemTo.ActualHeight / 2);
                if (autoLayout)
                {
                    StartPoint = BorderIntersection(itemToCenter, itemFromCenter, itemFrom.ActualWidth, itemFrom.ActualHeight);
                    EndPoint = BorderIntersection(itemFromCenter, itemToCenter, itemTo.ActualWidth + ArrowMargin, itemTo.ActualHeight + ArrowMargin);

                    // Auto-layout the condition
                    condit = new Point((StartPoint.X + EndPoint.X) / 2, (StartPoint.Y + EndPoint.Y) / 2);

                    // If this is a connection from/to the same item.
                    if (itemFrom == itemTo)
                    {
                        // A self-loop has no useful midpoint, so the condition sits 50 left of the
                        // item's right edge and 50 below its bottom edge.
                        condit = new Point(itemFromLoc.X + itemFrom.ActualWidth - MultipleConditionsHeightSeparation, itemFromLoc.Y + itemFrom.ActualHeight + MultipleConditionsHeightSeparation);
                    }

                    // Offset the condition if others exist in the same position
                    List<FrameConnector> connectors = itemFrom.FrameConnectors.Where(f => f.itemFrom == itemFrom && f.itemTo == itemTo).ToList();
                    int thisIndex = connectors.IndexOf(this);
                    if (thisIndex != -1)
                    {
                        int connectorCount = connectors.Count;
                        if (connectorCount > 1)
                        {
                            condit.Y += (thisIndex - connectorCount / 2.0) * MultipleConditionsHeightSeparation;
                            // The endpoints are recomputed toward the shifted condition, so each
                            // arrow of the fan points at its own box.
                            StartPoint = BorderIntersection(condit, itemFromCenter, itemFrom.ActualWidth, itemFrom.ActualHeight);
                            EndPoint = BorderIntersection(condit, itemToCenter, itemTo.ActualWidth + ArrowMargin, itemTo.ActualHeight + ArrowMargin);
                        }
                    }

                    // May be deferred to ContentControl_SizeChanged if Condition is not yet
                    // measured.
                    Location = condit;
                }
                else
                {
                    condit = Location;
                    StartPoint = BorderIntersection(condit, itemFromCenter, itemFrom.ActualWidth, itemFrom.ActualHeight);
                    EndPoint = BorderIntersection(condit, itemToCenter, itemTo.ActualWidth + ArrowMargin, itemTo.ActualHeight + ArrowMargin);
                }

                // Move the start point to not overlap the item
                if (itemFrom == itemTo)
                {
                    // For a self-loop, moves the start 30 down when it lies on or outside the
                    // item's left or right edge, and 30 right otherwise, so the two segments do
                    // not overlap.
                    if (StartPoint.X <= itemFromLoc.X || StartPoint.X >= itemFromLoc.X + itemFrom.ActualWidth)
                    {
                        StartPoint = new Point(StartPoint.X, StartPoint.Y + PointBackSeparation);
                    }
                    else
                    {
                        StartPoint = new Point(StartPoint.X + PointBackSeparation, StartPoint.Y);
                    }
                }
                Update();
            }
        }

        /// <summary>
        /// Shows or hides the second segment and the cap, and clears isLeftMouseDown so later moves
        /// no longer drag the condition.
        /// </summary>
        public void ShowConnectorTo(bool show)
        {
            isLeftMouseDown = false;
            var visibility = show ? Visibility.Visible : Visibility.Collapsed;
            ConnectorTo.Visibility = visibility;
            Cap.Visibility = visibility;
        }

        public void Update()
        {
            Point condit = Location;

            if (IsDragArrow)
            {
                condit.X = (EndPoint.X + StartPoint.X) / 2;
                condit.Y = (EndPoint.Y + StartPoint.Y) / 2;
            }

            double xDiff = condit.X - endPoint.X;
            double yDiff = condit.Y - endPoint.Y;
            // Angle in degrees from the end point toward the condition, used to rotate the cap; a
            // condition directly left of the end point gives 180.
            double angle = Math.Atan2(yDiff, xDiff) * 180 / Math.PI;

            // Set line points
            ConnectorFrom.X1 = startPoint.X;
            ConnectorFrom.Y1 = startPoint.Y;
            ConnectorFrom.X2 = condit.X;
            ConnectorFrom.Y2 = condit.Y;
            ConnectorTo.X1 = condit.X;
            ConnectorTo.Y1 = condit.Y;
            ConnectorTo.X2 = endPoint.X;
            ConnectorTo.Y2 = endPoint.Y;

            // Move dragging arrow
            CapCircle.Margin = new Thickness(EndPoint.X - CapCircle.Width / 2, EndPoint.Y - CapCircle.Height / 2, 0, 0);
            CapRotate.Angle = angle;
            CapTranslate.X = EndPoint.X;
            CapTranslate.Y = EndPoint.Y;
        }

        /// <summary>
        /// Passes the new target's Id to the view model's ChangeNextId and then retargets the
        /// connector; nothing is redrawn here, so the lines move only after MoveConnection runs.
        /// </summary>
        public void SetToItem(FrameItem frameItem)
        {
            uint itemToId = frameItem.Id;
            ConditionViewModel.ChangeNextId(itemToId);
            itemTo = frameItem;
        }
    }

}
