/*
 * Shows one ECG icon at a time by making visible the Canvas child of LayoutRoot whose Name matches
 * the data context's ECGIcon property, and stretches that canvas to fill the control. When a data
 * context that raises PropertyChanged is set, it is stored and subscribed to, and a change to
 * ECGIcon re-runs update. A size change of LayoutRoot also rescales.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ECGIcons.xaml
	/// </summary>
	public partial class ECGIcons : UserControl
	{
		//contextObject we are Associated with
		object context;
		public ECGIcons()
		{
			this.InitializeComponent();
            this.DataContextChanged += ECGIcons_DataContextChanged;
			LayoutRoot.SizeChanged += LayoutRoot_SizeChanged;
			setVisibility("");
		}
        /// <summary>
        /// Only Canvas children are switched; Hidden keeps the hidden canvases in the layout.
        /// </summary>
        void setVisibility(string ecgId)
		{
			foreach (var child in LayoutRoot.Children)
			{
				if (child is Canvas)
				{
					var canvas = child as Canvas;
					if (canvas.Name == ecgId)
					{
						canvas.Visibility = System.Windows.Visibility.Visible;
					}
					else
					{
						canvas.Visibility = System.Windows.Visibility.Hidden;
					}
				}
			}
		}
		private void ECGIcons_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender is FrameworkElement)
			{
				var dataContextObject = ((FrameworkElement)sender).DataContext;
				if (dataContextObject is INotifyPropertyChanged)
				{
					//set context object
					context = dataContextObject;
					//set event register
					((INotifyPropertyChanged)dataContextObject).PropertyChanged += ECGIcons_PropertyChanged;
					update();
				}
			}
		}
		private void ECGIcons_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ECGIcon")
			{
				update();
			}
		}
		private void update()
		{
			Type dataContextType = context.GetType();
			PropertyInfo info = dataContextType.GetProperty("ECGIcon");
			// The value is read by reflection, so any context type with a string ECGIcon property
			// works.
			setVisibility((string)info.GetValue(context, null));
			// This must come after setVisibility, because rescale only touches visible canvases.
			rescale();
		}
		void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			rescale();
		}
		void rescale()
		{
			foreach (var child in LayoutRoot.Children)
			{
				var canvas = child as Canvas;
				if (canvas != null && canvas.Visibility == System.Windows.Visibility.Visible)
				{
					ScaleTransform scale = new ScaleTransform();
					// X and Y are scaled separately, so the aspect ratio is not kept: a 100 by 50
					// canvas in a 200 by 200 control gets ScaleX 2 and ScaleY 4.
					scale.ScaleX = ActualWidth / canvas.Width;
					scale.ScaleY = ActualHeight / canvas.Height;
					canvas.RenderTransform = scale;
				}
			}
		}
	}
}
