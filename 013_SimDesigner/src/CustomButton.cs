/*
 * Button that, with AllowSpaceKey set, skips its base key-down handling for Space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner
{
	public class CustomButton : System.Windows.Controls.Button
	{
		public static readonly DependencyProperty AllowSpaceKeyProperty =
			DependencyProperty.RegisterAttached("AllowSpaceKey", typeof(bool),
			typeof(CustomButton), new PropertyMetadata(false));

		public bool AllowSpaceKey
		{
			get { return (bool)GetValue(AllowSpaceKeyProperty); }
			set { SetValue(AllowSpaceKeyProperty, value); }
		}

		/// <summary>
		/// Returning before base.OnKeyDown keeps Space from reaching Button's own handling; the
		/// property defaults to false.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			if (e.Key == Key.Space && AllowSpaceKey)
			{
				return;
			}
			base.OnKeyDown(e);
		}
	}
}
