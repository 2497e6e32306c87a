using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using SimDesigner.DataModels;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ECGVitalSignView.xaml
	/// </summary>
	public partial class ECGVitalSignView : UserControl
	{
		//list of sliders on this view that may have associated ranges
		static string[] sliderNames = new string[] { "Severity" };

		//contextObject we are Associated with
		object context;
		public ECGVitalSignView()
		{
			this.InitializeComponent();
			this.DataContextChanged += View_DataContextChanged;
		}

		private void View_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender is FrameworkElement)
			{
				var dataContextObject = ((FrameworkElement)sender).DataContext;
				if (dataContextObject is INotifyPropertyChanged)
				{
					//set context object
					context = dataContextObject;
					//set event register
					((INotifyPropertyChanged)dataContextObject).PropertyChanged += View_PropertyChanged;
					//update the range property on each slider
					foreach (var sliderName in sliderNames)
						update(sliderName);
				}
			}
		}
		/// <summary>
		/// Range changes arrive as "&lt;slider&gt;Range", e.g. "SeverityRange". Other property
		/// names are ignored.
		/// </summary>
		private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//we only need to handle changes in slider ranges
			foreach (var sliderName in sliderNames)
				if (e.PropertyName == sliderName + "Range")
					update(sliderName);
		}
		/// <summary>
		/// Copies the model's "&lt;sliderName&gt;Range" property onto the slider of that name. A
		/// null range leaves the slider limits unchanged.
		/// </summary>
		private void update(string sliderName)
		{
			//locate the slider so we can update
			Slider slider = (Slider)this.FindName(sliderName);
			// The slider name must match both the XAML element name and the model property prefix.
			Range range = (Range)context.GetType().GetProperty(sliderName + "Range").GetValue(context, null);
			if (range != null)
			{
				slider.Minimum = range.Min;
				slider.Maximum = range.Max;
				// Keyboard steps and page steps both move by the same Increment.
				slider.SmallChange = range.Increment;
				slider.LargeChange = range.Increment;
			}
		}
	}
}
