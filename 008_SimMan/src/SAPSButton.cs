/*
 * A check box drawn as a push button that carries three designer-settable tags: its convention,
 * its simulator mode and whether it is an input or an output. The properties only store values.
 * The helper methods turn the convention and type into yes-or-no answers for callers, and the
 * Description attributes supply the text shown for each property in the designer.
 */
using System.Windows.Forms;
using System.Drawing.Design;

namespace SimMan
{
    public class SAPSButton : CheckBox
    {

   

        /// <summary>
        /// Defaults are set in the constructor, not here.
        /// </summary>
        private buttonConvention myButtonConvention;
        private buttonMode myButtonMode;
        private buttonType myButtonType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region enums
        public enum buttonConvention
        {
            New,
            Old,
            Both,
        }

        public enum buttonMode
        {
            SimMan,
            SimBaby,
            SimManAndSimBaby
        }

        public enum buttonType
        {
            Input,
            Output
        }
        #endregion enums

        public SAPSButton()
        {
            InitializeComponent();

            // A new button starts as an input that belongs to both conventions and to both modes.
            myButtonConvention = buttonConvention.Both;
            myButtonMode = buttonMode.SimManAndSimBaby;
            myButtonType = buttonType.Input;
        }


        [System.ComponentModel.Description("Set button mode")
        ]
        public buttonMode Mode
        {
            get
            {
                return myButtonMode;
            }
            set
            {
                myButtonMode = value;
            }
        }

        [System.ComponentModel.Description("Set button type")
        ]
        public buttonType ButtonType
        {
            get
            {
                return myButtonType;
            }
            set
            {
                myButtonType = value;
            }
        }

        [System.ComponentModel.Description("Set which convention this button shall belong to")
        ]
        public buttonConvention Convention
        {
            get
            {
                return myButtonConvention;
            }
            set
            {
                myButtonConvention = value;
            }
        }

        /// <summary>
        /// Because the type has only two values, exactly one of isOutPut and isInPut is true.
        /// </summary>
        public bool isOutPut()
        {
            return (myButtonType == buttonType.Output);
        }

        public bool isInPut()
        {
            return (myButtonType == buttonType.Input);
        }

        public bool isNewUserConvention()
        {
            // True for New and for Both, so a Both button answers yes both here and in
            // isOldUserConvention.
            return (myButtonConvention != buttonConvention.Old);
        }

        public bool isOldUserConvention()
        {
            // True for Old and for Both.
            return (myButtonConvention != buttonConvention.New);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, and the base class is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Appearance = System.Windows.Forms.Appearance.Button;
        }
        #endregion
    }
}
