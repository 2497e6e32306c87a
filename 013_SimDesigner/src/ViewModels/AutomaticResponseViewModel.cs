/*
 * Edit view model for one automatic response frame. It edits the handler's single root condition
 * through an embedded ConditionViewModel. The constructor rejects handlers that do not hold
 * exactly one condition. It then creates the embedded condition from an empty one, and BareWrap
 * binds it to the handler's condition and gives nonMedicalResponsesViewModel the frames of every
 * event view. Later Wrap calls rewrap and tell the lifecycle view model about the change, but only
 * once construction has finished. Edits go back to the handler through CopyFromWrapper, which
 * Clone and CopyFrom run first. itemId comes from the condition or from Edit and adds a translated
 * target to the edit display name.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimDesigner.ViewModels {
  public class AutomaticResponseViewModel : FrameViewModel {
    #region Constructors and Destructor

    public AutomaticResponseViewModel(Scenario scenario, ExecutionElementType handler, ResponseLocationEnum responseLocation, LifeCycleViewModel lifeCycle, string displayName)
      : base(scenario, handler) {
      ResponseLocation = responseLocation;
      this.displayName = displayName;
      showHandler = true;
      if (handler.Conditions == null || handler.Conditions.ConditionCol.Count != 1) {
        throw new Exception("There must be a condition on a handler");
      }

      embeddedCondition = new ConditionViewModel(scenario, null, lifeCycle.LifecycleIndex, ConditionFacade.CreateEmptyCondition());
      // On every change of the embedded condition, itemId is read again from its root condition
      // and DisplayName follows DisplayNameEdit when they differ.
      embeddedCondition.PropertyChanged += embeddedCondition_PropertyChanged;

      this.lifeCycle = new WeakReference(lifeCycle);
      //don't auto-wrap as it can create loops if there are duplicated states.
      BareWrap();
      // Until this flag is set, Wrap does nothing; BareWrap above is the only wrapping done during
      // construction.
      constructorFinished = true;
    }

    void embeddedCondition_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      // Any exception here is swallowed, so a failure leaves itemId and the display names as they
      // were.
      try {
        itemId = embeddedCondition.GetRootCondition().IdToTest();
        if (DisplayName != DisplayNameEdit) {
          this.NotifyOfPropertyChange(() => DisplayNameEdit);
          DisplayName = DisplayNameEdit;
        }
      }
      catch { }
    }

    public override void Detach() {
      base.Detach();
      // The handler is removed before the embedded condition is detached, so changes raised while
      // it detaches no longer reach this view model.
      embeddedCondition.PropertyChanged -= embeddedCondition_PropertyChanged;
      embeddedCondition.Detach();
      lifeCycle = null;
      embeddedCondition = null;
    }

    #endregion

    #region Methods

    public void CopyFromWrapper() {
      // Replaces the frame's first and only condition with a copy of the edited embedded
      // condition.
      Frame.Conditions.ConditionCol[0] = EmbeddedCondition.CopyFromWrapper();
    }

    public override void CopyFrom(IEditViewable source, bool nowrap = false) {
      (source as AutomaticResponseViewModel).CopyFromWrapper();
      base.CopyFrom(source, nowrap);
    }

    #endregion

    #region Private Members

    private string displayName;

    private WeakReference lifeCycle;

    private bool constructorFinished;
    #endregion

    /// <summary>
    /// Lists the id and display name of every frame in every event view; a null EventViews or
    /// Frames simply contributes nothing, giving an empty list at worst.
    /// </summary>
    List<ChangeStateResponse.State> AllFrames() {
      List<ChangeStateResponse.State> frames = new List<ChangeStateResponse.State>();
      if (scenario.ScenarioFile.EventViews != null) {
        foreach (EventViewType evt in scenario.ScenarioFile.EventViews.EventViewCol) {
          if (evt.Frames != null) foreach (ExecutionElementType exec in evt.Frames.ExecutionElementCol) {
            frames.Add(
                new ChangeStateResponse.State() {
                  Id = exec.StorageId,
                  Name = exec.DisplayName.PrimitiveValue
                }
              );
          }
        }
      }
      return frames;
    }

    private void BareWrap() {
      base.Wrap();
      AnyConditionType outerCondition = Frame.Conditions.ConditionCol[0];
      embeddedCondition.SetRootCondition(outerCondition);
      // An And or Or root switches the embedded editor to advanced mode; nothing here switches it
      // back.
      if (outerCondition.AndCondition != null ||  outerCondition.OrCondition != null) {
        embeddedCondition.HasAdvancedCondition = true;
      }
      nonMedicalResponsesViewModel.Frames = AllFrames();
      nonMedicalResponsesViewModel.EmbeddedCondition = embeddedCondition;
      NotifyOfPropertyChange(() => EmbeddedCondition);
    }

    /// <summary>
    /// This is called from a set, to make it explicit that it should only be done by the user.
    /// </summary>
    public void ForceWrap() {
      Wrap();
    }

    protected override void Wrap() {
      if (constructorFinished) {
        BareWrap();
        if (lifeCycle != null && lifeCycle.IsAlive) {
          (lifeCycle.Target as LifeCycleViewModel).RaiseAutomaticResponseChanged(this);
        }
      }
    }

    #region Properties

    public bool HasEmbeddedCondition {
      get { return true; }
    }

    private ConditionViewModel embeddedCondition;
    public ConditionViewModel EmbeddedCondition {
      get { return embeddedCondition; }
    }

    #endregion

    public override IEditViewable Clone() {
      // Syncing first makes the cloned element carry the current condition edits.
      CopyFromWrapper();
      ExecutionElementType element = (ExecutionElementType)Frame.Clone();
      LifeCycleViewModel lc = null;
      if (lifeCycle.IsAlive) {
        lc = (lifeCycle.Target as LifeCycleViewModel);
      }
      // itemId is copied after the constructor runs, so the clone shows the same target in its
      // display name.
      return new AutomaticResponseViewModel(scenario, element, ResponseLocation, lc, displayName) {
        itemId = itemId
      };
    }

    private String itemId;
    public override void Edit(string _itemId) {
      itemId = _itemId;
      NotifyOfPropertyChange(() => DisplayNameEdit);
      Edit(lifeCycle);
    }

    public override string DisplayNameEdit {
      get {
        string result = base.DisplayNameEdit;
        // This is true whenever itemId is neither null nor empty.
        if (!String.IsNullOrEmpty(itemId) || !String.IsNullOrWhiteSpace(itemId)) {
          // For a user-defined-variable test id that contains a slash after its first character,
          // only the text before the first slash is translated as an event id.
          if (itemId.StartsWith(IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestUserDefinedVariable) && itemId.IndexOf("/") > 0) {
            result = result + " " + Resources.Application._for + " '" + Localization.TranslateEventId(itemId.Substring(0, itemId.IndexOf("/"))) + "'";
          } else if (itemId.StartsWith(IdPrefix.ZalrevelResponse)) {
            result = result + " " + Resources.Application._for + " '" + Localization.TranslateResponse(itemId) + "'";
          } else {
            result = result + " " + Resources.Application._for + " '" + Localization.TranslateEventId(itemId) + "'";
          }
        }
        return result;
      }
      set {
        base.DisplayNameEdit = value;
      }
    }
  }
}
