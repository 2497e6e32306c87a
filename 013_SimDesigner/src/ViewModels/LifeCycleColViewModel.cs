/*
 * Keeps an observable list of lifecycle view models in the same order as the scenario file's event
 * view collection, and a list of entries in a shared LifeCycleSelector that is paired with it by
 * position. ResetAll rebuilds the list from the file when the class is built, after a move and at
 * the end of an undo or redo. Creating, deleting and moving lifecycles change the file's
 * collection first, then rebuild or adjust the view models. The constructor subscribes to the
 * global event aggregator, so Detach must be called to unsubscribe and to detach every child view
 * model. Deletion removes the view model through a LifecycleDeletedEvent that this class also
 * handles.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using EventViewType = Zalrevel.ScenarioFileLib.EventViewType;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using System.Threading;
using Serilog;

namespace SimDesigner.ViewModels
{
    public class LifeCycleColViewModel :
        ViewModelBase,
        IHandle<LifecycleDeletedEvent>,
        IHandle<LifecycleNameChangedEvent>,
        IHandle<LifecycleColorChangedEvent>,
        IHandle<UndoRedoEndEvent>

    {
        /// <summary>
        /// Its Items are read and written by position, so they must line up with Lifecycles.
        /// </summary>
        private LifeCycleSelector lifeCycleSelector;
        private readonly Scenario scenario;
        private ObservableCollection<LifeCycleViewModel> lifecycles = new ObservableCollection<LifeCycleViewModel>();
        /// <summary>
        /// Holds the highest number found after the default name in existing lifecycle names;
        /// GetNextLifeCycleName reads it and then increments it.
        /// </summary>
        private int currentLifeCycleExtension = 1;
        /// <summary>
        /// Only UpdateCurrentLifecycleExtension reads this, to recognise generated names.
        /// </summary>
        private string baseLifeCycleName = Resources.Application.LifeCycle_DefaultName;

        #region Constructors
        public LifeCycleColViewModel( Scenario scenario, LifeCycleSelector LifeCycleSelector )
        {
            this.scenario = scenario;
            lifeCycleSelector = LifeCycleSelector;
            // The subscription lasts until Detach is called.
            Globals.EventAggregator.SubscribeOnPublishedThread( this );
            ResetAll();
        }
        #endregion

        #region Event Handling

        public virtual void Detach()
        {
            lifecycles.Apply( l => l.Detach() );
            Globals.EventAggregator.Unsubscribe( this );
        }

        /// <summary>
        /// Appends the event view to the scenario file, the view model to Lifecycles and a selector
        /// entry at the end, so positions stay paired. A null item, or one without an event view,
        /// only raises the Next* notifications.
        /// </summary>
        public void Add( LifeCycleViewModel newLifeCycle )
        {
            if (newLifeCycle != null && newLifeCycle.EventView != null)
            {
                scenario.ScenarioFile.EventViews.EventViewCol.Add( newLifeCycle.EventView );
                Lifecycles.Add( newLifeCycle );
                NotifyOfPropertyChange( () => Lifecycles );
                NotifyOfPropertyChange( () => NextLifeCycleIndex );
                lifeCycleSelector.AddNewItem( newLifeCycle.EventView.DisplayName.PrimitiveValue, newLifeCycle.LifecycleColor );
            }
            NotifyOfPropertyChange( () => NextLifeCycleIndex );
            NotifyOfPropertyChange(() => NextLifeCycleColor);
        }

        /// <summary>
        /// Builds a lifecycle but does not add it. The name comes from GetNextLifeCycleName, which
        /// advances the counter. The index is one above the current highest, and the colour follows
        /// the last lifecycle's colour.
        /// </summary>
        public LifeCycleViewModel CreateNextLifeCycle()
        {
            var ev = DataModelHelpers.CreateEventView( GetNextLifeCycleName() );
            var lifecycleIndex = NextLifeCycleIndex;
            var colorIndex = NextLifeCycleColor;
            return new LifeCycleViewModel( scenario, ev, lifecycleIndex, colorIndex );
        }
        public void CreateAndAdd()
        {
            // The creation and the add run inside one undo batch, so undo treats them as a single
            // step.
            using (UndoManager.CreateBatch("CreateEventView")) {
                var result = CreateNextLifeCycle();
                result.IsViewExpanded = true; // Make sure new item is expanded!
                Add( result );

            }
        }

        /// <summary>
        /// Finds the deleted event view by reference and renumbers the remaining lifecycles 0..n-1,
        /// then recomputes the name counter. The view model is detached only after it has left the
        /// list. Events for event views that are not in the list are ignored.
        /// </summary>
        public Task HandleAsync( LifecycleDeletedEvent message, CancellationToken cancellationToken )
        {
            if (message.Lifecycle != null )
            {
                var lifeCycle = Lifecycles.FirstOrDefault( l => l.EventView == message.Lifecycle );
                if (lifeCycle != null)
                {
                    lifecycles.Remove( lifeCycle );
                    UpdateLifeCycleIndices();
                    UpdateCurrentLifecycleExtension();
                    NotifyOfPropertyChange( () => Lifecycles );
                    NotifyOfPropertyChange( () => NextLifeCycleIndex );
                    lifeCycle.Detach();
                }
            }
                
            return Task.CompletedTask;
        }
        /// <summary>
        /// Copies every lifecycle's name to the selector item at the same position. The message
        /// contents are not read, so any rename refreshes all names.
        /// </summary>
        public Task HandleAsync( LifecycleNameChangedEvent message, CancellationToken cancellationToken )
        {
            var i = 0;
            foreach( var l in Lifecycles )
            {
                lifeCycleSelector.Items[i++].DisplayName = l.DisplayName;
            }
            return Task.CompletedTask;
        }



        /// <summary>
        /// Does the same positional copy as for names, but for colours. ResetAll also calls this to
        /// push the rebuilt colours into the selector.
        /// </summary>
        public Task HandleAsync(LifecycleColorChangedEvent message, CancellationToken token)
        {
            var i = 0;
            foreach( var l in Lifecycles )
            {
                lifeCycleSelector.Items[i++].Color = l.LifecycleColor;
            }
            NotifyOfPropertyChange("Color"); // Makes ctxt menu to match new color
            NotifyOfPropertyChange("NextLifeCycleColor"); // updates the creation color
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilding throws away the old view models, so expanded state is carried over by display
        /// name. Lifecycles that share a name share the state, and a renamed one comes back
        /// collapsed. The rule in ResetAll that expands the first lifecycle is overwritten here.
        /// </summary>
        public Task HandleAsync( UndoRedoEndEvent e, CancellationToken cancellationToken )
        {
            // Save the isExpanded state for later
            var expanded = new List<string>();
            Lifecycles.Where( l => l.IsViewExpanded == true ).Apply( m => expanded.Add( m.DisplayName ) );
            ResetAll();
            lifecycles.Apply( l => l.IsViewExpanded = expanded.Contains( l.DisplayName ) );
            return Task.CompletedTask;
        }


        #endregion


        #region View property bindings

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public bool IsEditable
        {
            get
            {
                return false;
            }
        }


        public ObservableCollection<LifeCycleViewModel> Lifecycles
        {
            get { return lifecycles; }
        }

        #endregion

        #region Command property bindings

        /// <summary>
        /// A new command object is built each time this is read. Can-execute reads CanDelete, which
        /// ResetAll sets to false only for the first lifecycle.
        /// </summary>
        public ICommand DeleteLifeCycleCommand
        {
            get
            {
                return new DelegateCommand(
                    ( sel ) =>
                    {
                        DeleteLifeCycle( sel as LifeCycleViewModel );
                    },
                    ( sel ) =>
                    {
                        return sel != null && ( sel as LifeCycleViewModel ).CanDelete;
                    } );
            }
        }

        public ICommand MovePhaseUpCommand
        {
            get
            {
                return new DelegateCommand(
                    ( sel ) =>
                    {
                        MovePhase( sel as LifeCycleViewModel, -1 );
                    },
                    ( sel ) =>
                    {
                        return sel != null;
                    } );
            }
        }

        public ICommand MovePhaseDownCommand
        {
            get
            {
                return new DelegateCommand(
                    ( sel ) =>
                    {
                        MovePhase( sel as LifeCycleViewModel, 1 );
                    },
                    ( sel ) =>
                    {
                        return sel != null;
                    } );
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// steps is -1 or +1. The commands check only for a selection, so moving the first phase up
        /// or the last phase down does nothing.
        /// </summary>
        private void MovePhase( LifeCycleViewModel lifeCycle, int steps )
        {
            // Stays -1 when the lifecycle is not found or cannot move, which leaves the start
            // element unchanged.
            int newStartFrameId = -1;

            for( int i = 0; i < lifecycles.Count; i++ )
            {
                lifecycles[ i ].ForceColor();
            }

            for( int i = 0; i < lifecycles.Count; i++ )
            {
                if( lifecycles[ i ] == lifeCycle )
                {
                    // Uses the position in Lifecycles as the position in the file's collection,
                    // which relies on Lifecycles following the file's order as ResetAll builds it.
                    if( i + steps < 0 || i + steps >= scenario.ScenarioFile.EventViews.EventViewCol.Count )
                        return;
                    var ev = scenario.ScenarioFile.EventViews.EventViewCol[ i ];
                    scenario.ScenarioFile.EventViews.EventViewCol.RemoveAt( i );
                    scenario.ScenarioFile.EventViews.EventViewCol.Insert( i + steps, ev );
                    newStartFrameId = i + steps;

                    // Publishes the move, then rebuilds every view model from the reordered file
                    // collection, which also renumbers them.
                    Globals.EventAggregator.PublishAsync( new LifecycleMovedEvent(), f => f() );
                    ResetAll();
                    break;
                }
            }

            // Makes sure the first lifecycle has a frame, since the start-element update below
            // reads its first frame.
            if( (scenario.ScenarioFile.EventViews.EventViewCol[0].Frames == null) || (scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol.Count == 0) )
                Globals.Shell.Frames.AddFrameToFirstLifeCycle();
            // The first lifecycle changed if the moved one landed at 0, or if the one at 0 moved
            // down to 1. For example, moving index 0 with steps +1 gives newStartFrameId 1, and
            // the former second lifecycle is now first. The start element is then set to the first
            // frame of the new first lifecycle.
            if (newStartFrameId == 0 || (newStartFrameId == 1 && steps == 1))
            {
                scenario.ScenarioFile.StartExecutionElementStorageId = scenario.ScenarioFile.EventViews.EventViewCol[ 0 ].Frames.ExecutionElementCol[ 0 ].StorageId;
            }
        }

        /// <summary>
        /// The only awaited call returns a completed task, so the whole rebuild finishes before
        /// control goes back to the caller, including the constructor.
        /// </summary>
        private async void ResetAll()
        {
            lifecycles.Apply( l => l.Detach() );
            lifecycles.Clear();
            if (scenario.ScenarioFile.EventViews != null)
            {
                // Only the first non-null event view is expanded and protected from deletion.
                bool expanded = true;
                foreach (EventViewType ev in scenario.ScenarioFile.EventViews.EventViewCol)
                {
                    if (ev != null)
                    {
                        // When the event view stores no valid colour index, the colour falls back
                        // to the one after the previous lifecycle's colour.
                        var Color = NextLifeCycleColor;
                        if( ev.IsValidColorIndex)
                            Color = (int)ev.ColorIndex;
                        // NextLifeCycleIndex reads the list built so far, so indices come out as
                        // 0, 1, 2 in file order.
                        var l = new LifeCycleViewModel( scenario, ev, NextLifeCycleIndex, Color );
                        l.IsViewExpanded = expanded; // Expand the first lifecycle by default.
                        l.CanDelete = !expanded;
                        expanded = false;
                        lifecycles.Add( l );
                    }
                }
            }
            ;
            await HandleAsync( new LifecycleColorChangedEvent(), new CancellationToken() ); // Called to update SelectionModel
            UpdateCurrentLifecycleExtension();
        }

        /// <summary>
        /// Sets each lifecycle's index to its position, closing the gap a removal leaves.
        /// </summary>
        private void UpdateLifeCycleIndices()
        {
            for( int i = 0; i < Lifecycles.Count(); i++ )
            {
                Lifecycles[ i ].UpdateLifeCycleIndex( i );
            }
        }

        /// <summary>
        /// Sets the counter to the highest number after the default name. For example, names "base
        /// 2" and "base 5" give 5. Names with no number, or no matching names at all, leave it at
        /// 1.
        /// </summary>
        private void UpdateCurrentLifecycleExtension()
        {
            currentLifeCycleExtension = 1;
            foreach (var cyc in lifecycles)
            {
                if (cyc.DisplayName.StartsWith( baseLifeCycleName ))
                {
                    int nr = 1;
                    if (int.TryParse( cyc.DisplayName.Substring( baseLifeCycleName.Length ).Trim(), out nr ))
                    {
                        if (nr > currentLifeCycleExtension)
                            currentLifeCycleExtension = nr;
                    }
                }
            }
            NotifyOfPropertyChange( () => NextLifeCycleIndex );
            NotifyOfPropertyChange(() => NextLifeCycleColor);
        }

        private string GetNextLifeCycleName()
        {
            // The post-increment tries the current counter first and then bumps it. If the name
            // exists, the recursive call keeps advancing until it finds a free name, and the loop
            // then ends. For example, counter 5 with "base 5" taken yields "base 6" and leaves the
            // counter at 7.
            string name = Resources.Application.LifeCycle_DefaultName + " " + currentLifeCycleExtension++;
            while( DataModelHelpers.FindEventView( scenario.ScenarioFile, name ) != null )
            {
                name = GetNextLifeCycleName();
            }
            return name;
        }

        /// <summary>
        /// Returns one above the highest LifecycleIndex, or 0 when the list is empty; indices 0, 1,
        /// 2 give 3.
        /// </summary>
        public int NextLifeCycleIndex
        {
            get
            {
                if( lifecycles == null || lifecycles.Count <= 0 )
                {
                    return 0;
                }
                return lifecycles.Max( l => l.LifecycleIndex ) + 1;
            }
        }
        /// <summary>
        /// Steps through the colour table after the last lifecycle's colour; a last colour of 4
        /// with a table of 5 entries gives 0.
        /// </summary>
        public int NextLifeCycleColor
        {
            get
            {
                if( lifecycles == null || lifecycles.Count <= 0 )
                {
                    return 0;
                }
                return ( lifecycles[ lifecycles.Count - 1 ].LifecycleColor + 1 ) % Globals.ColorTable.Count;
            }
        }

        /// <summary>
        /// Asks for confirmation only when the lifecycle has frames or handlers. An empty
        /// lifecycle, or one not in the file, skips the dialog.
        /// </summary>
        private void DeleteLifeCycle( LifeCycleViewModel lifeCycle )
        {
            if( lifeCycle != null )
            {
                string message = string.Format( Resources.Application.LifeCycleViewModel_DeleteLifecycleText, lifeCycle.DisplayName );
                MessageBoxResult res = MessageBoxResult.OK;
                if( scenario.ScenarioFile != null && scenario.ScenarioFile.EventViews != null && scenario.ScenarioFile.EventViews.EventViewCol.Contains( lifeCycle.EventView ) )
                {
                    if( ( lifeCycle.EventView.Frames != null && lifeCycle.EventView.Frames.ExecutionElementCol.Count > 0 )
                        || ( lifeCycle.EventView.Handlers != null && lifeCycle.EventView.Handlers.HandlerCol.Count > 0 ) )
                    {
                        res = Globals.MessageBox( message, Resources.Application.WindowTitle_DeleteLifecycle, MessageBoxButton.OKCancel );
                    }
                }
                if( res == MessageBoxResult.OK && scenario.ScenarioFile != null && scenario.ScenarioFile.EventViews != null && scenario.ScenarioFile.EventViews.EventViewCol.Contains( lifeCycle.EventView ) )
                {

                    // Removes the selector entry at the lifecycle's index, if that index is in
                    // range, before its frames and event view are removed.
                    if( lifeCycleSelector.Items.Count() > lifeCycle.LifecycleIndex )
                        lifeCycleSelector.RemoveItem( lifeCycleSelector.Items[ lifeCycle.LifecycleIndex ] );

                    Globals.Shell.Frames.RemoveFramesInLifecycle( lifeCycle.EventView );
                    
                    scenario.ScenarioFile.EventViews.EventViewCol.Remove( lifeCycle.EventView );
                    // The published event makes this class's own handler drop and detach the view
                    // model and renumber the rest.
                    Globals.EventAggregator.PublishAsync( new LifecycleDeletedEvent( lifeCycle.EventView ), (f) => f() );

                    // Deleting the last lifecycle creates a new one, so the file keeps at least
                    // one.
                    if(scenario.ScenarioFile.EventViews.EventViewCol.Count <= 0)
                    {
                        CreateAndAdd();
                    }

                    // If no lifecycle has any frame left, a frame is added.
                    if (scenario.ScenarioFile.EventViews.EventViewCol.All(ev => ev.Frames == null || ev.Frames.ExecutionElementCol.Count == 0))
                    {
                        Globals.Shell.Frames.AddFrame();
                    }
                }
            }
            NotifyOfPropertyChange( () => NextLifeCycleIndex );
            NotifyOfPropertyChange( () => NextLifeCycleColor );
        }
        #endregion
    }
}
