/*
 * Puts the shared UndoManager on the toolbar. CanUndo and CanRedo read the manager's state live,
 * and its change callback is passed on as property notifications so bound buttons enable and
 * disable. Undo and Redo wrap the manager call between begin and end events and an ignore push and
 * pop.
 */
using Caliburn.Micro;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarControlViewModel : PropertyChangedBase
  {
    [ImportingConstructor]
    public ToolbarControlViewModel()
    {
      // Subscribing in the constructor keeps the CanUndo and CanRedo bindings current for as long
      // as this instance lives.
      UndoManager.PropertyChanged += UndoManager_PropertyChanged;
    }

    public bool CanUndo
    {
      get { return UndoManager.CanUndo; }
    }
    public bool CanRedo
    {
      get { return UndoManager.CanRedo; }
    }

    void UndoManager_PropertyChanged(string propertyName)
    {
      // Only the two names this class exposes are forwarded, and any other property name is
      // ignored.
      if (propertyName == "CanUndo")
        NotifyOfPropertyChange(() => CanUndo);
      else if (propertyName == "CanRedo")
        NotifyOfPropertyChange(() => CanRedo);
    }

    public void Undo()
    {
      // Order matters. The ignore is pushed first, then the begin event goes out before the undo,
      // so handlers run inline by action => action() see the state before it. End, pop and clear
      // follow in that order.
      UndoManager.PushIgnore();
      _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoBeginEvent(), action => action());
      UndoManager.Undo();
      _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoEndEvent(), action => action());
      UndoManager.PopIgnore();
      UndoManager.ClearIgnore();
    }

    public void Redo()
    {
      // Uses the same bracketing as Undo, applied to Redo.
      UndoManager.PushIgnore();
      _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoBeginEvent(), action => action());
      UndoManager.Redo();
      _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoEndEvent(), action => action());
      UndoManager.PopIgnore();
      UndoManager.ClearIgnore();
    }

    //------------------------------
    // Is Show Stack Visible
    //------------------------------
    public bool IsShowStackVisible
    {
      get { return false; }
    }
  }
}
