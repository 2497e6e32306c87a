/*
 * Tool-window header control that exposes a title and optional close and back commands as
 * dependency properties. Its inner content binds to those properties because the constructor
 * points that content's data context at the control itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telravio.Ui.Base.Bases.UserControls;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
  /// <summary>
  /// Interaction logic for LifeToolWindowHeader.xaml
  /// </summary>
  public partial class LifeToolWindowHeader : TelravioBaseSpecialIotUserControl
  {
    /// <summary>
    /// The title defaults to an empty string, so a header with no title shows nothing rather than
    /// null.
    /// </summary>
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(
            "Title",
            typeof(string),
            typeof(LifeToolWindowHeader),
            new UIPropertyMetadata(""));

    /// <summary>
    /// Both commands default to null. A button bound to a null command stays enabled but does
    /// nothing when clicked.
    /// </summary>
    public static readonly DependencyProperty CloseCommandProperty =
        DependencyProperty.Register(
            "CloseCommand",
            typeof(ICommand),
            typeof(LifeToolWindowHeader),
            new PropertyMetadata(null));

    public static readonly DependencyProperty BackCommandProperty =
        DependencyProperty.Register(
            "BackCommand",
            typeof(ICommand),
            typeof(LifeToolWindowHeader),
            new PropertyMetadata(null));

    public string Title
    {
      get
      {
        return (string)GetValue(TitleProperty);
      }
      set
      {
        SetValue(TitleProperty, value);
      }
    }

    public ICommand CloseCommand
    {
      get
      {
        return (ICommand)this.GetValue(CloseCommandProperty);
      }
      set
      {
        this.SetValue(CloseCommandProperty, value);
      }
    }

    public ICommand BackCommand
    {
      get
      {
        return (ICommand)this.GetValue(BackCommandProperty);
      }
      set
      {
        this.SetValue(BackCommandProperty, value);
      }
    }
    public LifeToolWindowHeader()
    {
      InitializeComponent();
      // The data context is set on the inner element, not on the control itself. Inner bindings
      // reach Title and the commands, while bindings that users place on this control still
      // resolve against the DataContext it inherits.
      MainContent.DataContext = this;
    }
  }
}
