using System.Windows;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Message dialog with an optional details section, in either question (Yes/No) or info (Ok)
    /// form. The result is reported through the Closed callback or by reading Result.
    /// </summary>
    public class DetailedMessageViewModel : ViewModelBase
    {
        #region members

        /// <summary>
        /// A callback to facilitate a sort of modal operation for this dialog
        /// </summary>
        public ResultEventHandler Closed;

        /// <summary>
        /// A flag to prevent multiple invocations of Closed()
        /// </summary>
        bool done = false;

        #endregion




        #region ctor


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title">Caption of the dialog</param>
        /// <param name="message">Message for the user</param>
        /// <param name="detailsHeader">Message specifying the details</param>
        /// <param name="details">The details as a string containing newline characters</param>
        public DetailedMessageViewModel(string title, string message, string detailsHeader, string details)
            :base()
        {
            // Initialised explicitly because the Details setter skips when the value is unchanged.
            // An empty details string would otherwise never reach HasDetails.
            HasDetails = false;
            DisplayName = title;
            Message = message;
            DetailsHeader = detailsHeader;
            Details = details;
            // Cancel is the result reported when the window is closed without pressing a button.
            Result = DetailedMessageResult.Cancel;
            IsQuestion = true;
        }


        #endregion




        #region properties

        /// <summary>
        /// Accessor to the message
        /// </summary>
        public string Message { get; private set; }


        /// <summary>
        /// Accessor for the header for the details field, use binding
        /// </summary>
        public string DetailsHeader { get; private set; }


        /// <summary>
        /// Accessor for the details, use binding accordingly
        /// </summary>
        private string details = "";
        public string Details
        {
            get { return details; }
            private set
            {
                if (details == value) return;
                details = value;
                // A null value throws here. HasDetails raises no notification, so it should be
                // settled before the view binds.
                HasDetails = (details.Length > 0);
                NotifyOfPropertyChange(() => Details);
            }
        }


        /// <summary>
        /// Accessor indicating whether there are details to display, use binding accordingly
        /// </summary>
        public bool HasDetails { get; private set; }
        
        
        /// <summary>
        /// Accessor indicating whether the displayed message is a question (Yes/No) or an info message (Ok),
        /// to be set before invocation of Dialog()
        /// </summary>
        public bool IsQuestion { get; set; }
        
        
        #endregion properties




        #region methods

        /// <summary>
        /// Called when Close-Button is clicked
        /// </summary>
        public void Ok()
        {
            // Ok reports Cancel, the same result as closing without a choice; only Yes and No give
            // distinct results.
            if (done) return;
            else done = true;
            Result = DetailedMessageResult.Cancel;
            TryCloseAsync();
        }

        /// <summary>
        /// Called when Yes-Button is clicked
        /// </summary>
        public void Yes() {
            
            if( done ) return;
            else done = true;
            
            Result = DetailedMessageResult.Yes;
            TryCloseAsync();
        }
        
        /// <summary>
        /// Called when No-Button is clicked
        /// </summary>
        public void No() {
            
            if( done ) return;
            else done = true;
            
            Result = DetailedMessageResult.No;
            TryCloseAsync();
        }

        /// <summary>
        /// Called when Cancel-Button is clicked
        /// </summary>
        public void Cancel()
        {
            
            if( done ) return;
            else done = true;
            
            Result = DetailedMessageResult.Cancel;
            TryCloseAsync();
        }


        /// <summary>
        /// Accessor for the dialogs result, use polling or the Closed callback accordingly, e.g.:
        /// // Modal operation:
        /// detailsMessageViewModel.Closed += new ResultEventHandler ( delegate(object sender, DetailedMessageResult res) { result = (int)res; } );
        /// windowManager.ShowDialog(detailsMessageViewModel);
        /// </summary>
        public DetailedMessageResult Result { get; private set; }


        /// <summary>
        /// Closed fires only on a real close, not on a deactivation, and receives whatever Result
        /// was set last.
        /// </summary>
        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            if (close && Closed != null)
                Closed(this, Result);
                
            return base.OnDeactivateAsync(close, cancellationToken);
        }


        #endregion methods
        
    }
}
