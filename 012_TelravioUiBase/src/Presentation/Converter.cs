/*
 * Four WPF binding converters turn view-model values into display values. The first makes a
 * Visibility from a string, bool or uint, and the second picks one string from a delimited list by
 * a bool or integer index. The third builds a speech-bubble outline Geometry as path markup from
 * the available size, a Path's margins and a direction, and the fourth renders text as a QR code
 * in a PNG-backed BitmapImage. They share no state, and only the multi-value bubble converter
 * returns null from ConvertBack; the others throw.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace Telravio.Ui.Base.Presentation {
	/// <summary>
	/// Visibility轉換器
	/// </summary>
	public class VisibilityConverter : IValueConverter {

		/// <summary>
		/// 轉換
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// parameter包含: Neg: 反向, Hidden: 使用Hidden, 反向隱藏用途使用
			bool neg = false;
			// The parameter is read case-insensitively: a "neg" prefix inverts the result and
			// "hidden" anywhere in it picks Hidden over Collapsed, so "NegHidden" sets both.
			string paraText = parameter as string;
			if (paraText != null && paraText.ToLower().StartsWith("neg")) {
				neg = true;
			}
			bool hidden = false;
			if (paraText != null && paraText.ToLower().Contains("hidden")) {
				hidden = true;
			}
			// ret stays null for any type other than string, bool or uint; an int, for example,
			// falls through to UnsetValue, so the binding uses its fallback.
			bool? ret = null;
			if (value is string) {
				ret = !string.IsNullOrEmpty(value as string);
			}
			if (value is bool) {
				ret = (bool)value;
			}
			if (value is uint) {
				ret = ((uint)value != 0);
			}
			if (ret != null) {
				// Comparing with neg folds the inversion into one test: true with no parameter
				// gives Visible, while true with "NegHidden" gives Hidden.
				if (ret == neg) {
					return hidden ? Visibility.Hidden : Visibility.Collapsed;
				} else {
					return Visibility.Visible;
				}
			}
			return DependencyProperty.UnsetValue;
		}

		/// <summary>
		/// 使用方式錯誤
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		/// <exception cref="NotImplementedException"></exception>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}


	/// <summary>
	/// 字串輸出轉換器, 用於轉換bool或int轉字串, 輸入格式"字串1;字串2;..., 其中bool true為字串1
	/// </summary>
	public class StringConverter : IValueConverter {

		/// <summary>
		/// 轉換
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Commas and semicolons both separate entries, so "On;Off" and "On,Off" behave the
			// same.
			string[] strs = (parameter as string).Split(',', ';');
			if (strs.Length == 0) {
				return null;
			}
			// A value of any other type keeps index 0 and shows the first entry.
			int index = 0;
			if (value is bool) {
				if ((bool)value) {
					index = 0;
				} else {
					index = 1;
				}
			} else if (value is uint) {
				// A uint above int.MaxValue becomes negative in an unchecked context and is then
				// clamped to the first entry.
				index = (int)(uint)value;
			} else if (value is int) {
				index = (int)value;
			}
			// Out-of-range indexes are clamped rather than rejected: with "A;B;C", 5 yields "C"
			// and -1 yields "A".
			if (index >= strs.Length) {
				index = strs.Length - 1;
			}
			if (index < 0) {
				index = 0;
			}
			return strs[index];
		}

		/// <summary>
		/// 使用方式錯誤
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		/// <exception cref="NotImplementedException"></exception>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// 對話泡泡箭頭位置描繪器
	/// </summary>
	public class BubblePathConverter : IMultiValueConverter {

		/// <summary>
		/// 轉換
		/// </summary>
		/// <param name="values"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Bindings must come in the order height, width, target Path, direction string; any
			// other count or a missing value yields null.
			if (values.Length != 4) {
				return null;
			}
			double? availableHeight = values[0] as double?;
			double? availableWidth = values[1] as double?;
			System.Windows.Shapes.Path path = values[2] as System.Windows.Shapes.Path;
			string direction = values[3] as string;
			if (availableHeight == null || availableWidth == null || path == null || direction == null) {
				return null;
			}

			string text = "";
			int height = 100;
			int width = 30;
			int rad = 10;
			// 作用區域要扣掉線的厚度
			height = (int)(((availableHeight - path.Margin.Top - path.Margin.Bottom) - 6));
			int widthWorker = (int)(((availableWidth - path.Margin.Left - path.Margin.Right) - 6));
			// heightWorker is the body height once width, reused here as the arrow depth of 30, is
			// taken off.
			int heightWorker = height - width;
			string radStr = rad.ToString();
			// Every corner is a radius-10 arc; the rotation arguments 0, 90, 180 and 270 with
			// sweep flag 1 draw the corners clockwise.
			string innerArchString = "A" + radStr + "," + radStr + " ";
			// For "Down" the body sits at the top and the arrow hangs below its bottom edge, with
			// its tip at heightWorker + 30; only "Down" and "Up" build a figure.
			if (direction == "Down") {
				text = "M0," + radStr + " ";
				text = text + innerArchString + "0 0 1 " + radStr + ",0 ";
				text = text + "H" + (widthWorker - rad).ToString() + " ";
				text = text + innerArchString + "90 0 1 " + widthWorker.ToString() + "," + radStr + " ";
				text = text + "V" + (heightWorker - rad).ToString() + " ";
				text = text + innerArchString + "180 0 1 " + (widthWorker - rad).ToString() + "," + heightWorker.ToString() + " ";
				text = text + "H60 ";
				text = text + "L70," + (heightWorker + width).ToString() + " ";
				text = text + "L30," + heightWorker.ToString() + " ";
				text = text + "H" + rad.ToString() + " ";
				text = text + innerArchString + "270 0 1 0," + (heightWorker - rad).ToString() + " ";
				text = text + "Z";
			} else if (direction == "Up") {
				// For "Up" the body starts 30 units down so the arrow, rising from x 60 to the top
				// edge at x 100, fits above it, and the body runs to the full height.
				text = "M0," + (rad + width).ToString() + " ";
				text = text + innerArchString + "0 0 1 " + radStr + "," + width.ToString() + " ";
				text = text + "H60 ";
				text = text + "L100,0 ";
				text = text + "L90," + width.ToString() + " ";
				text = text + "H" + (widthWorker - rad).ToString() + " ";
				text = text + innerArchString + "90 0 1 " + widthWorker.ToString() + "," + (rad + width).ToString() + " ";
				text = text + "V" + (height - rad).ToString() + " ";
				text = text + innerArchString + "180 0 1 " + (widthWorker - rad).ToString() + "," + height.ToString() + " ";
				text = text + "H" + rad.ToString() + " ";				
				text = text + innerArchString + "270 0 1 0," + (height - rad).ToString() + " ";
				text = text + "Z";
			}
			// Geometry.Parse reads the standard WPF path markup built above: M, H, V, L, A and Z
			// commands.
			return Geometry.Parse(text);
		}

		/// <summary>
		/// 使用方式錯誤
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}

	/// <summary>
	/// 二維碼轉換
	/// </summary>
	public class QrCodeConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = value as string;
			if (string.IsNullOrWhiteSpace(text)) {
				return null;
			}

			// The parameter sets pixels per module; TryParse writes 0 on failure, so a non-numeric
			// or non-positive parameter also falls back to 20.
			int pixelsPerModule = 20;
			if (parameter != null) {
				int.TryParse(parameter.ToString(), out pixelsPerModule);
				if (pixelsPerModule <= 0) {
					pixelsPerModule = 20;
				}
			}

			try {
				using (QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator()) {
					// Error-correction level Q keeps the code readable with part of it damaged, at
					// the cost of data capacity.
					using (QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(text, QRCoder.QRCodeGenerator.ECCLevel.Q)) {
						using (QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData)) {
							using (Bitmap qrBitmap = qrCode.GetGraphic(pixelsPerModule)) {
								using (MemoryStream ms = new MemoryStream()) {
									// The bitmap is re-encoded as PNG so a WPF BitmapImage can
									// decode it; Save leaves the stream at its end, hence the
									// rewind.
									qrBitmap.Save(ms, ImageFormat.Png);
									ms.Position = 0;
									System.Windows.Media.Imaging.BitmapImage qrImage = new System.Windows.Media.Imaging.BitmapImage();
									qrImage.BeginInit();
									// OnLoad makes EndInit decode the whole stream at once, so the
									// image stays valid after the using block disposes the
									// MemoryStream.
									qrImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
									qrImage.StreamSource = ms;
									qrImage.EndInit();
									return qrImage;
								}
							}
						}
					}
				}
			} catch {
				// Any failure while encoding or decoding, such as text too long for a QR code,
				// leaves the image empty instead of breaking the binding.
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
