/*
 * Toggle switch that animates a knob and four colours between its unchecked and checked looks over
 * about 75 ms. An IsChecked change or a click queues StartAnimationTimer on the dispatcher. That
 * call snapshots the current colours and size into an AnimationStruct on the UI thread, then
 * restarts a shared stopwatch. A single thread-pool timer reads the stopwatch every 10 ms and
 * computes progress. UpdateAnimatedValues posts the interpolated margin and brushes back to the
 * dispatcher, and the XAML binds to those values. Size and IsEnabled changes skip the animation
 * and redraw the end state at once.
 */
using Telravio.Ui.Base.Bases.UserControls;
using Telravio.Ui.Base.Tools;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
  /// <summary>
  /// Interaction logic for LifeToggleSwitch.xaml
  /// </summary>
  public partial class LifeToggleSwitch : TelravioBaseSpecialIotUserControl, INotifyPropertyChanged
  {
    #region Dependency Properties
    /// <summary>
    /// The callback starts the animation on every value change, whether the change comes from a
    /// binding or from ClickCommand.
    /// </summary>
    public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
      "IsChecked",
      typeof(Boolean),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        false,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
        new PropertyChangedCallback((e, args) => (e as LifeToggleSwitch)?.StartAnimationTimer())));

    /// <summary>
    /// GetAnimationInitialData casts each of these brushes to SolidColorBrush, so assigning a
    /// gradient or other Brush type throws InvalidCastException there.
    /// </summary>
    public static readonly DependencyProperty FalseBackgroundProperty = DependencyProperty.Register(
      "FalseBackground",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")),
        FrameworkPropertyMetadataOptions.None));

    /// <summary>
    /// Background holds the checked-state colour. The constructor replaces this white default with
    /// the accent colour.
    /// </summary>
    public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(
      "Background",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")),
        FrameworkPropertyMetadataOptions.None));

    public static readonly DependencyProperty FalseBorderProperty = DependencyProperty.Register(
      "FalseBorderBrush",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#949494")),
        FrameworkPropertyMetadataOptions.None));

    public static readonly DependencyProperty FalseForegroundProperty = DependencyProperty.Register(
      "FalseForeground",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1f1f1f")),
        FrameworkPropertyMetadataOptions.None));

    public static readonly DependencyProperty PressBrushProperty = DependencyProperty.Register(
      "PressBrush",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#163746")),
        FrameworkPropertyMetadataOptions.None));

    public static readonly DependencyProperty FalsePressBrushProperty = DependencyProperty.Register(
      "FalsePressBrush",
      typeof(Brush),
      typeof(LifeToggleSwitch),
      new FrameworkPropertyMetadata(
        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d4e9f2")),
        FrameworkPropertyMetadataOptions.None));
    #endregion Dependency Properties

    public event PropertyChangedEventHandler PropertyChanged;

    #region Public Properties
    /// <summary>
    /// The new modifier hides any ClickCommand on the base control, so XAML bound to this type sees
    /// the toggle command.
    /// </summary>
    public new ICommand ClickCommand { get; private set; }
    public Boolean IsChecked
    {
      get { return (Boolean)GetValue(IsCheckedProperty); }
      set { SetValue(IsCheckedProperty, value); }
    }

    public Brush FalseBackground
    {
      get { return (Brush)GetValue(FalseBackgroundProperty); }
      set { SetValue(FalseBackgroundProperty, value); }
    }

    public Brush Background
    {
      get { return (Brush)GetValue(BackgroundProperty); }
      set { SetValue(BackgroundProperty, value); }
    }

    public Brush FalseBorderBrush
    {
      get { return (Brush)GetValue(FalseBorderProperty); }
      set { SetValue(FalseBorderProperty, value); }
    }

    public Brush FalseForeground
    {
      get { return (Brush)GetValue(FalseForegroundProperty); }
      set { SetValue(FalseForegroundProperty, value); }
    }

    public Brush PressBrush
    {
      get { return (Brush)GetValue(PressBrushProperty); }
      set { SetValue(PressBrushProperty, value); }
    }

    public Brush FalsePressBrush
    {
      get { return (Brush)GetValue(FalsePressBrushProperty); }
      set { SetValue(FalsePressBrushProperty, value); }
    }

    private Brush currentBackgroundBrush = Brushes.Black;
    public Brush CurrentBackgroundBrush
    {
      get { return currentBackgroundBrush; }
      set
      {
        currentBackgroundBrush = value;
        NotifyPropertyChanged("CurrentBackgroundBrush");
      }
    }

    private Brush currentPressBrush = Brushes.Black;
    public Brush CurrentPressBrush
    {
      get { return currentPressBrush; }
      set
      {
        currentPressBrush = value;
        NotifyPropertyChanged("CurrentPressBrush");
      }
    }

    private Brush currentForegroundBrush = Brushes.Black;
    public Brush CurrentForegroundBrush
    {
      get { return currentForegroundBrush; }
      set
      {
        currentForegroundBrush = value;
        NotifyPropertyChanged("CurrentForegroundBrush");
      }
    }

    private Brush currentBorderBrush = Brushes.Black;
    public Brush CurrentBorderBrush
    {
      get { return currentBorderBrush; }
      set
      {
        currentBorderBrush = value;
        NotifyPropertyChanged("CurrentBorderBrush");
      }
    }

    /// <summary>
    /// Interpolation progress runs from 0 (unchecked) to 1 (checked). UpdateAnimatedValues writes
    /// it on every frame.
    /// </summary>
    private Double currentTrueAmount = 1;
    public Double CurrentTrueAmount
    {
      get { return currentTrueAmount; }
      set
      {
        currentTrueAmount = value;
        NotifyPropertyChanged("CurrentTrueAmount");
      }
    }

    /// <summary>
    /// Radius is half the control height. The setter also announces KnobSize, because the knob
    /// diameter is twice the radius.
    /// </summary>
    private Double radius = 16;
    public Double Radius
    {
      get { return radius; }
      set
      {
        radius = value;
        NotifyPropertyChanged("Radius");
        NotifyPropertyChanged("KnobSize");
      }
    }
   
    public Double KnobSize { get { return radius * 2; } }
   
    private Thickness knobMargin = new Thickness(0, 0, 0, 0);
    public Thickness KnobMargin
    {
      get { return knobMargin; }
      set
      {
        knobMargin = value;
        NotifyPropertyChanged("KnobMargin");
      }
    }
    #endregion Public Properties

    /// <summary>
    /// The stopwatch, timer and latest snapshot are shared between the UI thread and the timer's
    /// thread-pool callback.
    /// </summary>
    private Stopwatch animationStopWatch;
    private Timer animationTimer;
    private AnimationStruct animationData;
    private const int ANIMATION_INTERVAL_MS = 10;
    /// <summary>
    /// A 75 ms length at 10 ms ticks gives about eight frames per toggle.
    /// </summary>
    private const int ANIMATION_LENGTH_MS = 75;

    public LifeToggleSwitch()
    {
      ClickCommand = new RelayCommand((o) =>
      {
        // Setting IsChecked already queues a start through the property callback, and this line
        // queues a second one. Each start resets the stopwatch, so the later one sets the timing.
        IsChecked = !IsChecked;
        StartAnimationTimer();
      });

      SizeChanged += LifeToggleSwitch_SizeChanged;
      // In the constructor ActualWidth is still 0, so this call returns at the guard. Real sizing
      // happens when SizeChanged fires after layout.
      LifeToggleSwitch_SizeChanged(null, null);

      InitializeComponent();

      Foreground = Brushes.White;
      Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E7FA1"));
      // BorderBrush shares the Background instance. With Width 36 and Height 16, layout gives
      // Radius 8 and a 16-unit knob.
      BorderBrush = Background;

      Width = 36;
      Height = 16;
    }

    private void LifeToggleSwitch_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Before layout the actual size is 0, and the knob maths would produce meaningless margins.
      if (ActualWidth < 1 || ActualHeight < 1) return;

      Radius = ActualHeight / 2;
      // A resize redraws the finished state directly, 1 for checked and 0 for unchecked, with no
      // animation.
      UpdateAnimatedValues(IsChecked ? 1 : 0, GetAnimationInitialData());
    }

    private void StartAnimationTimer()
    {
        // The snapshot is taken inside the dispatched action because it reads dependency
        // properties, which must be accessed on the UI thread.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            StartAnimationTimerWithArgs(GetAnimationInitialData())));
    }

    /// <summary>
    /// Colours are copied as Color values, so the timer thread never touches brushes or other
    /// thread-bound objects.
    /// </summary>
    private AnimationStruct GetAnimationInitialData() => new AnimationStruct()
    {
      IsChecked = IsChecked,
      IsEnabled = IsEnabled,
      ActualWidth = ActualWidth,
      Background = ((SolidColorBrush)Background).Color,
      BackgroundFalse = ((SolidColorBrush)FalseBackground).Color,
      Foreground = ((SolidColorBrush)Foreground).Color,
      ForegroundFalse = ((SolidColorBrush)FalseForeground).Color,
      Border = ((SolidColorBrush)BorderBrush).Color,
      BorderFalse = ((SolidColorBrush)FalseBorderBrush).Color,
      Press = ((SolidColorBrush)PressBrush).Color,
      PressFalse = ((SolidColorBrush)FalsePressBrush).Color
    };

    private void StartAnimationTimerWithArgs(AnimationStruct data)
    {
      try
      {
        // The stopwatch is created once and reused by every later animation.
        if (animationStopWatch == null)
        {
          animationStopWatch = new Stopwatch();
        }

        // Restarting the stopwatch while a timer is running resets progress; the existing timer
        // reads the latest data stored here.
        animationData = data;
        animationStopWatch.Reset();
        animationStopWatch.Start();
        // Only one timer exists at a time. If one is still running, it continues and picks up the
        // new snapshot and reset stopwatch.
        if (animationTimer == null)
        {
          animationTimer = new Timer((o) =>
          {
            // For example, 30 ms elapsed gives 30 / 75 = 0.4.
            Double progress = animationStopWatch.ElapsedMilliseconds / (Double)ANIMATION_LENGTH_MS;
            if (progress > 1)
            {
              // The timer disposes itself and clears the field so the next start creates a fresh
              // one. Progress is clamped so the final frame lands exactly on the end state.
              animationTimer?.Dispose();
              animationTimer = null;
              animationStopWatch.Stop();
              progress = 1;
            }

            // Copying the struct locally keeps IsChecked and the colours consistent within this
            // tick even if a new start replaces animationData.
            AnimationStruct current = animationData;
            // Unchecking runs the same progress backwards, so 0.4 of the way toward unchecked
            // becomes 0.6.
            Double travelProgress = current.IsChecked ? progress : 1 - progress;

            UpdateAnimatedValues(travelProgress, current);
          }, null, ANIMATION_INTERVAL_MS, ANIMATION_INTERVAL_MS);
        }
      }
      catch (Exception)
      {
      }
    }

    private void UpdateAnimatedValues(Double travelProgress, AnimationStruct data)
    {
      // The timer calls this from a thread-pool thread, so every property write is posted to the
      // UI dispatcher.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        KnobMargin = CalculateKnobMargin(travelProgress, data);
        CurrentTrueAmount = travelProgress;

        if (data.IsEnabled)
        {
          CurrentBackgroundBrush = CalculateBrush(travelProgress, data.Background, data.BackgroundFalse);
          CurrentForegroundBrush = CalculateBrush(travelProgress, data.Foreground, data.ForegroundFalse);
          CurrentBorderBrush = CalculateBrush(travelProgress, data.Border, data.BorderFalse);
          CurrentPressBrush = CalculateBrush(travelProgress, data.Press, data.PressFalse);
        }
        else
        {
          // A disabled switch uses fixed greys for background, border and foreground.
          // CurrentPressBrush keeps its last value.
          CurrentBackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e0e0e0"));
          CurrentBorderBrush = CurrentBackgroundBrush;
          CurrentForegroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c0c0c0"));
        }
      }));
    }
    private Thickness CalculateKnobMargin(Double travelProgress, AnimationStruct data)
    {
      // Because KnobSize is always twice Radius, travelLeft evaluates to 0. Travel therefore spans
      // the width minus one knob diameter.
      Double travelLeft = Radius - (KnobSize / 2);
      Double travelTotal = (data.ActualWidth - KnobSize - (2 * travelLeft));
      // At width 36 and height 16, the knob is 16 and travelTotal is 20, so progress 0.5 gives a
      // left margin of 10.
      Double newMargin = travelLeft + (travelProgress * travelTotal);

      return new Thickness(newMargin, 0, 0, 0);
    }

    private static Brush CalculateBrush(Double travelProgress, Color trueColor, Color falseColor)
    {
      // Each channel is blended linearly. For example, false R 200 and true R 100 at progress 0.25
      // give 175.
      Double newR = (falseColor.R * (1 - travelProgress)) + (trueColor.R * travelProgress);
      Double newG = (falseColor.G * (1 - travelProgress)) + (trueColor.G * travelProgress);
      Double newB = (falseColor.B * (1 - travelProgress)) + (trueColor.B * travelProgress);

      // The Byte casts truncate fractions. Color.FromRgb makes the result fully opaque, so any
      // alpha in the source colours is dropped.
      return new SolidColorBrush(Color.FromRgb((Byte)newR, (Byte)newG, (Byte)newB));
    }

    private void NotifyPropertyChanged(String name)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      // When IsEnabled changes, the colours switch immediately between the grey disabled look and
      // the normal look for the current state.
      if (e.Property.Name.Equals("IsEnabled"))
      {
        UpdateAnimatedValues(IsChecked ? 1 : 0, GetAnimationInitialData());
      }
    }

    /// <summary>
    /// As a value type, every assignment or read of animationData copies the whole snapshot.
    /// </summary>
    private struct AnimationStruct
    {
      public Boolean IsChecked;
      public Boolean IsEnabled;
      public Double ActualWidth;

      public Color Background;
      public Color BackgroundFalse;

      public Color Foreground;
      public Color ForegroundFalse;

      public Color Border;
      public Color BorderFalse;

      public Color Press;
      public Color PressFalse;
    }
  }
}
