/*
 * A user control for a Wi-Fi indicator exposes IsConnected and SignalStrengthStep as dependency
 * properties, along with pens for its XAML to draw with. Changes to Foreground or Background
 * become round-capped pens of thickness 14, announced through INotifyPropertyChanged because the
 * pens are plain properties the XAML cannot otherwise observe. After that, Background itself is
 * cleared.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents {
	/// <summary>
	/// LifeWifiStatus.xaml 的互動邏輯
	/// </summary>
	public partial class LifeWifiStatus : UserControl, INotifyPropertyChanged {

		/// <summary>
		/// Registered as attached but used through the instance wrappers below; defaults are false
		/// and 0, with no change callback.
		/// </summary>
		public static readonly DependencyProperty IsConnectedProperty =
			DependencyProperty.RegisterAttached("IsConnected", typeof(bool), typeof(LifeWifiStatus), new UIPropertyMetadata(false, null));       

		public static readonly DependencyProperty SignalStrengthStepProperty =
			DependencyProperty.RegisterAttached("SignalStrengthStep", typeof(int), typeof(LifeWifiStatus), new UIPropertyMetadata(0, null));

		const int LINE_THICKNESS = 14;
		const int LINE_THICKNESS_RED = 8;

		public Pen ForegroundPen { get; protected set; } = new Pen(new SolidColorBrush(Color.FromRgb(26, 26, 26)), LINE_THICKNESS) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
		public Pen BackgroundPen { get; protected set; } = new Pen(new SolidColorBrush(Colors.LightGray), LINE_THICKNESS) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };

		/// <summary>
		/// RedPen and NoBrush build a new object on each read, unlike the two stored pens.
		/// </summary>
		public Pen RedPen => new Pen(new SolidColorBrush(Color.FromRgb(214, 61, 79)), LINE_THICKNESS_RED);
		public Brush NoBrush => new SolidColorBrush(Colors.Transparent);
		public bool IsConnected {
			get {
				return (bool)GetValue(IsConnectedProperty);
			}
			set {
				SetValue(IsConnectedProperty, value);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public int SignalStrengthStep {
			get {
				return (int)GetValue(SignalStrengthStepProperty);
			}
			set {
				SetValue(SignalStrengthStepProperty, value);
			}
		}

		public LifeWifiStatus() {
			this.InitializeComponent();
		}

		/// <summary>
		/// 有變更的屬性, 當由XAML呼叫foreground (String Extension) 時會自動觸發 OnPropertyChanged, 
		/// 但內部無法偵測到, 所以仍需要把前景與背景值設定於程式碼中,
		/// 直接由XAML是因為屬性與型態都因為改用 String Extension 而必用有變動的XAML呼叫, 而無法直接由 LifestyleResource.Instance.UiColorTheme 直接呼叫.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			if (e.Property.Name == "Foreground") {
				// The colour is read through SolidColorBrush.ColorProperty, and a new Pen replaces
				// the old one rather than the old one being changed.
				ForegroundPen = new Pen(new SolidColorBrush((Color)Foreground.GetValue(SolidColorBrush.ColorProperty)), LINE_THICKNESS) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
				base.OnPropertyChanged(e);

				// 介面通知更新
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ForegroundPen)));
			} else if (e.Property.Name == "Background" && Background != null) {
				// Setting Background to null further down re-enters this method, which then takes
				// the else branch because Background is null, so only that second change reaches
				// the base.
				BackgroundPen = new Pen(new SolidColorBrush((Color)Background.GetValue(SolidColorBrush.ColorProperty)), LINE_THICKNESS) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BackgroundPen)));

				// NOTE: 關掉背景, 因為是以frame為特徵, 不需要背景.
				Background = null;
			} else {
				base.OnPropertyChanged(e);
			}
			
			// Every property change, including ones that touch neither pen, raises PropertyChanged
			// for Name.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Name)));
		}
	}
}
