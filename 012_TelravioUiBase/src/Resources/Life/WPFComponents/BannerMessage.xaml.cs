/*
 * Banner message kinds; Information is the only member and the default value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents;

public enum BannerMessageType
{
	Information
}
