/*
 * Spinner user control whose colours come from a SpinnerType dependency property and whose scale
 * centre follows its own width. MainBrush and BackgroundBrush are computed on every read from
 * SpinnerType, and both are re-announced whenever that property changes. ScaleCenter is a plain
 * notifying field that the size-changed handler keeps at half the current width.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
  /// <summary>
  /// Interaction logic for LifeSpinnerV2.xaml
  /// </summary>
  public partial class LifeSpinnerV2 : UserControl, INotifyPropertyChanged
  {
    #region Dependency Properties
    /// <summary>
    /// Defaults to Primary. The callback re-announces the two brush properties, because both are
    /// derived from this value rather than stored.
    /// </summary>
    public static readonly DependencyProperty SpinnerTypeProperty = DependencyProperty.Register(
      "SpinnerType",
      typeof(SpinnerType),
      typeof(LifeSpinnerV2),
      new FrameworkPropertyMetadata(
        Life.WPFComponents.SpinnerType.Primary,
        FrameworkPropertyMetadataOptions.AffectsRender,
        new PropertyChangedCallback((x, y) =>
        {
          ((LifeSpinnerV2)x).NotifyPropertyChanged("MainBrush");
          ((LifeSpinnerV2)x).NotifyPropertyChanged("BackgroundBrush");
        }))
      {
        BindsTwoWayByDefault = true
      });
    #endregion Dependency Properties
 
    public event PropertyChangedEventHandler PropertyChanged;
 
    #region Public Properties
    public SpinnerType SpinnerType
    {
      get { return (SpinnerType)GetValue(SpinnerTypeProperty); }
      set
      {
        SetValue(SpinnerTypeProperty, value);
 
        NotifyPropertyChanged("MainBrush");
        NotifyPropertyChanged("BackgroundBrush");
      }
    }
 
    /// <summary>
    /// A new brush is built on every read. Enum values other than Primary and Neutral throw
    /// InvalidOperationException, including values cast from integers.
    /// </summary>
    public Brush MainBrush
    {
      get
      {
        switch (SpinnerType)
        {
          case SpinnerType.Primary:
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E7FA1"));
         
          case SpinnerType.Neutral:
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
         
          default:
            throw new InvalidOperationException("SpinnerType not supported");
        }
      }
    }
 
    /// <summary>
    /// These are the same RGB values as MainBrush, prefixed with alpha 0x33 (51 of 255), which
    /// gives a translucent version of the main colour.
    /// </summary>
    public Brush BackgroundBrush
    {
      get
      {
        switch (SpinnerType)
        {
          case SpinnerType.Primary:
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#332E7FA1"));
         
          case SpinnerType.Neutral:
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#33666666"));
         
          default:
            throw new InvalidOperationException("SpinnerType not supported");
        }
      }
    }
 
    /// <summary>
    /// The initial value 20 is half of DESIGN_WIDTH (40), so the centre is correct at the design
    /// size before any SizeChanged fires.
    /// </summary>
    private Double scaleCenter = 20;
    public Double ScaleCenter
    {
      get { return scaleCenter; }
      set
      {
        scaleCenter = value;
        NotifyPropertyChanged("ScaleCenter");
      }
    }
   
    #endregion Public Properties
 
    private const double DESIGN_WIDTH = 40.0;
 
    public LifeSpinnerV2()
    {
      InitializeComponent();
    }
 
    protected virtual void NotifyPropertyChanged(String propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
 
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // This keeps the centre at the horizontal midpoint, so a width of 60 gives 30.
      ScaleCenter = e.NewSize.Width / 2.0;
    }
  }
}
