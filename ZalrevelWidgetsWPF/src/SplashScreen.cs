using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace ZalrevelWidgetsWPF
{
	/// <summary>
	/// What the splash screen shows: a title, a status line and the status messages received so
	/// far (newest last). Messages may be appended from any thread.
	/// </summary>
	public class SplashScreenViewModel : INotifyPropertyChanged
	{
		private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
		private string title;
		private string status;

		public event PropertyChangedEventHandler PropertyChanged;

		public SplashScreenViewModel(string title_, string status_)
		{
			title = title_;
			status = status_;
			StatusMessages = new ObservableCollection<string>();
		}

		public string Title
		{
			get { return title; }
			set { title = value; changed("Title"); }
		}

		public string Status
		{
			get { return status; }
			set { status = value; changed("Status"); }
		}

		public ObservableCollection<string> StatusMessages { get; private set; }

		public void AppendStatusMessage(string message)
		{
			if (!dispatcher.CheckAccess())
			{
				dispatcher.BeginInvoke(new Action<string>(AppendStatusMessage), message);
				return;
			}
			StatusMessages.Add(message);
			Status = message;
		}

		private void changed(string property)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(property));
			}
		}
	}

	/// <summary>
	/// The splash screen content: the title large, the status line under it and the list of
	/// status messages; bound to a SplashScreenViewModel set as DataContext.
	/// </summary>
	public class SplashScreenView : UserControl
	{
		public SplashScreenView()
		{
			DockPanel panel = new DockPanel();
			panel.Margin = new Thickness(12);

			TextBlock titleBlock = new TextBlock();
			titleBlock.FontSize = 20;
			titleBlock.FontWeight = FontWeights.Bold;
			titleBlock.SetBinding(TextBlock.TextProperty, new Binding("Title"));
			DockPanel.SetDock(titleBlock, Dock.Top);

			TextBlock statusBlock = new TextBlock();
			statusBlock.Margin = new Thickness(0, 6, 0, 6);
			statusBlock.SetBinding(TextBlock.TextProperty, new Binding("Status"));
			DockPanel.SetDock(statusBlock, Dock.Top);

			ListBox messages = new ListBox();
			messages.BorderThickness = new Thickness(0);
			messages.Background = Brushes.Transparent;
			messages.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("StatusMessages"));

			panel.Children.Add(titleBlock);
			panel.Children.Add(statusBlock);
			panel.Children.Add(messages);
			Content = panel;
		}
	}
}
