using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using SimDesigner.DataModels;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ETCO2VitalSignView.xaml
	/// </summary>
	public partial class ETCO2VitalSignView : UserControl
	{
        //list of sliders on this view that may have associated ranges
        static string[] sliderNames = new string[]{"ExpirationEnum","InspirationEnum"};
		
		//contextObject we are Associated with
        object context;
		public ETCO2VitalSignView()
		{
			this.InitializeComponent();
			this.DataContextChanged += View_DataContextChanged;
		}

        /// <summary>
        /// On each new context, subscribe and apply both ranges at once, so the sliders match the
        /// model before any change is raised.
        /// </summary>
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
        /// Only "ExpirationEnumRange" and "InspirationEnumRange" notifications update a slider.
        /// </summary>
        private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			//we only need to handle changes in slider ranges
            foreach (var sliderName in sliderNames)
                if (e.PropertyName == sliderName + "Range")
				update(sliderName);
        }
		/// <summary>
		/// Only Min and Max are copied. SmallChange and LargeChange keep the values set in XAML.
		/// </summary>
		private void update(string sliderName)
		{
            //locate the slider so we can update
			Slider slider = (Slider)this.FindName(sliderName);
            // FindName and reflection both rely on the sliderNames entries matching the XAML names
            // and the model properties.
            Range range = (Range)context.GetType().GetProperty(sliderName+"Range").GetValue(context, null);
            if (range != null)
            {
                slider.Minimum = (double)range.Min;
                slider.Maximum = (double)range.Max;
            }
		}
	}
}
