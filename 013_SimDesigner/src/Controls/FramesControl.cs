using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SimDesigner.ViewModels;

namespace SimDesigner.Controls
{
    /// <summary>
    /// The canvas of the scenario's states (frames) and the connectors between them. It holds one
    /// FrameItem per FrameViewModel of its ViewModel and the connectors those items add, draws the
    /// arrow while a link is dragged, and lays the frames out when the view model asks.
    /// </summary>
    public class FramesControl : Canvas
    {
        /// <summary>Which connectors of an item: those leaving it, arriving at it, or both.</summary>
        public enum Direction
        {
            From,
            To,
            Both,
        }

        /// <summary>
        /// Set when a scenario is loaded from a blank template: the initial state is centred in
        /// the view the next time the frames are built.
        /// </summary>
        public static bool CenterInitialState { get; set; }

        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(FramesViewModel), typeof(FramesControl), new PropertyMetadata(null, OnViewModelChanged));

        public FramesViewModel ViewModel
        {
            get { return (FramesViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        readonly List<FrameItem> items = new List<FrameItem>();
        readonly List<FrameConnector> connectors = new List<FrameConnector>();
        readonly FrameConnector dragArrow;
        readonly TextBlock removeLinkMessage;
        FrameItem dragSource;
        FrameConnector connectorBeingMoved;

        public FramesControl()
        {
            dragArrow = new FrameConnector { Visibility = Visibility.Collapsed, IsHitTestVisible = false };
            removeLinkMessage = new TextBlock
            {
                Text = Localization.TranslateGUI("RemoveLink"),
                Visibility = Visibility.Collapsed,
                IsHitTestVisible = false,
                Background = Brushes.LightYellow,
            };
            SetZIndex(dragArrow, int.MaxValue);
            SetZIndex(removeLinkMessage, int.MaxValue);
            Children.Add(dragArrow);
            Children.Add(removeLinkMessage);
        }

        static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FramesControl)d;
            if (e.OldValue is FramesViewModel old)
            {
                old.FrameViewModels.CollectionChanged -= control.FrameViewModels_CollectionChanged;
                old.Layout -= control.ApplyLayout;
            }
            if (e.NewValue is FramesViewModel vm)
            {
                vm.FrameViewModels.CollectionChanged += control.FrameViewModels_CollectionChanged;
                vm.Layout += control.ApplyLayout;
            }
            control.Rebuild();
        }

        void FrameViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var added = e.NewItems.Cast<FrameViewModel>().Select(AddItem).ToList();
                foreach (var item in added)
                    item.UpdateConnections();
                // Connectors into the new states come from states that were there before.
                foreach (var item in items.Except(added).ToList())
                    item.UpdateConnections();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (FrameViewModel vm in e.OldItems)
                {
                    var item = items.FirstOrDefault(i => i.ViewModel == vm);
                    if (item == null)
                        continue;
                    RemoveConnectors(item, Direction.Both);
                    items.Remove(item);
                    Children.Remove(item);
                }
            }
            else
                Rebuild();
            InvalidateMeasure();
        }

        void Rebuild()
        {
            foreach (var connector in connectors)
                Children.Remove(connector);
            connectors.Clear();
            foreach (var item in items)
                Children.Remove(item);
            items.Clear();
            if (ViewModel == null)
                return;
            foreach (var vm in ViewModel.FrameViewModels)
                AddItem(vm);
            foreach (var item in items)
                item.UpdateConnections();
            if (CenterInitialState)
            {
                CenterInitialState = false;
                var initial = items.FirstOrDefault(i => i.IsInitialState);
                if (initial != null)
                    Dispatcher.BeginInvoke(new Action(() => ScrollIntoView(initial)));
            }
            InvalidateMeasure();
        }

        FrameItem AddItem(FrameViewModel vm)
        {
            var item = new FrameItem { Owner = this, Content = vm };
            SetLeft(item, vm.Location.X);
            SetTop(item, vm.Location.Y);
            item.Location = vm.Location;
            items.Add(item);
            Children.Add(item);
            return item;
        }

        public FrameItem GetFrameItem(uint id) => items.FirstOrDefault(i => i.Id == id);

        public void AddItemConnector(FrameConnector connector)
        {
            connectors.Add(connector);
            Children.Add(connector);
        }

        public void RemoveConnector(FrameConnector connector)
        {
            connectors.Remove(connector);
            Children.Remove(connector);
        }

        public void RemoveConnectors(FrameItem item, Direction direction)
        {
            foreach (var connector in connectors.ToList())
            {
                bool from = connector.ItemFrom == item, to = connector.ItemTo == item;
                if ((direction != Direction.To && from) || (direction != Direction.From && to))
                    RemoveConnector(connector);
            }
        }

        public IEnumerable<FrameConnector> GetConnectionsToOrFrom(FrameItem item)
            => connectors.Where(c => c.ItemFrom == item || c.ItemTo == item).ToList();

        public void BringToFront(FrameItem item)
        {
            int top = items.Count == 0 ? 0 : items.Max(i => GetZIndex(i));
            SetZIndex(item, top + 1);
        }

        /// <summary>Moves every frame and connector except the given one, to make room at an edge.</summary>
        public void MoveOthers(object except, double dx, double dy)
        {
            foreach (var item in items)
                if (item != except)
                    item.Location = new Point(item.Location.X + dx, item.Location.Y + dy);
            foreach (var connector in connectors)
                if (connector != except && connector.ItemFrom != null)
                    connector.MoveConnection(false);
        }

        /// <summary>Moves the other selected frames with the dragged one.</summary>
        public void MoveGroup(FrameItem dragged, double dx, double dy)
        {
            if (dragged.ViewModel == null || !dragged.ViewModel.IsSelected)
                return;
            foreach (var item in items)
                if (item != dragged && item.ViewModel != null && item.ViewModel.IsSelected)
                    item.Location = new Point(Math.Max(0, item.Location.X + dx), Math.Max(0, item.Location.Y + dy));
        }

        public void ScrollIntoView(FrameworkElement element)
        {
            element?.BringIntoView();
        }

        public void ShowRemoveLinkMessage(double x, double y, bool show)
        {
            SetLeft(removeLinkMessage, x + 10);
            SetTop(removeLinkMessage, y + 10);
            removeLinkMessage.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetConnectorBeingMoved(FrameConnector connector)
        {
            connectorBeingMoved = connector;
        }

        public void ShowDragArrow(FrameItem source, Point from, Point to)
        {
            dragSource = source;
            dragArrow.StartPoint = from;
            dragArrow.EndPoint = to;
            dragArrow.Update();
            dragArrow.Visibility = Visibility.Visible;
        }

        public void MoveDragArrow(FrameItem source, Point to)
        {
            if (dragSource != source || dragArrow.Visibility != Visibility.Visible)
                return;
            dragArrow.EndPoint = to;
            dragArrow.Update();
        }

        /// <summary>
        /// Ends a link drag. When the pointer moved and the arrow ends on another frame, the moved
        /// connector is pointed at it, or a new connection to it is made; a moved connector dropped
        /// elsewhere is shown again unchanged.
        /// </summary>
        public void ReleaseDragArrow(bool moved)
        {
            if (dragArrow.Visibility != Visibility.Visible)
                return;
            dragArrow.Visibility = Visibility.Collapsed;
            var end = dragArrow.EndPoint;
            var target = items.FirstOrDefault(i => i != dragSource &&
                new Rect(i.Location, new Size(i.ActualWidth, i.ActualHeight)).Contains(end));
            if (moved && target != null)
            {
                if (connectorBeingMoved != null)
                {
                    connectorBeingMoved.SetToItem(target);
                    connectorBeingMoved.MoveConnection(false);
                }
                else
                    dragSource?.ViewModel?.AddConnectionTo(target.ViewModel);
            }
            connectorBeingMoved?.ShowConnectorTo(true);
            connectorBeingMoved = null;
            dragSource = null;
        }

        /// <summary>
        /// Scenario themes are always laid out automatically: after a frame is moved the whole
        /// layout is applied again and true is returned. Otherwise nothing happens (false).
        /// </summary>
        public bool ApplyThemeLayout()
        {
            if (!Globals.HasShell || !Globals.Shell.IsTheme)
                return false;
            ApplyLayout(GraphvizTypeEnum.dot, false);
            return true;
        }

        /// <summary>Places the frames with the Graphviz layout program and saves their new locations.</summary>
        public void ApplyLayout(GraphvizTypeEnum type, bool arrangeConnections)
        {
            var layout = new FramesLayout(items.Select(i => new FrameLayoutItem(i))) { ArrangeConnections = arrangeConnections };
            var error = layout.RunGraphviz(type);
            if (error != GraphvizErrorEnum.None)
            {
                Log.Error("Graphviz layout failed: {0}", error);
                return;
            }
            layout.ApplyPosition();
            foreach (var item in items)
                item.SaveLocationInDataModel();
            foreach (var connector in connectors)
                connector.MoveConnection(arrangeConnections);
            InvalidateMeasure();
        }

        /// <summary>The canvas is as large as the frames it holds, so a surrounding ScrollViewer can scroll to all.</summary>
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            double width = 0, height = 0;
            foreach (var item in items)
            {
                width = Math.Max(width, item.Location.X + item.DesiredSize.Width);
                height = Math.Max(height, item.Location.Y + item.DesiredSize.Height);
            }
            double scale = Globals.UIState?.Scale ?? 1;
            return new Size(width * scale, height * scale);
        }
    }
}
