/*
 * Offers three radio buttons (flat line, no flat line, no change) and exchanges the user's choice
 * as a FlatLineID value. The constructor builds the buttons and then replaces their placeholder
 * captions with translated text. SetFlatLine and GetFlatLine map between enum values and the
 * checked button.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace SimMan.midero_common_scenario_files
{
    /// <summary>
    /// Summary description for FlatlineControl.
    /// </summary>
    public class FlatlineControl : System.Windows.Forms.UserControl
    {
	    /// <summary>
	    /// NO_CHANGE is -1, NO_FLATLINE is 0 and FLATLINE is 1; NORMAL and WAVEFORM are aliases of
	    /// 0, so passing either to SetFlatLine checks the NoFlatLine button.
	    /// </summary>
	    public enum FlatLineID {NO_CHANGE = -1, NO_FLATLINE, FLATLINE, NORMAL = NO_FLATLINE, WAVEFORM = NO_FLATLINE};

        private System.Windows.Forms.RadioButton FlatLine;
        private System.Windows.Forms.RadioButton NoFlatLine;
        private System.Windows.Forms.RadioButton NoChange;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FlatlineControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must follow InitializeComponent, which creates the buttons whose Text is overwritten
            // here.
            TranslateComponent();
        }


        public void SetFlatLine( FlatLineID id )
        {
            // A value outside the three cases, such as an integer cast to 5, leaves the current
            // selection unchanged.
            switch ( id )
            {
                case FlatLineID.NO_CHANGE:
                    NoChange.Checked = true;
                    break;
                case FlatLineID.NO_FLATLINE:
                    NoFlatLine.Checked = true;
                    break;
                case FlatLineID.FLATLINE:
                    FlatLine.Checked = true;
                    break;
            }
        }

        public FlatLineID GetFlatLine()
        {
            // The buttons share one parent, so checking one unchecks the others; the first checked
            // button in this order decides the result.
            if ( NoChange.Checked == true )
                return FlatLineID.NO_CHANGE;
            if ( NoFlatLine.Checked == true )
                return FlatLineID.NO_FLATLINE;
            if ( FlatLine.Checked == true )
                return FlatLineID.FLATLINE;

            // Should not come this far, but return default if it happens
            return FlatLineID.NO_CHANGE;
        }

        protected void TranslateComponent()
        {
            NoChange.Text = Params.resTranslate( "NochangeTxt" );
            NoFlatLine.Text = Params.resTranslate( "NoflatlineTxt" );
            FlatLine.Text = Params.resTranslate( "FlatlineTxt" );
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.FlatLine = new System.Windows.Forms.RadioButton();
            this.NoFlatLine = new System.Windows.Forms.RadioButton();
            this.NoChange = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // FlatLine
            // 
            this.FlatLine.AutoSize = true;
            this.FlatLine.Location = new System.Drawing.Point( 4, -3 );
            this.FlatLine.Name = "FlatLine";
            this.FlatLine.Size = new System.Drawing.Size( 73, 17 );
            this.FlatLine.TabIndex = 0;
            this.FlatLine.Text = "<Flat line>";
            // 
            // NoFlatLine
            // 
            this.NoFlatLine.AutoSize = true;
            this.NoFlatLine.Location = new System.Drawing.Point( 4, 17 );
            this.NoFlatLine.Name = "NoFlatLine";
            this.NoFlatLine.Size = new System.Drawing.Size( 87, 17 );
            this.NoFlatLine.TabIndex = 1;
            this.NoFlatLine.Text = "<No flat line>";
            // 
            // NoChange
            // 
            this.NoChange.AutoSize = true;
            this.NoChange.Checked = true;
            this.NoChange.Location = new System.Drawing.Point( 4, 35 );
            this.NoChange.Name = "NoChange";
            this.NoChange.Size = new System.Drawing.Size( 90, 17 );
            this.NoChange.TabIndex = 2;
            this.NoChange.TabStop = true;
            this.NoChange.Text = "<No change>";
            // 
            // FlatlineControl
            // 
            this.Controls.Add( this.NoChange );
            this.Controls.Add( this.NoFlatLine );
            this.Controls.Add( this.FlatLine );
            this.Name = "FlatlineControl";
            this.Size = new System.Drawing.Size( 156, 59 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
    }
}
