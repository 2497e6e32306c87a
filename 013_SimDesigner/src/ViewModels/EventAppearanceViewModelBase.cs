/*
 * Provides the type-specific panels that the event appearance dialog builds for integer, double,
 * boolean and string events. The shared base carries an EnableData flag that raises change
 * notification only on real changes, plus a Save hook that succeeds by default. Each subclass
 * wraps the scenario event it was given and reads limits, units, preselected values and
 * explanation text straight from it. Preselected-value setters write through to that same event
 * object.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
  public class EventAppearanceViewModelBase : PropertyChangedBase
  {
    bool enableData;

    /// <summary>
    /// The default accepts with no error message; none of the panels shown override it.
    /// </summary>
    public virtual bool Save(out string error)
    {
      error = null;
      return true;
    }

    public bool EnableData
    {
      get
      {
        return enableData;
      }
      set
      {
        // Repeated assignments of the same value raise no notification.
        if (value == enableData) return;
        enableData = value;
        NotifyOfPropertyChange(() => EnableData);
      }
    }
  }

  public class IntEventAppearanceViewModel : EventAppearanceViewModelBase
  {
    IntEventType e;
    public IntEventAppearanceViewModel(IntEventType e)
    {
      this.e = e;
    }
    public int MinValue { get { return e.MinValue; } }
    public int MaxValue { get { return e.MaxValue; } }
    public int StepSize { get { return e.StepSize; } }
    public string UnitOrNA
    {
      // UnitOrNA gives a not-applicable text for display when no unit is stored, while Unit gives
      // "".
      get
      {
        if (!e.IsValidUnit)
          return Resources.Application.Text_NotApplicable;
        return e.Unit;
      }
    }
    public string Unit
    {
      get
      {
        if (!e.IsValidUnit)
          return "";
        return e.Unit;
      }
    }
    public int PreselectedValue
    {
      get
      {
        // Reads 0 when no preselected value is stored; the setter writes straight into the event.
        if (!e.IsValidPreselectedValue)
          return 0;
        return e.PreselectedValue;
      }
      set
      {
        e.PreselectedValue = value;
      }
    }
    public string Explanation
    {
      get
      {
        if (e.Explanation is not null)
          return e.Explanation.PrimitiveValue;
        return "";
      }
    }
  }
  public class DoubleEventAppearanceViewModel : EventAppearanceViewModelBase
  {
    DoubleEventType e;
    public DoubleEventAppearanceViewModel(DoubleEventType e)
    {
      this.e = e;
    }
    public double MinValue { get { return e.MinValue; } }
    public double MaxValue { get { return e.MaxValue; } }
    public double StepSize { get { return e.StepSize; } }
    /// <summary>
    /// The decimal count comes from the step size, and FormatString turns it into a fixed-point
    /// format such as "F2" for two decimals.
    /// </summary>
    public int Decimals { get { return e.StepSize.GetSignificantDigits(); } }
    public string FormatString { get { return string.Format("F{0}", Decimals); } }
    public string UnitOrNA
    {
      get
      {
        if (!e.IsValidUnit)
          return Resources.Application.Text_NotApplicable;
        return e.Unit;
      }
    }
    public string Unit
    {
      get
      {
        if (!e.IsValidUnit)
          return "";
        return e.Unit;
      }
    }
    public double PreselectedValue
    {
      get
      {
        if (!e.IsValidPreselectedValue)
          return 0;
        return e.PreselectedValue;
      }
      set
      {
        e.PreselectedValue = value;
      }
    }
    public string Explanation
    {
      get
      {
        if (e.Explanation is not null)
          return e.Explanation.PrimitiveValue;
        return "";
      }
    }
  }
  public class BoolEventAppearanceViewModel : EventAppearanceViewModelBase
  {
    BoolEventType e;
    public BoolEventAppearanceViewModel(BoolEventType e)
    {
      this.e = e;
    }
    public string Explanation
    {
      get
      {
        if (e.Explanation is not null)
          return e.Explanation.PrimitiveValue;
        return "";
      }
    }
  }
  public class StringEventAppearanceViewModel : EventAppearanceViewModelBase
  {
    StringEventType e;
    public StringEventAppearanceViewModel(StringEventType e)
    {
      this.e = e;
    }
    public string PreselectedValue
    {
      get
      {
        if (!e.IsValidPreselectedValue)
          return null;
        return e.PreselectedValue;
      }
      set
      {
        // A null or empty entry marks the preselected value unset instead of storing an empty
        // string.
        if (string.IsNullOrEmpty(value))
        {
          e.IsValidPreselectedValue = false;
          return;
        }
        e.PreselectedValue = value;
      }
    }
    public string Explanation
    {
      get
      {
        if (e.Explanation is not null)
          return e.Explanation.PrimitiveValue;
        return "";
      }
    }
  }
}
