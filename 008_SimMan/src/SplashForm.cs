/*
 * Shows a borderless, centred splash window that hosts a WPF view and streams progress lines into
 * its view model from a named pipe. The constructor builds the view, then opens an inbound,
 * message-mode pipe server and starts an asynchronous wait for a client. When a client connects,
 * statusUpdate runs on the callback thread and appends each non-empty line until a static stop
 * flag is set, then signals a static event. On a close not reported as user closing,
 * disposeStatusUpdate sets that flag and waits briefly for the signal; exceptions from the pipe
 * are caught and ignored, so the splash still shows without status lines.
 */
using ZalrevelWidgetsWPF;
using SapsCommonResources;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace SimMan
{
    /// <summary>
    /// Simple Splash form to show when starting the applications.
    /// </summary>
    public class SplashForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Hosts the WPF splash view; it is added to pnlHost, so InitializeComponent must create
        /// that panel first.
        /// </summary>
        private ElementHost WPFHost = new ElementHost();
        private NamedPipeServerStream pipe;
        private IAsyncResult asyncResult;

        /// <summary>
        /// Scenario to convert (read from parameter).
        /// </summary>
        public string Scenario;

        /// <summary>
        /// Converted scenario (output path)
        /// </summary>
        public string ConvertedScenario;

        private SplashScreenView eventView;

        private SplashScreenViewModel vm;
        /// <summary>
        /// Static, so every SplashForm shares one stop flag and one completion event with the
        /// reader callback.
        /// </summary>
        private static bool stopUpdateThread;
        private static EventWaitHandle updateThreadStopped;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor, sets the content and so forth.
        /// </summary>
        public SplashForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            if (this.eventView == null)
            {
                this.eventView = new SplashScreenView();
            }

            if (this.vm == null)
            {
                // Both the title and the "Converting..." status text go through the translator
                // before reaching the view model.
                this.vm = new SplashScreenViewModel(Translator.gettextTranslate("Scenario Converter"), string.Format("{0}...", Translator.gettextTranslate("Converting")));
            }
            this.eventView.DataContext = vm;

            WPFHost.Child = this.eventView;
            WPFHost.Dock = System.Windows.Forms.DockStyle.Fill;
            WPFHost.BackColor = System.Drawing.Color.Transparent;
            this.pnlHost.Controls.Add(this.WPFHost);

            // Reset before the try so that, if creating the pipe throws, asyncResult stays null
            // and disposeStatusUpdate skips stopping and waiting.
            updateThreadStopped = null;
            pipe = null;
            asyncResult = null;
            try
            {
                // Status
                pipe = new NamedPipeServerStream(Unified.ProgressPipeName, PipeDirection.In, 10, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                stopUpdateThread = false;
                updateThreadStopped = new EventWaitHandle(false, EventResetMode.AutoReset);
                // The pipe travels as the async state, so the callback can finish the wait and
                // read from the same stream.
                asyncResult = pipe.BeginWaitForConnection(new AsyncCallback(statusUpdate), pipe);
            }
            catch (Exception)
            {
            }
        }

        private void statusUpdate(IAsyncResult result)
        {
            try
            {
                ((NamedPipeServerStream)result.AsyncState).EndWaitForConnection(result);

                using (StreamReader sr = new StreamReader((Stream)result.AsyncState))
                {
                    // At end of stream ReadLine returns null, so the loop just sleeps 100 ms per
                    // pass until the stop flag is set.
                    while (stopUpdateThread == false)
                    {
                        string status = sr.ReadLine();
                        if (string.IsNullOrEmpty(status) == false)
                        {
                            vm.AppendStatusMessage(status);
                        }
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Set whether reading ended normally or by an exception, which releases the wait
                // in disposeStatusUpdate.
                updateThreadStopped.Set();
            }
        }

        private void disposeStatusUpdate()
        {
            if (asyncResult != null)
            {
                // With no client connected yet, disposing the pipe stops the pending wait for a
                // connection.
                if (asyncResult.IsCompleted == false)
                {
                    pipe.Dispose();
                }

                stopUpdateThread = true;
                // Waits at most 200 ms, so closing goes ahead even if the reader is still blocked
                // in ReadLine.
                updateThreadStopped.WaitOne(200);
            }
        }

        private void SplashForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes reported as user closing are cancelled; other reasons, such as application
            // exit, proceed and stop the status reader.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            else
            {
                this.disposeStatusUpdate();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHost = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlHost
            // 
            this.pnlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHost.Location = new System.Drawing.Point(0, 0);
            this.pnlHost.Name = "pnlHost";
            this.pnlHost.Size = new System.Drawing.Size(781, 500);
            this.pnlHost.TabIndex = 0;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 500);
            this.Controls.Add(this.pnlHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Panel pnlHost;
    }
}
