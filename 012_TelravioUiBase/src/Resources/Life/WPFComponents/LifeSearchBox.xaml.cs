/*
 * Search box user control that exposes its text, hint text and a searching flag as dependency
 * properties and mirrors them through INotifyPropertyChanged. Each property-changed callback
 * raises PropertyChanged for the property itself and for any computed property that depends on it.
 * As a result, ShowHintText and CanClear, which are derived from Text, refresh whenever Text
 * changes. ClearCommand empties Text, and that goes through the same notification path.
 */
using Telravio.Ui.Base.Tools;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
  /// <summary>
  /// Interaction logic for LifeSearchBox.xaml
  /// </summary>
  public partial class LifeSearchBox : UserControl, INotifyPropertyChanged
  {
    #region Dependency Properties
    /// <summary>
    /// The callback raises PropertyChanged on every change, including changes made by a binding or
    /// style that never pass through the CLR setter below.
    /// </summary>
    public static readonly DependencyProperty IsSearchingProperty = DependencyProperty.Register(
      "IsSearching",
      typeof(Boolean),
      typeof(LifeSearchBox),
      new FrameworkPropertyMetadata(
        false,
        FrameworkPropertyMetadataOptions.AffectsRender,
        new PropertyChangedCallback((x, y) => ((LifeSearchBox)x).NotifyPropertyChanged("IsSearching")))
      {
        BindsTwoWayByDefault = false
      });
 
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
      "Text",
      typeof(String),
      typeof(LifeSearchBox),
      new FrameworkPropertyMetadata(
        String.Empty,
        FrameworkPropertyMetadataOptions.AffectsRender,
        new PropertyChangedCallback((x, y) =>
        {
          // Text feeds ShowHintText and CanClear, so both are announced here. Bindings on those
          // read-only properties would otherwise never refresh.
          LifeSearchBox searchbox = (LifeSearchBox)x;
          searchbox.NotifyPropertyChanged("Text");
          searchbox.NotifyPropertyChanged("ShowHintText");
          searchbox.NotifyPropertyChanged("CanClear");
        }))
      {
        // Text binds two-way by default, so a Text binding in XAML writes typed input back to its
        // source without an explicit Mode.
        BindsTwoWayByDefault = true
      });
 
    public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
      "HintText",
      typeof(String),
      typeof(LifeSearchBox),
      new FrameworkPropertyMetadata(
        String.Empty,
        FrameworkPropertyMetadataOptions.AffectsRender,
        new PropertyChangedCallback((x, y) => ((LifeSearchBox)x).NotifyPropertyChanged("HintText")))
      {
        BindsTwoWayByDefault = false
      });
    #endregion Dependency Properties
 
    public event PropertyChangedEventHandler PropertyChanged;
 
    #region Public Properties
    public Boolean IsSearching
    {
      get { return (Boolean)GetValue(IsSearchingProperty); }
      set
      {
        SetValue(IsSearchingProperty, value);
        NotifyPropertyChanged("IsSearching");
      }
    }
 
    public String Text
    {
      get { return (String)GetValue(TextProperty); }
      set
      {
        // Calling the setter raises Text and CanClear here and again from the registered callback,
        // so listeners can see the same name twice.
        SetValue(TextProperty, value);
 
        NotifyPropertyChanged("Text");
        NotifyPropertyChanged("CanClear");
      }
    }
 
    public String HintText
    {
      get { return (String)GetValue(HintTextProperty); }
      set
      {
        SetValue(HintTextProperty, value);
        NotifyPropertyChanged("HintText");
      }
    }
 
    /// <summary>
    /// Both are computed on read from Text: "" or null gives ShowHintText true and CanClear false,
    /// while "a" gives the reverse.
    /// </summary>
    public Boolean ShowHintText { get { return String.IsNullOrEmpty(Text); } }
    public Boolean CanClear { get { return !String.IsNullOrEmpty(Text); } }
    #endregion Public Properties
 
    public ICommand ClearCommand { get; private set; }
 
    public LifeSearchBox()
    {
      // The command is assigned before InitializeComponent. Its property raises no change
      // notification, so it must exist before the XAML bindings first read it.
      ClearCommand = new RelayCommand((o) => Text = string.Empty);
 
      InitializeComponent();
    }
 
    protected virtual void NotifyPropertyChanged(String propertyName)
    {
      // With no subscribers the null-conditional call does nothing.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
