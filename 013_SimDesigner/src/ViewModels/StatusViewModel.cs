/*
 * Status bar view model exported for composition. It turns each SelectionChanged event into a
 * status line and passes ResetZoom on to the shared UI state.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using System.ComponentModel.Composition;
using static Zalrevel.ManikinCapabilitiesLib.ManikinCapabilities;
using SimDesigner.DataModels;
using Simbox.Client;

namespace SimDesigner.ViewModels
{
	[Export]
	public class StatusViewModel : Screen, IHandle<ApplicationEvents.SelectionChanged>
	{
		
		[ImportingConstructor]
		public StatusViewModel()
		{
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
			// Shows "All ok" until the first selection event arrives.
			StatusText = "All ok";
		}

		public Task HandleAsync(ApplicationEvents.SelectionChanged message, System.Threading.CancellationToken cancellationToken)
		{
			String status = "Activated ";
			// For example, items A and B give "Activated A  B  ", with two spaces after each item.
			foreach (Object o in message.Items)
				status = status + o.ToString() + "  ";
			StatusText = status;

			return Task.CompletedTask;
		}

		private string debugText;
		public string DebugText
		{
			get
			{
				return debugText;
			}
			set
			{
				debugText = value;
				NotifyOfPropertyChange(() => DebugText);
			}
		}
		public void ShowXml()
		{
		}

		public void CheckMem()
		{
		}

		public void ClearUndo()
		{
		}

		public bool IsDebug
		{
			get
			{
				return false;
			}
		}

		public bool IsAutoCheck { get; set; }

		public void ResetZoom()
		{
			Globals.UIState.PerformResetZoom();
		}

		private string statusText;
		public string StatusText
		{
			get { return statusText; }
			set
			{
				statusText = value;
				NotifyOfPropertyChange(() => StatusText);
			}
		}
	}
}
