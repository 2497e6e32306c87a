using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

// Members of the shared UnifiedTools library that the scenario editor (008) uses.
namespace UnifiedTools
{
    public partial class FileLocationManager
    {
        /// <summary>
        /// Same as the language form, with the language taken from a culture that also fixes the
        /// language of localized folders.
        /// </summary>
        public FileLocationManager(bool createFolders, string systemFolder, CultureInfo locale)
            : this(createFolders, systemFolder, (locale ?? CultureInfo.GetCultureInfo("en")).TwoLetterISOLanguageName)
        {
            ForcedLocale = locale;
        }

        /// <summary>
        /// Sets the manikin type, and the age group from it: a manikin named in infantManikins is
        /// an infant, one in childManikins a child, any other an adult.
        /// </summary>
        public void ManikinTypeChanged(string manikin, System.Collections.Generic.List<string> infantManikins, System.Collections.Generic.List<string> childManikins)
        {
            ManikinTypeChanged(manikin);
            if (infantManikins != null && infantManikins.Contains(manikinType))
                age = 0;
            else if (childManikins != null && childManikins.Contains(manikinType))
                age = ageThresholdChild;
            else
                age = ageThresholdAdult;
        }
    }
}

namespace UnifiedTools.Debrief
{
    /// <summary>
    /// Asks for one step of a debriefing grade scale: its name (GradeName) and the text logged
    /// with it (LogText). OK is enabled once a name is given.
    /// </summary>
    public class NewGradeScaleStepDialog : Form
    {
        private readonly Label gradeLabel = new Label();
        private readonly TextBox gradeBox = new TextBox();
        private readonly Label logLabel = new Label();
        private readonly TextBox logBox = new TextBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public NewGradeScaleStepDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 120);
            Text = "Grade";

            gradeLabel.Text = "Grade:";
            gradeLabel.Location = new Point(8, 11);
            gradeLabel.Size = new Size(70, 16);
            gradeBox.Location = new Point(80, 8);
            gradeBox.Size = new Size(212, 20);
            gradeBox.TextChanged += (s, e) => okButton.Enabled = gradeBox.Text.Trim().Length > 0;

            logLabel.Text = "Log text:";
            logLabel.Location = new Point(8, 43);
            logLabel.Size = new Size(70, 16);
            logBox.Location = new Point(80, 40);
            logBox.Size = new Size(212, 20);

            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(136, 84);
            okButton.Enabled = false;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(217, 84);

            Controls.AddRange(new Control[] { gradeLabel, gradeBox, logLabel, logBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string GradeName
        {
            get { return gradeBox.Text.Trim(); }
            set { gradeBox.Text = value ?? ""; }
        }

        public string LogText
        {
            get { return logBox.Text; }
            set { logBox.Text = value ?? ""; }
        }
    }
}
