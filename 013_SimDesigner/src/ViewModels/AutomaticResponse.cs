/*
 * Pairs a handler execution element with an id and an AutomaticResponseViewModel that edits it.
 * The lifecycle view model is held only weakly. The constructor makes sure the handler has a
 * condition list and at least one condition before building the view model. It then registers
 * itself with the lifecycle for detaching. Detach removes the entry from the lifecycle's cache
 * while the lifecycle is alive, detaches the view model and drops every reference it holds.
 */
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;

namespace SimDesigner.ViewModels {
  public class AutomaticResponse {
    private WeakReference lifeCycle;

    private string id;
    private string displayName;
    private ExecutionElementType handler;
    private AutomaticResponseViewModel frame;

    #region Constructors and Destructor

    public AutomaticResponse(Scenario scenario, string id, ExecutionElementType handler, LifeCycleViewModel lifeCycle, string displayName) {
      this.displayName = displayName;
      this.id = id;
      this.handler = handler;
      this.lifeCycle = new WeakReference(lifeCycle);
      // The view model built below throws unless the handler holds exactly one condition, so a
      // missing or empty condition list gets one default condition first.
      if (handler.Conditions == null) {
        handler.Conditions = new ConditionsType();
      }
      if (handler.Conditions.ConditionCol.Count == 0) {
        handler.Conditions.ConditionCol.Add(ConditionFacade.CreateDefaultCondition("default", 1));
      }
      frame = new AutomaticResponseViewModel(scenario, handler, FrameViewModel.ResponseLocationEnum.Exit, lifeCycle, displayName);
      lifeCycle.RegisterForDetach(this);
    }

    public virtual void Detach() {
      if (lifeCycle != null && lifeCycle.IsAlive) {
        (lifeCycle.Target as LifeCycleViewModel).RemoveAutomaticResponseFromCache(this);
      }
      // After a first Detach the field is null, so later calls return here and frame.Detach runs
      // only once.
      if (lifeCycle == null)
        return;
      frame.Detach();
      lifeCycle = null;
      frame = null;
      handler = null;
    }

    #endregion

    #region Properties

    public ExecutionElementType Handler {
      get { return handler; }
    }

    public AutomaticResponseViewModel Frame {
      get { return frame; }
    }

    public void Edit() {
      // A null id reaches the frame as an empty string.
      Frame.Edit(string.IsNullOrEmpty(Id) ? "" : Id);
    }

    internal void UpdateId(string newId) {
      id = newId;
    }

    public string Id {
        get { return id; }
    }

    public string DisplayName {
      get {
        // This reads the handler's display name, not the displayName passed to the constructor; a
        // handler named "Alarm" with id "r1" gives "Alarm (r1)".
        return handler.DisplayName.PrimitiveValue + " (" + id + ")";
      }
    }

    #endregion
  }
}
