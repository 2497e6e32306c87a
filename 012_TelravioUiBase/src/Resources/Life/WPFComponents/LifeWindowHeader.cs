/*
 * A window header user control exposes a title, its wrapping mode and optional close and back
 * commands as dependency properties for its XAML to bind. Its inner content binds to the header
 * itself, which leaves the control's own data context free for the hosting view.
 */
using Telravio.Ui.Base.Bases.UserControls;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents {
	/// <summary>
	/// LifeWindowHeader.xaml 的互動邏輯
	/// </summary>
	public partial class LifeWindowHeader : TelravioBaseSpecialIotUserControl {

		public const int DefaultWindowWidth = 1366;
		public const int DefaultWindowHeight = 768;

		/// <summary>
		/// Title defaults to an empty string, and TitleTextWrapping below defaults to NoWrap, which
		/// keeps the title on one line.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(LifeWindowHeader), new UIPropertyMetadata(""));

		/// <summary>
		/// 外部自定義關閉按紐事件之用
		/// </summary>
		public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(LifeWindowHeader), new PropertyMetadata(null));

		/// <summary>
		/// 外部自定義返回按紐事件之用
		/// </summary>
		public static readonly DependencyProperty BackCommandProperty = DependencyProperty.Register("BackCommand", typeof(ICommand), typeof(LifeWindowHeader), new PropertyMetadata(null));

		public static readonly DependencyProperty TitleTextWrappingProperty = DependencyProperty.Register("TitleTextWrapping", typeof(TextWrapping), typeof(LifeWindowHeader), new UIPropertyMetadata(TextWrapping.NoWrap));

		public LifeWindowHeader() {
			this.InitializeComponent();
			// Pointing MainContent at this control lets the inner bindings reach Title and the
			// commands directly without replacing the outer DataContext.
			MainContent.DataContext = this;
		}

		/// <summary>
		/// 要顯示的標題
		/// </summary>
		public string Title {
			get {
				return (string)GetValue(TitleProperty);
			}
			set {
				SetValue(TitleProperty, value);
			}
		}

		/// <summary>
		/// 關閉指令, 內部已完成關閉的動作與事件, 所以外部不需要撰寫  window close 方法
		/// </summary>
		public ICommand CloseCommand {
			// The as cast returns null when no command is bound.
			get { return GetValue(CloseCommandProperty) as ICommand; }
			set { SetValue(CloseCommandProperty, value); }
		}

		/// <summary>
		/// 返回指令,內部也已完成
		/// </summary>
		public ICommand BackCommand {
			get { return GetValue(BackCommandProperty) as ICommand; }
			set { SetValue(BackCommandProperty, value); }
		}

		public TextWrapping TitleTextWrapping {
			get { return (TextWrapping)GetValue(TitleTextWrappingProperty); }
			set { SetValue(TitleTextWrappingProperty, value); }
		}
	}
}
