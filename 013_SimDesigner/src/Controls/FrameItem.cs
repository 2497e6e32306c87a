/*
 * Hosts one frame's view model and turns mouse input into frame dragging, connector dragging,
 * frame removal, selection and edit requests. The Location dependency property holds the position,
 * and every change to it goes through OnLocationChanged, MoveItemTo and MoveItemBy. Those methods
 * set Canvas.Left/Top and re-route the connectors that run to or from this frame. The connectors
 * mirror the view model's Conditions collection: additions and removals create or drop
 * FrameConnector objects and register them with Owner, which must be assigned before content, size
 * or mouse events arrive. A reusable storyboard animates Location for programmatic moves, and
 * hover messages are visual states chosen from the Tag of the element under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SimDesigner.ViewModels;

namespace SimDesigner.Controls
{
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "EditLifecycle" )]
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "EditState" )]
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "LinkState" )]
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "ConnectorBase" )]
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "RemoveFrame" )]
    [TemplateVisualState( GroupName = "MouseOverMessages", Name = "Nothing" )]
    public class FrameItem : ContentControl
    {
        #region /* State */

        /// <summary>
        /// isDragging is true from a left-button press until its release, whether the press moves
        /// the frame or a connector arrow.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Both positions are in root coordinates (GetPosition(null)): startPosition is the press
        /// point, and lastPosition is the latest point seen while dragging, so it stays equal to
        /// startPosition if the mouse never moves.
        /// </summary>
        private Point startPosition, lastPosition;
        /// <summary>
        /// Built once in InitializeStoryboard and reused by every AnimationPosition call; only the
        /// animation's To value changes between runs.
        /// </summary>
        private Storyboard locationAnimator;
        private PointAnimation pointAnimation;
        /// <summary>
        /// The template must supply a Grid named RemoveFrameCross, and a view model must already be
        /// present; the cross is hidden for the initial-state frame.
        /// </summary>
        public override void OnApplyTemplate()
        {
            RemoveFrameCross = GetTemplateChild( "RemoveFrameCross" ) as Grid;
            RemoveFrameCross.RenderTransform = new TranslateTransform();
            if ( ViewModel.IsInitialState )
            {
                RemoveFrameCross.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The setter writes only when the value differs, and it keeps the remove cross's
        /// visibility in step with the view model flag, so it needs the template to have been
        /// applied.
        /// </summary>
        public bool IsInitialState
        {
            get
            {
                return ViewModel.IsInitialState;
            }
            set
            {
                if ( value != ViewModel.IsInitialState )
                {
                    RemoveFrameCross.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
                    ViewModel.IsInitialState = value;
                }
            }
        }

        /// <summary>
        /// ContentWidth and ContentHeight are refreshed from SizeChanged with the control's
        /// rendered size.
        /// </summary>
        public double ContentHeight
        {
            get { return ( double ) GetValue( ContentHeightProperty ); }
            set { SetValue( ContentHeightProperty, value ); }
        }
        public static readonly DependencyProperty ContentHeightProperty =
        DependencyProperty.Register( "ContentHeight", typeof( double ), typeof( FrameItem ), null );

        public double ContentWidth
        {
            get { return ( double ) GetValue( ContentWidthProperty ); }
            set { SetValue( ContentWidthProperty, value ); }
        }
        public static readonly DependencyProperty ContentWidthProperty =
        DependencyProperty.Register( "ContentWidth", typeof( double ), typeof( FrameItem ), null );

        public Grid RemoveFrameCross
        {
            get { return ( Grid ) GetValue( RemoveFrameCrossProperty ); }
            set { SetValue( RemoveFrameCrossProperty, value ); }
        }
        public static readonly DependencyProperty RemoveFrameCrossProperty =
        DependencyProperty.Register( "RemoveFrameCross", typeof( Grid ), typeof( FrameItem ), null );

        /// <summary>
        /// True while the press began on a connector base or on a connector being re-targeted;
        /// mouse moves then steer the owner's drag arrow instead of moving the frame.
        /// </summary>
        private bool isConnectorDragging;

        public ObservableCollection<FrameConnector> FrameConnectors
        {
            get { return ( ObservableCollection<FrameConnector> ) GetValue( FrameConnectorsProperty ); }
            set { SetValue( FrameConnectorsProperty, value ); }
        }
        /// <summary>
        /// Holds one outgoing FrameConnector per condition of the view model, kept in sync by
        /// Conditions_CollectionChanged and UpdateConnections.
        /// </summary>
        private static readonly DependencyProperty FrameConnectorsProperty =
          DependencyProperty.Register( "FrameConnectors", typeof( ObservableCollection<FrameConnector> ), typeof( FrameItem ), null );

        public double ArrowMargin
        {
            get { return ( double ) GetValue( ArrowMarginProperty ); }
            set { SetValue( ArrowMarginProperty, value ); }
        }

        public static readonly DependencyProperty ArrowMarginProperty =
           DependencyProperty.Register( "ArrowMargin", typeof( double ), typeof( FrameItem ), null );

        public Point Location
        {
            get { return ( Point ) GetValue( LocationProperty ); }
            set { SetValue( LocationProperty, value ); }
        }

        /// <summary>
        /// Every change to the value, whether from a setter, a binding or the storyboard, calls
        /// OnLocationChanged, which moves the element on the canvas.
        /// </summary>
        public static readonly DependencyProperty LocationProperty =
           DependencyProperty.Register( "Location", typeof( Point ), typeof( FrameItem ), new PropertyMetadata( OnLocationChanged ) );

        private bool isAnimating;
        private MouseOver mouseOver;

        /// <summary>
        /// The member names double as visual state names and as the Tag strings of template parts,
        /// so they are compared and parsed as text.
        /// </summary>
        private enum MouseOver
        {
            Nothing = 0,
            RemoveFrame = 1,
            ConnectorBase = 2,
            EditState = 3,
            LinkState = 4,
            EditLifecycle = 5,
            ConnectorMove = 6,
        }

        #endregion /* State */

        #region /* Initialize */

        public FrameItem()
        {
            this.DefaultStyleKey = typeof( FrameItem );
            FrameConnectors = new ObservableCollection<FrameConnector>();
            InitializeStoryboard();
            this.SizeChanged += FrameItem_SizeChanged;
        }

        /// <summary>
        /// After a resize, the connector endpoints are recomputed against the new edges, and Owner
        /// re-applies its theme layout.
        /// </summary>
        private void FrameItem_SizeChanged( object sender, SizeChangedEventArgs e )
        {
            ContentWidth = e.NewSize.Width;
            ContentHeight = e.NewSize.Height;
            MoveConnections( false );
            Owner.ApplyThemeLayout();
        }

        /// <summary>
        /// Builds a 0.5-second cubic-eased PointAnimation that targets this control's Location
        /// property by path.
        /// </summary>
        private void InitializeStoryboard()
        {
            Duration shortTime = new Duration( TimeSpan.FromSeconds( 0.5 ) );
            pointAnimation = new PointAnimation()
            {
                To = new Point(),
                Duration = shortTime,
                EasingFunction = new CubicEase()
            };
            Storyboard.SetTarget( pointAnimation, this );
            Storyboard.SetTargetProperty( pointAnimation, new PropertyPath( "Location" ) );

            locationAnimator = new Storyboard();
            locationAnimator.Children.Add( pointAnimation );
            // On completion the storyboard is stopped so it no longer holds Location, and the final
            // point is written to Location after isAnimating is cleared, so MoveItemBy takes its
            // normal path and connectors are laid out without auto-layout.
            locationAnimator.Completed += ( a, b ) =>
            {
                isAnimating = false;
                Point p = ( Point ) pointAnimation.To;
                locationAnimator.Stop();
                Location = p;
            };
        }

        /// <summary>
        /// Detaching before attaching keeps a single subscription when the same view model's
        /// collection is already hooked.
        /// </summary>
        protected override void OnContentChanged( object oldContent, object newContent )
        {
            if ( ViewModel == null )
            {
                return;
            }
            ViewModel.Conditions.CollectionChanged -= Conditions_CollectionChanged;
            ViewModel.Conditions.CollectionChanged += Conditions_CollectionChanged;
            base.OnContentChanged( oldContent, newContent );
        }

        /// <summary>
        /// Add and Remove are handled item by item; any other action, such as Reset, Replace or
        /// Move, rebuilds every outgoing connector through UpdateConnections.
        /// </summary>
        private void Conditions_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            if ( e.Action == NotifyCollectionChangedAction.Add )
            {
                List<FrameConnector> added = new List<FrameConnector>();
                foreach ( ConditionViewModel condition in e.NewItems )
                {
                    added.Add( AddConnection( condition ) );
                }
            }
            else if ( e.Action == NotifyCollectionChangedAction.Remove )
            {
                foreach ( ConditionViewModel condition in e.OldItems )
                {
                    RemoveConnection( condition );
                }
            }
            else
            {
                UpdateConnections();
            }
        }
        #endregion /* Initialize */
        #region /* Properties/Events */

        /// <summary>
        /// Returns uint.MaxValue when there is no content.
        /// </summary>
        public uint Id
        {
            get
            {
                if ( Content == null )
                {
                    return uint.MaxValue;
                }
                return ( Content as FrameViewModel ).Id;
            }
        }

        public FramesControl Owner { get; set; }

        public FrameViewModel ViewModel
        {
            get
            {
                if ( Content == null )
                {
                    return null;
                }
                return Content as FrameViewModel;
            }
        }

        private static void OnLocationChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            Point p = ( Point ) e.NewValue;
            ( d as FrameItem ).MoveItemTo( p );
        }

        /// <summary>
        /// Finds the target frame by condition.NextId, wires the connector's Edit, Remove and
        /// HeadHover events to this frame, then registers it both locally and with Owner.
        /// </summary>
        public FrameConnector AddConnection( ConditionViewModel condition )
        {
            FrameItem next = Owner.GetFrameItem( condition.NextId );
            FrameConnector connector = new FrameConnector( condition, this, next );
            connector.Edit += FrameConnectorEdit;
            connector.Remove += FrameConnectorRemove;
            connector.HeadHover += FrameConnectorHeadHover;
            FrameConnectors.Add( connector );
            Owner.AddItemConnector( connector );
            return connector;
        }

        /// <summary>
        /// Returning right after Remove means the foreach never continues over the changed
        /// collection; returns null when no connector's condition matches.
        /// </summary>
        public FrameConnector RemoveConnection( ConditionViewModel condition )
        {
            foreach ( FrameConnector connection in FrameConnectors )
            {
                if ( connection.ConditionViewModel == condition )
                {
                    FrameConnectors.Remove( connection );
                    Owner.RemoveConnector( connection );
                    return connection;
                }
            }
            return null;
        }

        /// <summary>
        /// Drops every outgoing connector both locally and in Owner, recreates one per current
        /// condition, then lays them all out without auto-layout.
        /// </summary>
        public void UpdateConnections()
        {
            FrameConnectors.Clear();
            Owner.RemoveConnectors( this, FramesControl.Direction.From );
            foreach ( ConditionViewModel condition in ViewModel.Conditions )
            {
                AddConnection( condition );
            }
            MoveConnections( false );
        }

        private void FrameConnectorHeadHover( FrameConnector connector, double x, double y, bool show )
        {
            Owner.ShowRemoveLinkMessage( x, y, show );
        }

        /// <summary>
        /// Removes the condition from the view model; the resulting Remove notification then drops
        /// the connector through Conditions_CollectionChanged.
        /// </summary>
        private void FrameConnectorRemove( FrameConnector connector )
        {
            ViewModel.RemoveConnection( connector.ConditionViewModel );
        }

        private void FrameConnectorEdit( FrameConnector connector )
        {
            connector.ConditionViewModel.Edit();
        }

        #endregion /* Properties/Events */

        #region /* Mouse */

        /// <summary>
        /// Set on mouse enter and cleared on mouse leave by this class.
        /// </summary>
        public bool IsMouseOver { get; set; }

        private bool isChangingLifeCycle = false;

        protected override void OnMouseEnter( MouseEventArgs e )
        {
            IsMouseOver = true;
            UpdateVisualStates();
        }

        protected override void OnMouseLeave( MouseEventArgs e )
        {
            IsMouseOver = false;
            mouseOver = MouseOver.Nothing;
            UpdateVisualStates();
        }

        /// <summary>
        /// Example: lastPosition (100,50) and position (110,48) give delta (10,-2), which Unscale
        /// at scale 2 turns into (5,-1).
        /// </summary>
        protected override void OnMouseMove( MouseEventArgs e )
        {
            Point position = e.GetPosition( null );
            Point delta = new Point( position.X - lastPosition.X, position.Y - lastPosition.Y );

            if ( isDragging )
            {
                lastPosition = position;
                if ( isConnectorDragging )
                {
                    Owner.MoveDragArrow( this, Unscale( e.GetPosition( Owner ) ) );
                    return;
                }

                // Holding Ctrl while dragging also moves the frame's group by the same delta.
                bool moveGroup = ( Keyboard.Modifiers & ModifierKeys.Control ) == ModifierKeys.Control;
                // In theme mode, frames other than the initial one can only move vertically.
                if ( Globals.Shell.IsTheme && !IsInitialState )
                {
                    delta.X = 0;
                }
                MoveItemBy( Unscale( delta ), moveGroup );
                Owner.ScrollIntoView( this );
                Owner.InvalidateMeasure();
            }
            else
            {
                // When not dragging, a Tag that parses as a MouseOver name picks the hover
                // message; untagged or unrecognised elements fall back to EditState.
                if ( Enum.TryParse( ( e.OriginalSource as FrameworkElement ).Tag as string, out MouseOver over ) )
                {
                    mouseOver = over;
                    UpdateVisualStates();
                    return;
                }
                mouseOver = MouseOver.EditState;
                UpdateVisualStates();
            }
        }

        /// <summary>
        /// Tags the pressed element as ConnectorMove and replays the press, so
        /// OnMouseLeftButtonDown takes its connector-move branch; movedConnector must be set before
        /// that call.
        /// </summary>
        public void BeginMoveDragArrow( FrameConnector connector, MouseButtonEventArgs e )
        {
            ( e.OriginalSource as FrameworkElement ).Tag = MouseOver.ConnectorMove.ToString();
            movedConnector = connector;
            this.OnMouseLeftButtonDown( e );
        }

        private FrameConnector movedConnector;

        /// <summary>
        /// A release over the remove cross deletes this frame through the owner's view model and
        /// marks the event handled.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp( MouseButtonEventArgs e )
        {
            base.OnPreviewMouseLeftButtonUp( e );
            string tag = ( e.OriginalSource as FrameworkElement ).Tag as string;
            if ( tag == MouseOver.RemoveFrame.ToString() )
            {
                Owner.ViewModel.RemoveFrame( Id );
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Presses are ignored while the view model is editing. A press on the remove cross returns
        /// before any drag starts, leaving removal to the preview release. Example for the
        /// connector base: Location (40,30) and size 120×60 start the arrow at (100,97), bottom
        /// centre plus 7.
        /// </summary>
        protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
        {
            if ( ViewModel.IsEditing )
            {
                return;
            }
            ISelectable selectable = Content as ISelectable;
            if ( selectable != null )
            {
                selectable.Select( true );
            }
            FrameworkElement target = e.OriginalSource as FrameworkElement;
            Owner.SetConnectorBeingMoved( null );
            Owner.BringToFront( this );
            Point p;
            if ( target.Tag as string == MouseOver.RemoveFrame.ToString() )
            {
                e.Handled = true;
                return;
            }
            else if ( target.Tag as string == MouseOver.ConnectorBase.ToString() )
            {
                isConnectorDragging = true;
                Point to = new Point( Location.X + ( ActualWidth / 2 ), Location.Y + ActualHeight + 7 );
                Owner.ShowDragArrow( this, to, Unscale( e.GetPosition( Owner ) ) );
            }
            else if ( target.Tag as string == MouseOver.ConnectorMove.ToString() )
            {
                isConnectorDragging = true;
                movedConnector.ShowConnectorTo( false );
                Point to = new Point(movedConnector.ConnectorTo.X1,movedConnector.ConnectorTo.Y1);
                Owner.SetConnectorBeingMoved( movedConnector );
                Owner.ShowDragArrow( this, to, Unscale( e.GetPosition( Owner ) ) );
            }

            // Remembered here so the release can tell whether the click began on the lifecycle
            // part.
            isChangingLifeCycle = ( string ) target.Tag == MouseOver.EditLifecycle.ToString();
            isDragging = true;
            lastPosition = p = startPosition = e.GetPosition( null );
            this.CaptureMouse();
            mouseOver = MouseOver.Nothing;
            UpdateVisualStates();
        }

        /// <summary>
        /// Converts a position measured on screen into canvas units by dividing by the global
        /// scale, so (250,100) at scale 1.25 becomes (200,80).
        /// </summary>
        private Point Unscale( Point p )
        {
            double scale = Globals.UIState.Scale;
            return new Point( p.X / scale, p.Y / scale );
        }

        public void SaveLocationInDataModel()
        {
            if ( ViewModel != null )
            {
                ViewModel.Location = Location;
            }
        }

        /// <summary>
        /// Release either ends a frame or connector drag or, when the pointer never moved, treats
        /// the press as a click.
        /// </summary>
        protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
        {
            bool didDrag = isDragging;
            Point delta = new Point( startPosition.X - lastPosition.X, startPosition.Y - lastPosition.Y );
            // zeroDelta is true when the press point and the last drag point differ, that is, when
            // the pointer actually moved.
            bool zeroDelta = delta.X != 0 || delta.Y != 0;
            Owner.ReleaseDragArrow( zeroDelta );
            bool wasConnectorDragging = isConnectorDragging;
            isConnectorDragging = false;
            isDragging = false;
            ReleaseMouseCapture();
            // After a drag, the position is copied to the view model only when
            // Owner.ApplyThemeLayout returns false.
            if ( didDrag && !Owner.ApplyThemeLayout() )
            {
                SaveLocationInDataModel();
            }
            // The click path: the lifecycle part opens lifecycle editing; no modifier opens the
            // editor through Dispatcher.BeginInvoke, so it runs after this input handling ends;
            // Ctrl alone toggles selection.
            if ( !zeroDelta && !wasConnectorDragging )
            {
                if ( isChangingLifeCycle )
                {
                    ( DataContext as FrameViewModel ).IsEditingLifecycle = true;
                    return;
                }
                else if ( Keyboard.Modifiers.Equals( ModifierKeys.None ) && !Keyboard.Modifiers.Equals( ModifierKeys.Control ) )
                {
                    Dispatcher.BeginInvoke( new Action( () =>
                    {
                        ViewModel.Edit();
                    } ) );
                    return;
                }
                else if ( !Keyboard.Modifiers.Equals( ModifierKeys.None ) && Keyboard.Modifiers.Equals( ModifierKeys.Control ) )
                {
                    ViewModel.IsSelected = !ViewModel.IsSelected;
                }
            }
        }

        /// <summary>
        /// Switches the visual state directly, independent of the mouseOver field.
        /// </summary>
        public void ShowLinkStateMessage( bool enable )
        {
            if ( enable )
            {
                VisualStateManager.GoToState( this, MouseOver.LinkState.ToString(), true );
            }
            else
            {
                VisualStateManager.GoToState( this, MouseOver.Nothing.ToString(), true );
            }
        }

        private void UpdateVisualStates()
        {
            VisualStateManager.GoToState( this, mouseOver.ToString(), true );
        }

        #endregion /* Mouse */

        #region /* Layout */

        /// <summary>
        /// Negative coordinates are clamped by shifting the other frames instead. Example: left 10
        /// with delta.X -25 gives newLeft -15, so Owner.MoveOthers(this, 15, 0) runs and newLeft
        /// becomes 0.
        /// </summary>
        private void MoveItemBy( Point delta, bool moveGroup )
        {
            if ( delta.X == 0 && delta.Y == 0 )
            {
                return;
            }
            // Get current left/top
            double left = Canvas.GetLeft( this );
            if ( double.IsNaN( left ) )
            {
                left = 0;
            }
            double top = Canvas.GetTop( this );
            if ( double.IsNaN( top ) )
            {
                top = 0;
            }
            // Offset them by delta, but don't allow negative
            double newLeft = left + delta.X;
            double newTop = top + delta.Y;
            if ( newLeft < 0 )
            {
                Owner.MoveOthers( this, -newLeft, 0 );
                newLeft = 0;
            }
            if ( newTop < 0 )
            {
                Owner.MoveOthers( this, 0, -newTop );
                newTop = 0;
            }

            if ( moveGroup )
            {
                Owner.MoveGroup( this, delta.X, delta.Y );
            }
            // Set new left/top
            Canvas.SetLeft( this, newLeft );
            Canvas.SetTop( this, newTop );
            if ( !isAnimating )
            {
                // Writing Location re-enters MoveItemTo through OnLocationChanged, which finds a
                // zero delta against the Canvas values just set and stops the recursion.
                Location = new Point( newLeft, newTop );
                MoveConnections( false );
            }
            else
            {
                // While animating, the storyboard owns Location, so only the connectors are moved,
                // with auto-layout.
                MoveConnections( true );
            }
        }

        /// <summary>
        /// Converts an absolute target into an offset from the current Canvas.Left/Top, treating
        /// unset (NaN) values as 0; target (50,20) from (30,20) gives delta (20,0).
        /// </summary>
        private void MoveItemTo( Point point )
        {
            // Get current left/top
            double left = Canvas.GetLeft( this );
            if ( double.IsNaN( left ) )
            {
                left = 0;
            }
            double top = Canvas.GetTop( this );
            if ( double.IsNaN( top ) )
            {
                top = 0;
            }
            Point delta = new Point( point.X - left, point.Y - top );
            if ( delta.X == 0 && delta.Y == 0 )
            {
                return;
            }
            MoveItemBy( delta, false );
        }

        /// <summary>
        /// Owner supplies the connectors in both directions, so incoming links follow this frame as
        /// well.
        /// </summary>
        private void MoveConnections( bool autoLayout )
        {
            foreach ( FrameConnector connector in Owner.GetConnectionsToOrFrom( this ) )
            {
                connector.MoveConnection( autoLayout );
            }
        }

        /// <summary>
        /// Pauses any running animation, retargets To, and restarts the storyboard from the current
        /// Location; the Completed handler commits the final point.
        /// </summary>
        internal void AnimationPosition( Point point )
        {
            if ( isAnimating )
            {
                locationAnimator.Pause();
            }
            isAnimating = true;
            pointAnimation.To = point;
            locationAnimator.Begin();
        }

        #endregion /* Layout */

    }
}
