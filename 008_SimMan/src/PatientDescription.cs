/*
 * A modal Windows Forms dialog for editing one patient's name, age, weight, height, gender,
 * picture, three free texts and two display flags. Data comes in either from a line-based text
 * profile (Load, which parses through CreatePatientStruct and then saves at once as XML) or from
 * an XML dataset (LoadXml through OpenAndConvertXML). StoreXml reads the controls back into the
 * single ScenarioPatient row and writes the dataset to a file in the temp folder. Unit choices are
 * shown as translated "presented" strings and saved as "stored" strings, and each load or save
 * maps one set to the other. Image and file names are shared with the rest of the program through
 * static members of Params, which SetNewImage and StoreXml read and update.
 */
namespace SimMan 
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.IO;
    using System.Text;    
    using System.Windows.Forms;
    using System.Xml;
    using SimMan.midero_common_scenario_files;
using OpenSaveLibrary;
    
    /// <summary>
    /// The dialog reports OK or Cancel through DialogResult. Callers then pick up the entered data
    /// with StoreXml or GenerateReturn.
    /// </summary>
    public class PatientDescription : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.PictureBox patientPictureBox;
        private System.Windows.Forms.Button chooseImageButton;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label ageLabel;
        private System.Windows.Forms.Label weightLabel;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.Label genderLabel;
        /// <summary>
        /// Only the position, size and MaxLength of this hidden box are used: the constructor
        /// copies them onto ageField, which takes its place. The weight and height dummy boxes are
        /// visible and hold those values directly.
        /// </summary>
        private System.Windows.Forms.TextBox weightField_dummy;
        private System.Windows.Forms.TextBox ageField_dummy;
        private System.Windows.Forms.TextBox heightField_dummy;
        private System.Windows.Forms.TextBox nameField;
        /// <summary>
        /// A numeric entry box created in the constructor and put where ageField_dummy sits. Its
        /// Text is the age that is read and written.
        /// </summary>
        private OpenSaveLibrary.NumericTextField ageField;
        private OpenSaveLibrary.NumericTextField weightField;
        private System.Windows.Forms.ComboBox genderComboBox;
        private System.Windows.Forms.ComboBox ageUnitComboBox;
        private System.Windows.Forms.ComboBox weightUnitComboBox;
        private System.Windows.Forms.ComboBox heightUnitComboBox;

        private System.Windows.Forms.TextBox backgroundTextBox;
        private System.Windows.Forms.Label backgroundLabel;
        private System.Windows.Forms.Label patientInformationLabel;
        private System.Windows.Forms.CheckBox showAtStartCheckBox;
        private System.Windows.Forms.CheckBox availableDuringSimulationCheckBox;
        private System.Windows.Forms.TextBox patientInformationTextBox;
        private System.Windows.Forms.Label settingLabel;
        private System.Windows.Forms.TextBox settingTextBox;
        /// <summary>
        /// Full path of an image picked in the file dialog but not yet copied into the temp folder.
        /// StoreXml hands it to SetNewImage and then sets it to null, so a pick is committed only
        /// once.
        /// </summary>
        string tmpLoadedPatientImageFile;                        
        /// <summary>
        /// Dataset whose ScenarioPatient table holds the one patient row. LoadXml replaces it, and
        /// StoreXml rewrites the row and serialises it.
        /// </summary>
        ScenarioPersonalia myDataSet;

        /// <summary>
        /// Translated texts that TranslateGUIStrings puts into the unit combo boxes. Comparing a
        /// combo's Text with them tells which unit is chosen. They are static, so each new dialog
        /// overwrites them with the same translations.
        /// </summary>
        private static string ageUnitPresentedMinutes;
        private static string ageUnitPresentedHours;
        private static string ageUnitPresentedWeeks;
        private static string ageUnitPresentedMonths;
        private static string ageUnitPresentedYears;
        private static string ageUnitPresentedDays;

        private static string weightUnitPresentedKg;
        private static string weightUnitPresentedLbs;
        private static string weightUnitPresentedGrams;

        private static string heightUnitPresentedCm;
        private static string heightUnitPresentedInch;
        private static string heightUnitPresentedM; 
        private static string heightUnitPresentedFeet;

        private static string genderUnitPresentedMale;
        /// <summary>
        /// Second part of the height: centimetres when the metric pair is chosen, inches when the
        /// imperial pair is chosen.
        /// </summary>
        private System.Windows.Forms.TextBox heightField2_dummy;
        /// <summary>
        /// Unit of the second height part. Its index is kept equal to heightUnitComboBox's index by
        /// the two SelectedIndexChanged handlers.
        /// </summary>
        private System.Windows.Forms.ComboBox heightUnit2ComboBox;
        private static string genderUnitPresentedFemale;

        /// <summary>
        /// Path of the image shown now, or empty if the last ShowImage failed. StoreXml derives
        /// picturefile from it, and GenerateReturn copies it into the result.
        /// </summary>
        private string         fullpath            = string.Empty;
        /// <summary>
        /// Static, so the last picked file is remembered by every later instance of the dialog. It
        /// is empty until the first pick.
        /// </summary>
        public static string   currentPath         = "";

        /// <summary>
        /// Strings written to and compared with the XML unit and gender columns, translated once
        /// when the type is initialised. They use the same resource keys as the presented strings
        /// in TranslateGUIStrings.
        /// </summary>
        private static string ageUnitStoredMinutes = Params.resTranslate("MinutesText");
        private static string ageUnitStoredHours = Params.resTranslate("HoursText");
        private static string ageUnitStoredMonths = Params.resTranslate("MonthsText");
        private static string ageUnitStoredYears = Params.resTranslate("YearsText");
        private static string ageUnitStoredWeeks = Params.resTranslate("WeeksText");
        private static string ageUnitStoredDays = Params.resTranslate("DaysText");
        private static string weightUnitStoredKg = Params.resTranslate("kgText");
        private static string weightUnitStoredLbs = Params.resTranslate("lbsText");
        private static string weightUnitStoredGrams = Params.resTranslate("gramsText");
        private static string heightUnitStoredCm = Params.resTranslate("cmText");
        private static string heightUnitStoredInch = Params.resTranslate("inchText");
        private static string genderUnitStoredMale = Params.resTranslate("MaleText");
        private static string genderUnitStoredFemale = Params.resTranslate("FemaleText");


        /// <summary>
        /// Builds the controls, translates them and fills the combo boxes, then picks default units
        /// and puts the numeric age box in place.
        /// </summary>
        public PatientDescription()
        {
            InitializeComponent();

            // Must come before the SelectedIndex assignments below. This call is what adds the
            // combo items, and setting an index on an empty ComboBox throws.
            TranslateGUIStrings();
            
            genderComboBox.SelectedIndex      = 0;
            ageUnitComboBox.SelectedIndex     = 0;
            // In SimBaby mode the age items are Weeks, Months, Years, so index 1 makes Months the
            // default.
            if (RuntimeModeController.IsSimBabyMode())
            {
                ageUnitComboBox.SelectedIndex = 1;
            }
            weightUnitComboBox.SelectedIndex  = 0;
            // Setting this raises heightUnitComboBox_SelectedIndexChanged, which mirrors the index
            // into heightUnit2ComboBox. Both start at index 0, the metric pair.
            heightUnitComboBox.SelectedIndex  = 0;
            heightUnit2ComboBox.SelectedIndex = 0;

            // The numeric age box takes the place of the hidden dummy. It copies its bounds and
            // MaxLength (6) and keeps tab stop 2.
            this.ageField    = new OpenSaveLibrary.NumericTextField();
            this.weightField = new OpenSaveLibrary.NumericTextField();
            this.ageField.Size        = this.ageField_dummy.Size;
            this.ageField.Location    = this.ageField_dummy.Location;
            this.ageField.TabIndex    = 2;
            this.ageField.MaxLength   = this.ageField_dummy.MaxLength;
            this.weightField.Size     = this.weightField_dummy.Size;
            this.weightField.Location = this.weightField_dummy.Location;
            this.weightField.TabIndex = 4;
            this.Controls.Add(this.ageField);

            myDataSet                 = new ScenarioPersonalia();
            // KeyPreview lets the form see key presses before the focused control does, so F1 can
            // be suppressed here.
            this.KeyDown += new KeyEventHandler(this.KeyDownHandler);
            this.KeyPreview = true;
        
        }

        /// <summary>
        /// Marks F1 as handled so that no further handling of it happens. All other keys pass
        /// through unchanged.
        /// </summary>
        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Besides the designer components, the image shown in the picture box is disposed.
            // Image.FromFile keeps its source file open until then.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }                

                if(patientPictureBox.Image != null)
                {
                    patientPictureBox.Image.Dispose();
                }                
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.patientPictureBox = new System.Windows.Forms.PictureBox();
            this.chooseImageButton = new System.Windows.Forms.Button();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameField = new System.Windows.Forms.TextBox();
            this.ageField_dummy = new System.Windows.Forms.TextBox();
            this.ageLabel = new System.Windows.Forms.Label();
            this.weightField_dummy = new System.Windows.Forms.TextBox();
            this.weightLabel = new System.Windows.Forms.Label();
            this.genderLabel = new System.Windows.Forms.Label();
            this.genderComboBox = new System.Windows.Forms.ComboBox();
            this.backgroundTextBox = new System.Windows.Forms.TextBox();
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.heightLabel = new System.Windows.Forms.Label();
            this.weightUnitComboBox = new System.Windows.Forms.ComboBox();
            this.ageUnitComboBox = new System.Windows.Forms.ComboBox();
            this.heightField_dummy = new System.Windows.Forms.TextBox();
            this.heightUnitComboBox = new System.Windows.Forms.ComboBox();
            this.settingTextBox = new System.Windows.Forms.TextBox();
            this.settingLabel = new System.Windows.Forms.Label();
            this.patientInformationTextBox = new System.Windows.Forms.TextBox();
            this.patientInformationLabel = new System.Windows.Forms.Label();
            this.showAtStartCheckBox = new System.Windows.Forms.CheckBox();
            this.availableDuringSimulationCheckBox = new System.Windows.Forms.CheckBox();
            this.heightField2_dummy = new System.Windows.Forms.TextBox();
            this.heightUnit2ComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.patientPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // patientPictureBox
            // 
            this.patientPictureBox.BackColor = System.Drawing.Color.White;
            this.patientPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.patientPictureBox.Location = new System.Drawing.Point(8, 8);
            this.patientPictureBox.Name = "patientPictureBox";
            this.patientPictureBox.Size = new System.Drawing.Size(152, 128);
            this.patientPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.patientPictureBox.TabIndex = 0;
            this.patientPictureBox.TabStop = false;
            this.patientPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PatientPictureBox_Paint);
            // 
            // chooseImageButton
            // 
            this.chooseImageButton.BackColor = System.Drawing.SystemColors.Control;
            this.chooseImageButton.Location = new System.Drawing.Point(8, 144);
            this.chooseImageButton.Name = "chooseImageButton";
            this.chooseImageButton.Size = new System.Drawing.Size(152, 24);
            this.chooseImageButton.TabIndex = 12;
            this.chooseImageButton.Text = "<Choose Image...>";
            this.chooseImageButton.UseVisualStyleBackColor = false;
            this.chooseImageButton.Click += new System.EventHandler(this.OnChooseImageClicked);
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(176, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(112, 24);
            this.nameLabel.TabIndex = 77;
            this.nameLabel.Text = "<Name:>";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameField
            // 
            this.nameField.Location = new System.Drawing.Point(288, 18);
            this.nameField.MaxLength = 45;
            this.nameField.Name = "nameField";
            this.nameField.Size = new System.Drawing.Size(232, 20);
            this.nameField.TabIndex = 2;
            this.nameField.Leave += new System.EventHandler(this.nameField_Leave);
            // 
            // ageField_dummy
            // 
            this.ageField_dummy.Enabled = false;
            this.ageField_dummy.Location = new System.Drawing.Point(288, 48);
            this.ageField_dummy.MaxLength = 6;
            this.ageField_dummy.Name = "ageField_dummy";
            this.ageField_dummy.Size = new System.Drawing.Size(48, 20);
            this.ageField_dummy.TabIndex = 3;
            this.ageField_dummy.Visible = false;
            this.ageField_dummy.Leave += new System.EventHandler(this.ageField_dummy_Leave);
            // 
            // ageLabel
            // 
            this.ageLabel.Location = new System.Drawing.Point(176, 46);
            this.ageLabel.Name = "ageLabel";
            this.ageLabel.Size = new System.Drawing.Size(112, 24);
            this.ageLabel.TabIndex = 78;
            this.ageLabel.Text = "<Age:>";
            this.ageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // weightField_dummy
            // 
            this.weightField_dummy.Location = new System.Drawing.Point(288, 78);
            this.weightField_dummy.MaxLength = 6;
            this.weightField_dummy.Name = "weightField_dummy";
            this.weightField_dummy.Size = new System.Drawing.Size(48, 20);
            this.weightField_dummy.TabIndex = 5;
            this.weightField_dummy.Leave += new System.EventHandler(this.weightField_dummy_Leave);
            // 
            // weightLabel
            // 
            this.weightLabel.Location = new System.Drawing.Point(176, 76);
            this.weightLabel.Name = "weightLabel";
            this.weightLabel.Size = new System.Drawing.Size(112, 24);
            this.weightLabel.TabIndex = 79;
            this.weightLabel.Text = "<Weight:>";
            this.weightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // genderLabel
            // 
            this.genderLabel.Location = new System.Drawing.Point(176, 136);
            this.genderLabel.Name = "genderLabel";
            this.genderLabel.Size = new System.Drawing.Size(112, 24);
            this.genderLabel.TabIndex = 80;
            this.genderLabel.Text = "<Gender:>";
            this.genderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // genderComboBox
            // 
            this.genderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.genderComboBox.Location = new System.Drawing.Point(288, 138);
            this.genderComboBox.Name = "genderComboBox";
            this.genderComboBox.Size = new System.Drawing.Size(112, 21);
            this.genderComboBox.TabIndex = 11;
            // 
            // backgroundTextBox
            // 
            this.backgroundTextBox.Location = new System.Drawing.Point(8, 200);
            this.backgroundTextBox.Multiline = true;
            this.backgroundTextBox.Name = "backgroundTextBox";
            this.backgroundTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.backgroundTextBox.Size = new System.Drawing.Size(512, 68);
            this.backgroundTextBox.TabIndex = 13;
            this.backgroundTextBox.Leave += new System.EventHandler(this.backgroundTextBox_Leave);
            // 
            // backgroundLabel
            // 
            this.backgroundLabel.Location = new System.Drawing.Point(8, 184);
            this.backgroundLabel.Name = "backgroundLabel";
            this.backgroundLabel.Size = new System.Drawing.Size(512, 16);
            this.backgroundLabel.TabIndex = 82;
            this.backgroundLabel.Text = "<Background:>";
            this.backgroundLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.BackColor = System.Drawing.SystemColors.Control;
            this.OKButton.Location = new System.Drawing.Point(366, 496);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 20;
            this.OKButton.Text = "<OK>";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OnButtonClicked);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton.Location = new System.Drawing.Point(446, 496);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 21;
            this.CancelButton.Text = "<Cancel>";
            this.CancelButton.UseVisualStyleBackColor = false;
            this.CancelButton.Click += new System.EventHandler(this.OnButtonClicked);
            // 
            // heightLabel
            // 
            this.heightLabel.Location = new System.Drawing.Point(176, 106);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Size = new System.Drawing.Size(112, 24);
            this.heightLabel.TabIndex = 81;
            this.heightLabel.Text = "<Height:>";
            this.heightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // weightUnitComboBox
            // 
            this.weightUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.weightUnitComboBox.Location = new System.Drawing.Point(344, 78);
            this.weightUnitComboBox.Name = "weightUnitComboBox";
            this.weightUnitComboBox.Size = new System.Drawing.Size(56, 21);
            this.weightUnitComboBox.TabIndex = 6;
            // 
            // ageUnitComboBox
            // 
            this.ageUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ageUnitComboBox.Location = new System.Drawing.Point(344, 48);
            this.ageUnitComboBox.Name = "ageUnitComboBox";
            this.ageUnitComboBox.Size = new System.Drawing.Size(80, 21);
            this.ageUnitComboBox.TabIndex = 4;
            // 
            // heightField_dummy
            // 
            this.heightField_dummy.Location = new System.Drawing.Point(288, 108);
            this.heightField_dummy.MaxLength = 6;
            this.heightField_dummy.Name = "heightField_dummy";
            this.heightField_dummy.Size = new System.Drawing.Size(48, 20);
            this.heightField_dummy.TabIndex = 7;
            this.heightField_dummy.Leave += new System.EventHandler(this.heightField_dummy_Leave);
            // 
            // heightUnitComboBox
            // 
            this.heightUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.heightUnitComboBox.Location = new System.Drawing.Point(344, 108);
            this.heightUnitComboBox.Name = "heightUnitComboBox";
            this.heightUnitComboBox.Size = new System.Drawing.Size(56, 21);
            this.heightUnitComboBox.TabIndex = 8;
            this.heightUnitComboBox.SelectedIndexChanged += new System.EventHandler(this.heightUnitComboBox_SelectedIndexChanged);
            // 
            // settingTextBox
            // 
            this.settingTextBox.Location = new System.Drawing.Point(8, 296);
            this.settingTextBox.Multiline = true;
            this.settingTextBox.Name = "settingTextBox";
            this.settingTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.settingTextBox.Size = new System.Drawing.Size(512, 68);
            this.settingTextBox.TabIndex = 14;
            this.settingTextBox.Leave += new System.EventHandler(this.settingTextBox_Leave);
            // 
            // settingLabel
            // 
            this.settingLabel.Location = new System.Drawing.Point(8, 280);
            this.settingLabel.Name = "settingLabel";
            this.settingLabel.Size = new System.Drawing.Size(512, 16);
            this.settingLabel.TabIndex = 84;
            this.settingLabel.Text = "<Setting:>";
            this.settingLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // patientInformationTextBox
            // 
            this.patientInformationTextBox.Location = new System.Drawing.Point(8, 392);
            this.patientInformationTextBox.Multiline = true;
            this.patientInformationTextBox.Name = "patientInformationTextBox";
            this.patientInformationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.patientInformationTextBox.Size = new System.Drawing.Size(512, 68);
            this.patientInformationTextBox.TabIndex = 15;
            this.patientInformationTextBox.Leave += new System.EventHandler(this.patientInformationTextBox_Leave);
            // 
            // patientInformationLabel
            // 
            this.patientInformationLabel.Location = new System.Drawing.Point(8, 376);
            this.patientInformationLabel.Name = "patientInformationLabel";
            this.patientInformationLabel.Size = new System.Drawing.Size(512, 16);
            this.patientInformationLabel.TabIndex = 86;
            this.patientInformationLabel.Text = "<Patient information:>";
            this.patientInformationLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // showAtStartCheckBox
            // 
            this.showAtStartCheckBox.Location = new System.Drawing.Point(8, 468);
            this.showAtStartCheckBox.Name = "showAtStartCheckBox";
            this.showAtStartCheckBox.Size = new System.Drawing.Size(508, 24);
            this.showAtStartCheckBox.TabIndex = 16;
            this.showAtStartCheckBox.Text = "<Show this information on the Monitor before starting the scenario.>";
            // 
            // availableDuringSimulationCheckBox
            // 
            this.availableDuringSimulationCheckBox.Location = new System.Drawing.Point(8, 492);
            this.availableDuringSimulationCheckBox.Name = "availableDuringSimulationCheckBox";
            this.availableDuringSimulationCheckBox.Size = new System.Drawing.Size(352, 24);
            this.availableDuringSimulationCheckBox.TabIndex = 17;
            this.availableDuringSimulationCheckBox.Text = "<Make this information available during the simulation.>";
            // 
            // heightField2_dummy
            // 
            this.heightField2_dummy.Location = new System.Drawing.Point(406, 109);
            this.heightField2_dummy.MaxLength = 6;
            this.heightField2_dummy.Name = "heightField2_dummy";
            this.heightField2_dummy.Size = new System.Drawing.Size(48, 20);
            this.heightField2_dummy.TabIndex = 9;
            this.heightField2_dummy.Leave += new System.EventHandler(this.heightField2_dummy_Leave);
            // 
            // heightUnit2ComboBox
            // 
            this.heightUnit2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.heightUnit2ComboBox.Location = new System.Drawing.Point(462, 109);
            this.heightUnit2ComboBox.Name = "heightUnit2ComboBox";
            this.heightUnit2ComboBox.Size = new System.Drawing.Size(56, 21);
            this.heightUnit2ComboBox.TabIndex = 10;
            this.heightUnit2ComboBox.SelectedIndexChanged += new System.EventHandler(this.heightUnit2ComboBox_SelectedIndexChanged);
            // 
            // PatientDescription
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
            this.ClientSize = new System.Drawing.Size(528, 528);
            this.Controls.Add(this.heightField2_dummy);
            this.Controls.Add(this.heightUnit2ComboBox);
            this.Controls.Add(this.availableDuringSimulationCheckBox);
            this.Controls.Add(this.showAtStartCheckBox);
            this.Controls.Add(this.patientInformationTextBox);
            this.Controls.Add(this.settingTextBox);
            this.Controls.Add(this.heightField_dummy);
            this.Controls.Add(this.nameField);
            this.Controls.Add(this.ageField_dummy);
            this.Controls.Add(this.weightField_dummy);
            this.Controls.Add(this.backgroundTextBox);
            this.Controls.Add(this.patientInformationLabel);
            this.Controls.Add(this.settingLabel);
            this.Controls.Add(this.heightUnitComboBox);
            this.Controls.Add(this.ageUnitComboBox);
            this.Controls.Add(this.weightUnitComboBox);
            this.Controls.Add(this.genderComboBox);
            this.Controls.Add(this.chooseImageButton);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.backgroundLabel);
            this.Controls.Add(this.genderLabel);
            this.Controls.Add(this.weightLabel);
            this.Controls.Add(this.ageLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.patientPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientDescription";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "<Patient Description>";
            ((System.ComponentModel.ISupportInitialize)(this.patientPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// When no image is loaded, draws a translated placeholder text centred in the picture box
        /// in a 10-point font of the form's font family.
        /// </summary>
        private void PatientPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if(patientPictureBox.Image == null)
            {
                string msg = Params.resTranslate("No Image Selected");
                Font f = new Font( this.Font.FontFamily, 10);
                SizeF fSize = e.Graphics.MeasureString( msg, f );
                
                // Centring: for the 152x128 box and a text measured at 100x16 the point is
                // ((152-100)/2, (128-16)/2) = (26, 56).
                PointF pf = new PointF((patientPictureBox.Width-fSize.Width)/2, (patientPictureBox.Height-fSize.Height)/2);
                e.Graphics.DrawString( msg, f, Brushes.Black, pf );

                // clean up
                f.Dispose();
            }       
        }

        /// <summary>
        /// Fills the controls from a text profile, tells the user the description was converted,
        /// and then saves it through StoreXml so it is kept in XML from then on.
        /// </summary>
        public void Load( string _parseMe )
        {
            PatientDescriptionStruct pdStruct = CreatePatientStruct( _parseMe );

            nameField.Text  = pdStruct.name;
            ageField.Text   = pdStruct.age;
            weightField_dummy.Text  = pdStruct.weight;
            // The text format only tells months from years. Any other unit shows as years.
            ageUnitComboBox.Text    = (pdStruct.ageInMonths == true)? ageUnitPresentedMonths : ageUnitPresentedYears;

            //
            // Gewicht in LBS
            if (pdStruct.weightInPounds == true)
            {
                weightUnitComboBox.SelectedIndex = 1;
            }
            else
            {
                weightUnitComboBox.SelectedIndex = 0;
            }

            //
            // Height in inches
            if (pdStruct.heightInInches == true)
            {
                // Feet
                heightUnitComboBox.SelectedIndex  = 1;
                // Both height combos go to index 1 (feet and inches). SetHeightAsTwoParts then
                // splits the stored total by 12.
                heightUnit2ComboBox.SelectedIndex = 1;
            }
            else
            {
                // Meter
                heightUnitComboBox.SelectedIndex  = 0;
                heightUnit2ComboBox.SelectedIndex = 0;
            }


            // This must follow the unit selection. SetHeightAsTwoParts chooses its factor from
            // heightUnit2ComboBox.Text.
            SetHeightAsTwoParts(pdStruct.height);


            //
            // Mann oder Frau
            if (pdStruct.isWoman == true)
            {
                genderComboBox.SelectedIndex = 1;
            }
            else
            {
                genderComboBox.SelectedIndex = 0;
            }

            patientInformationTextBox.Text = pdStruct.patientInformation;
            backgroundTextBox.Text        = pdStruct.background;
            settingTextBox.Text           = pdStruct.setting;
            showAtStartCheckBox.Checked   = pdStruct.showAtStart;
            availableDuringSimulationCheckBox.Checked = pdStruct.availableDuringSimulation;
            // If the temp image cannot be loaded, ShowImage clears the picture and leaves fullpath
            // empty.
            ShowImage( pdStruct.imageFullPath );

            // StoreXml runs right after the message. tmpLoadedPatientImageFile is normally null
            // here, so SetNewImage returns at once and only the XML is written.
            MessageBox.Show ( myResources.PatientDescriptionHasBeenConverted );
            // Update always in new format !!
            StoreXml();
        }


        //
        // pdStruct belongs to instance
        // _parseMe is formatted already without the distracting ENDPROFIL
        //
        private static PatientDescriptionStruct CreatePatientStruct( string _parseMe  )
        {
            // Splits the profile into lines on "\n" and checks each line for a known key prefix.
            // Lines that match no prefix are skipped.
            PatientDescriptionStruct pdStruct = new PatientDescriptionStruct();
            SupportClass.TokenizerWithDelims lineTok = new SupportClass.TokenizerWithDelims(_parseMe,"\n");
            SupportClass.Tokenizer st;
            string line             = string.Empty;
            string val              = string.Empty;



            // STEP 1: parse through _parseMe
            while (lineTok.HasMoreTokens()) 
            {
                // Each key line is split on CR, LF and tab. The first token is the key itself and
                // is discarded.
                line               = lineTok.NextToken();

                if ( line.StartsWith( "#name" ) == true ) 
                {
                    st             = new SupportClass.Tokenizer( line, "\r\n\t" );
                    if ( st.HasMoreTokens() == true )
                    {
                        st.NextToken();
                    }
                    if ( st.HasMoreTokens() == true )
                    {
                        val        = st.NextToken(); 
                    }
                    // The name text is passed through the resource translator before it is stored.
                    pdStruct.name   = Params.resTranslate(val);
                }
                else if ( line.StartsWith( "#age" ) == true ) 
                {

                    st             = new SupportClass.Tokenizer( line, "\r\n\t" );

                    if ( st.HasMoreTokens() == true ) 
                    {
                        st.NextToken();
                    }
                    // The second token is always consumed as the unit flag, and the third token is
                    // the value. "#age\tMONTHS\t6" gives ageInMonths true and age "6". "#age\t40"
                    // consumes "40" as the unit and leaves age unset.
                    if (st.HasMoreTokens() == true && st.NextToken().Equals("MONTHS")==true)
                    {
                        pdStruct.ageInMonths = true;
                    }

                    if ( st.HasMoreTokens() == true ) 
                    {
                        pdStruct.age = st.NextToken();                        
                    }
                }
                else if ( line.StartsWith( "#weight" ) == true ) 
                {
                    st             = new SupportClass.Tokenizer( line, "\r\n\t" );
                    if ( st.HasMoreTokens() == true ) 
                    {
                        st.NextToken();
                    }
                    // The weight line works the same way: "#weight\tLBS\t150" sets weightInPounds
                    // and weight "150". Any other unit token means kilograms.
                    if (st.HasMoreTokens() == true && st.NextToken().Equals("LBS")==true)
                    {
                        pdStruct.weightInPounds = true;
                    }
                    if ( st.HasMoreTokens() == true ) 
                    {
                        pdStruct.weight = st.NextToken();
                    }
                }
                else if ( line.StartsWith( "#height" ) == true ) 
                {
                    st             = new SupportClass.Tokenizer( line, "\r\n\t" );
                    if ( st.HasMoreTokens() == true ) 
                    {
                        st.NextToken();
                    }        
                    // The height line works the same way: "IN" marks inches, and any other unit
                    // token leaves heightInInches false.
                    if (st.HasMoreTokens() == true && st.NextToken().Equals("IN")==true)
                    {
                        pdStruct.heightInInches = true;
                    }

                    if ( st.HasMoreTokens() == true ) 
                    {
                        pdStruct.height = st.NextToken();
                    }
                }
                else if ( line.StartsWith( "#gender" ) == true ) 
                {
                    st             = new SupportClass.Tokenizer( line );
                    if ( st.HasMoreTokens() == true ) 
                    {
                        st.NextToken();
                    }
                    if ( st.HasMoreTokens() == true ) 
                    {
                        val        = st.NextToken();                        
                    }
                    // Only the exact value "F" marks a woman. Any other value leaves isWoman
                    // false.
                    if ( val.Equals( "F" ) == true ) 
                    {
                        pdStruct.isWoman = true;
                    }
                }
                else if ( line.StartsWith( "#image" ) == true ) 
                {
                    st             = new SupportClass.Tokenizer( line, "\r\n\t" );
                    if ( st.HasMoreTokens() == true ) 
                    {
                        st.NextToken();
                    }
                    if ( st.HasMoreTokens() == true ) 
                    {
                        // The value on the image line is only checked for presence. The name comes
                        // from Params.loadedPatientImageFile, and the full path points into the
                        // temp folder.
                        pdStruct.imageName     = Params.loadedPatientImageFile;

						pdStruct.imageFullPath = Params.GetTempURL() + pdStruct.imageName;
                    }
                }
                else if ( line.StartsWith( "#BeginDescription" ) == true ) 
                {
                    // The line right after the marker is discarded. Collection starts at the line
                    // after that.
                    line        = lineTok.NextToken( );
                    line        = lineTok.NextToken( ); // jump over '@'
                    StringBuilder sb = new StringBuilder();
                    while ( !line.StartsWith( "#EndDescription" ) ) 
                    {
                        // If the lines run out before "#EndDescription", the loop stops and the
                        // current line is not appended.
                        if (!lineTok.HasMoreTokens()) { break; }
                        // A token that is exactly "\n" becomes "\r\n" so the multiline TextBox
                        // shows the break. Other lines are appended with no separator added.
                        if (line.Equals("\n"))
                        {
                            sb.Append("\r\n");

                        }
                        else
                        {
                            sb.Append(line);
                        }
                        line = lineTok.NextToken();
                    }
                    // The collected description is translated as a whole before it is stored.
                    pdStruct.patientInformation = Params.resTranslate(sb.ToString());
                    
                }
                else if ( line.StartsWith( "#EndProfile" ) ) 
                {
                    // that's it
                    return pdStruct;
                }
            } // while

            // STEP 2: return the results
            return pdStruct;

        }


        /// <summary>
        /// Returns the text after the last directory separator, e.g. "dir\123_img.png" gives
        /// "123_img.png". A path with no separator gives "" rather than the input.
        /// </summary>
        private static string StripFileName(string _fullpath)
        {
            if(_fullpath.LastIndexOf(Path.DirectorySeparatorChar) != -1)
                return _fullpath.Substring(_fullpath.LastIndexOf(Path.DirectorySeparatorChar)+1);
            else
                return "";
        }
        /// <summary>
        /// Returns the text after the first underscore: "123_img.png" gives "img.png", and
        /// "1_a_b.png" gives "a_b.png". A name without an underscore gives "".
        /// </summary>
        private static string StripFileNameFromTmpName(string fileWithMillisecPrefix)
        {
            if (fileWithMillisecPrefix.IndexOf("_") != -1)
                return fileWithMillisecPrefix.Substring(fileWithMillisecPrefix.IndexOf("_") + 1);
            else
                return "";
        }
        /// <summary>
        /// Loads the image from the given file and records its path in fullpath. On any failure it
        /// clears the picture, repaints so the placeholder text is drawn, empties fullpath and logs
        /// the exception.
        /// </summary>
        private void ShowImage(string path)
        {
            try
            {
                patientPictureBox.Image = Image.FromFile( path );
                fullpath                = path;
            }
            catch(Exception ex)
            {
                patientPictureBox.Image = null;
                patientPictureBox.Invalidate();
                fullpath                = string.Empty;
                Params.log(DateTime.Now.ToString() + " (PatientDescription.cs) ShowImage() " + ex.ToString());
            }
        }

        /// <summary>
        /// Copies an image into the temp folder under a per-scenario name and shows the copy. A
        /// null or empty name leaves everything unchanged.
        /// </summary>
        private void SetNewImage(string anyImageNameWithExtension)
        {
            if(anyImageNameWithExtension == null || anyImageNameWithExtension == string.Empty)
                return;

            string Extension = Path.GetExtension(anyImageNameWithExtension);

            string tempFileName;
            // With no image registered yet, the name is "<number>_" plus PATIENT_IMAGE_FILE. The
            // number is the loaded temp number, or a new one from GetTempNumber if none is loaded.
            if (Params.loadedPatientImageFile.Equals(""))
            {
                if (Params.loadedTempNumber.Equals(""))
                {
                    tempFileName = Params.GetTempNumber() + "_" + Params.PATIENT_IMAGE_FILE;
                }
                else
                {
                    tempFileName = Params.loadedTempNumber + "_" + Params.PATIENT_IMAGE_FILE;
                }
            }
            else
            {
                // The existing temp base name is reused. The shown image is disposed first because
                // Image.FromFile holds its file open, which could block the overwriting copy
                // below.
                tempFileName = Path.GetFileNameWithoutExtension(Params.loadedPatientImageFile);
                if (patientPictureBox.Image != null)
                {
                    patientPictureBox.Image.Dispose();
                    System.GC.Collect();
                }
            }
            string filepath = Params.GetTempURL() + tempFileName + Extension;

            try
            {
                // If the source is not an existing file, as with the bare picturefile name from
                // LoadXml, nothing is copied and the registered name stays. The temp path built
                // above is still shown, so an image already there under that name is displayed.
                if (File.Exists(anyImageNameWithExtension))
                {
                    // Overwrites any earlier copy. Only a successful copy updates
                    // Params.loadedPatientImageFile to the new name with its extension.
                    File.Copy(anyImageNameWithExtension , filepath, true);
                    Params.loadedPatientImageFile = tempFileName + Extension;
                }
            }
            catch (Exception e)
            {
                Params.log(DateTime.Now.ToString() + " (PatientDescription.cs) SetNewImage() " + e.ToString());
            }
     
            // Runs even when the copy was skipped or failed. ShowImage then falls back to the
            // placeholder if the file cannot be loaded.
            ShowImage(filepath);
        
        }

        /// <summary>
        /// Shows the picked image from its own location and remembers the path. The copy into the
        /// temp folder waits until StoreXml, so Cancel leaves the temp image untouched.
        /// </summary>
        private void ShowNewImage(string anyImageNameWithExtension)
        {
            tmpLoadedPatientImageFile = anyImageNameWithExtension;
            ShowImage(tmpLoadedPatientImageFile);

        }


        private void OnChooseImageClicked(object sender, System.EventArgs e)
        {
            OpenFileDialog opendialog = new OpenFileDialog();

            // The filter lets only .jpg, .gif and .png files be listed.
            opendialog.Filter = Params.resTranslate("All images") + "(*.jpg;*.gif;*.png)|*.jpg;*.gif;*.png";
            opendialog.CheckFileExists       = true;
            opendialog.CheckPathExists       = true;
            opendialog.ShowReadOnly          = false;
            opendialog.Title                 = Params.resTranslate("selectPatientImage");
            opendialog.ValidateNames         = true;

            // Define initial directory
            if (currentPath.Equals(""))
            {
                // The dialog shold point to the My Documents folder at the first time.
                currentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            opendialog.InitialDirectory = currentPath;

            if( opendialog.ShowDialog(this) == DialogResult.OK )
            {
                // Only a confirmed choice changes the preview. Cancelling the file dialog keeps
                // the current image.
                this.ShowNewImage(opendialog.FileName);

                // The full file name of the pick is kept and becomes InitialDirectory the next
                // time the file dialog opens.
                currentPath = opendialog.FileName;

            }

        }


        /// <summary>
        /// Both buttons share this handler. Setting DialogResult on a modal form closes it with
        /// that result.
        /// </summary>
        private void OnButtonClicked(object sender, System.EventArgs e)
        {
            if(sender == OKButton)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Returns the text from the last '.' on, dot included, e.g. "face.png" gives ".png". A
        /// name with no dot is logged and gives "".
        /// </summary>
        private string GetExtension(string fileName)
        {
            int	ext = fileName.LastIndexOf(".");
            
            if( ext != -1 ) 
            {
                return fileName.Substring( ext );
            }
            else 
            {
                Params.log(DateTime.Now.ToString() + " (PatientDescription.cs) GetExtension() No extension!");
                return "";
            }
        
        }

        protected override void  WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }
        /// <summary>
        /// Reads a patient XML file into a fresh ScenarioPersonalia. It returns null after showing
        /// a message if the file is missing or cannot be read.
        /// </summary>
        private static ScenarioPersonalia OpenAndConvertXML(string xmlFile)
        {
            ScenarioPersonalia myDataSet = new ScenarioPersonalia();

            //
            // B) Does the XML file exist?
            if (File.Exists(xmlFile) == false)
            {
                MessageBox.Show(Params.resTranslate("TryLookPersonaliaText") + xmlFile + 
                    Params.resTranslate("NLButFileNotFoundText"));
                return null;
            }

            //
            // C) Try to read the XML File
            try
            {            
                // IgnoreSchema reads only data that fits the typed dataset's own tables and
                // columns and ignores the schema written into the file.
                myDataSet.ReadXml(xmlFile, XmlReadMode.IgnoreSchema);

            }
            catch (Exception ex)
            {
                MessageBox.Show(Params.resTranslate("ErrReadFoundXmlText") + ex.Message);
                Params.log(DateTime.Now.ToString() + " (PatientDescription.cs) LoadXml() " + ex.ToString());
                return null;
            } 
            // Assumes ScenarioPatient has at least one row. Only row 0 is ever used.
            DataRow row = myDataSet.Tables["ScenarioPatient"].Rows[0];
            // Create Show at start and available for simulation fields
            // In case they don't exist
            try
            {
                // This read is only a probe. If casting showatstart to string throws, for example
                // because the value is DBNull, the catch fills both flags with "false" and
                // background and setting with "".
                string foo = (string)row["showatstart"];
            }
            catch (Exception)
            {
                row["showatstart"] = "false";
                row["availableatsimulation"] = "false";
                row["background"] = "";
                row["setting"] = "";

            }

            return myDataSet;
        }


        /// <summary>
        /// Builds a PatientDescriptionStruct straight from the XML without touching any dialog. It
        /// returns null when the file cannot be opened.
        /// </summary>
        public static PatientDescriptionStruct ReadPatientFromXML(string xmlFile)
        {

            ScenarioPersonalia myLocalDataSet = OpenAndConvertXML(xmlFile);
            if (myLocalDataSet == null)
            {
                return null;
            }

            
            PatientDescriptionStruct patient = new PatientDescriptionStruct();

            DataRow row = myLocalDataSet.Tables["ScenarioPatient"].Rows[0];

            patient.name = (string)row["name"];


            string unit = (string)row["ageunit"];

            // Each age flag is set on its own. A unit matching none of them, such as years, leaves
            // all of them false.
            patient.ageInMonths = (unit == ageUnitStoredMonths) ? true : false;
            patient.ageInWeeks = (unit == ageUnitStoredWeeks) ? true : false;
            patient.ageInDays = (unit == ageUnitStoredDays) ? true : false;
            patient.ageInHours = (unit == ageUnitStoredHours) ? true : false;
            patient.ageInMinutes = (unit == ageUnitStoredMinutes) ? true : false;

            patient.age = (string)row["age"];

            unit = (string)row["weightunit"];

            // A weight unit that is neither pounds nor grams leaves both flags false, which means
            // kilograms.
            patient.weightInPounds = (unit == weightUnitStoredLbs)  ? true : false;
            patient.weightInGrams = (unit == weightUnitStoredGrams) ? true : false;

            patient.weight = (string)row["weight"];

            unit = (string)row["heightunit"];

            patient.heightInInches = ( unit == heightUnitStoredInch) ? true : false;

            patient.height = (string)row["height"];

            unit = (string)row["gender"];

            patient.isWoman = (unit == genderUnitStoredFemale) ? true : false;


            string s1 = (string)row["showatstart"];
            // Only the exact lowercase string "true" counts as set. "True" or "1" read as false.
            patient.showAtStart = (s1 == "true") ? true : false;

            s1 = (string)row["availableatsimulation"];
            patient.availableDuringSimulation = (s1 == "true") ? true : false;

            patient.background = (string)row["background"];
            patient.setting = (string)row["setting"];
            patient.patientInformation = (string)row["description"];

            //
            // Delay loading of the image to RunScenario
            patient.imageFullPath = string.Empty;
            patient.imageName = (string)row["picturefile"];

            return patient;

        }

        /// <summary>
        /// Replaces the dataset with the one in xmlFile, shows its row in the controls and loads
        /// its picture. It returns the struct built from the controls, or null if the file could
        /// not be read.
        /// </summary>
        public PatientDescriptionStruct LoadXml(string xmlFile)
        {

            //
            // Avoid nasty small dropping in Resource Consuption in Win Task Manager
            // Dispose of all media before reading one new into PatientPictureBox
            myDataSet.Dispose();
            // On failure myDataSet stays null. StoreXml allows for this by creating a new dataset.
            myDataSet = OpenAndConvertXML(xmlFile);
            if (myDataSet == null)
            {
                return null;
            }


            DataRow row = myDataSet.Tables["ScenarioPatient"].Rows[0];
            nameField.Text = (string)row["name"];
            ageField.Text = (string)row["age"];

            // Maps the stored age unit to the shown one. An unknown value shows as years.
            if ((string)row["ageunit"] == ageUnitStoredMonths)
            {
                ageUnitComboBox.Text = ageUnitPresentedMonths;
            }
            else if ((string)row["ageunit"] == ageUnitStoredWeeks)
            {
                ageUnitComboBox.Text = ageUnitPresentedWeeks;
            }
            else if ((string)row["ageunit"] == ageUnitStoredMinutes)
            {
                ageUnitComboBox.Text = ageUnitPresentedMinutes;
            }
            else if ((string)row["ageunit"] == ageUnitStoredHours)
            {
                ageUnitComboBox.Text = ageUnitPresentedHours;
            }
            else if ((string)row["ageunit"] == ageUnitStoredDays)
            {
                ageUnitComboBox.Text = ageUnitStoredDays;
            }
            else
            {
                ageUnitComboBox.Text = ageUnitPresentedYears;
            }

            // Weight is shown in the visible dummy box, not in the numeric weightField.
            weightField_dummy.Text = (string)row["weight"];

            if ((string)row["weightunit"] == weightUnitStoredLbs)
            {
                weightUnitComboBox.Text = weightUnitPresentedLbs;
            }
            else if ((string)row["weightunit"] == weightUnitStoredGrams)
            {
                weightUnitComboBox.Text = weightUnitPresentedGrams;
            }
            else
            {
                weightUnitComboBox.Text = weightUnitPresentedKg;
            }

            // "cm" selects the metric pair (m and cm), and any other unit selects feet and inches.
            // This is set before SetHeightAsTwoParts, which splits by the factor the unit implies.
            heightUnitComboBox.Text = ((string)row["heightunit"]==heightUnitStoredCm)?
                heightUnitPresentedM : heightUnitPresentedFeet;
            heightUnit2ComboBox.Text = ((string)row["heightunit"]==heightUnitStoredCm)?
                heightUnitPresentedCm : heightUnitPresentedInch;
            SetHeightAsTwoParts((string)row["height"]);
            genderComboBox.Text = (string)row["gender"]==genderUnitStoredFemale? genderUnitPresentedFemale:genderUnitPresentedMale;
            backgroundTextBox.Text = (string)row["background"];
            settingTextBox.Text = (string)row["setting"];
            patientInformationTextBox.Text = (string)row["description"];
            showAtStartCheckBox.Checked = (string)row["showatstart"]=="true";
            availableDuringSimulationCheckBox.Checked = (string)row["availableatsimulation"]=="true";

            // The old picture is released before SetNewImage, so its file is no longer held open
            // when a copy may overwrite it.
            if(patientPictureBox.Image != null)
            {
                patientPictureBox.Image.Dispose();
                patientPictureBox.Image = null;
            }
            SetNewImage((string)row["picturefile"]);
            return this.GenerateReturn();
        }

        /// <summary>
        /// Commits any pending image, rebuilds the single patient row from the controls and writes
        /// the dataset to a temp file. It returns the struct from GenerateReturn even when the
        /// write fails.
        /// </summary>
        public PatientDescriptionStruct StoreXml()
        {

            // Copies an image picked since the last save into the temp folder. With nothing
            // pending the argument is null and SetNewImage does nothing.
            SetNewImage(tmpLoadedPatientImageFile);
            tmpLoadedPatientImageFile = null;


            if (myDataSet == null)
            {
                myDataSet = new ScenarioPersonalia();
            }
            // If the dataset has no ScenarioPatient table, nothing is written and null is
            // returned.
            DataTable Tabell = myDataSet.Tables["ScenarioPatient"];

            if (Tabell == null)
            {
                return null;
            }
            // Clearing first keeps the table at exactly one row, the one added below.
            Tabell.Clear();

            DataRow row = Tabell.NewRow();
            
            row["name"]        = nameField.Text;

            row["age"]         = ageField.Text;
            // Maps the shown age unit to the stored one. Anything unmatched is saved as years.
            if(ageUnitComboBox.Text == ageUnitPresentedMonths) 
                row["ageunit"] = ageUnitStoredMonths;
            else if(ageUnitComboBox.Text == ageUnitPresentedMinutes) 
                row["ageunit"] = ageUnitStoredMinutes;
            else if(ageUnitComboBox.Text == ageUnitPresentedHours) 
                row["ageunit"] = ageUnitStoredHours;
            else if(ageUnitComboBox.Text == ageUnitPresentedDays) 
                row["ageunit"] = ageUnitStoredDays;
            else if(ageUnitComboBox.Text == ageUnitStoredWeeks) 
                row["ageunit"] = ageUnitStoredWeeks;
            else
                row["ageunit"] = ageUnitStoredYears;
            row["weight"]      = weightField_dummy.Text;
            // The weight mapping is kg or grams, and anything else is saved as pounds.
            row["weightunit"]  = weightUnitComboBox.Text==weightUnitPresentedKg? weightUnitStoredKg : (weightUnitComboBox.Text==weightUnitPresentedGrams? weightUnitStoredGrams : weightUnitStoredLbs);
            // Height is saved as one number in centimetres or inches, e.g. 1 m + 75 cm gives
            // "175".
            row["height"] = GetHeightFromTwoParts();
            // The height unit follows the second height combo: "cm" for the metric pair, otherwise
            // inches.
            row["heightunit"]  = heightUnit2ComboBox.Text==heightUnitPresentedCm? heightUnitStoredCm : heightUnitStoredInch;
            row["gender"]      = genderComboBox.Text == genderUnitPresentedMale? genderUnitStoredMale : genderUnitStoredFemale;
            // Keeps only the file name after the last separator and after its first underscore,
            // e.g. "...\123_img.png" gives "img.png". An empty fullpath gives "".
            row["picturefile"] = StripFileNameFromTmpName(StripFileName(fullpath));

            //
            // Background, setting and Patient Information
            row["background"]        = backgroundTextBox.Text;
            row["setting"]           = settingTextBox.Text;
            row["description"]       = patientInformationTextBox.Text;

            // 
            // Show at start and Make Available 
            //
            if (this.showAtStartCheckBox.Checked == true) 
            {
                row["showatstart"]   ="true";
            }
            else
            {
                row["showatstart"]   ="false";
            }
            

            if (this.availableDuringSimulationCheckBox.Checked == true) 
            {
                row["availableatsimulation"]   ="true";
            }
            else
            {
                row["availableatsimulation"]   ="false";
            }


            // The file name from an earlier save is reused. Otherwise a new one is made as
            // "<number>_" plus SCENARIO_PERSONALIA_FILE.
            String tempFileName = "";
            if (Params.loadedPatientDescrFile.Equals(""))
            {
                if (Params.loadedTempNumber.Equals(""))
                {
                    tempFileName = Params.GetTempNumber() + "_" + Params.SCENARIO_PERSONALIA_FILE;
                }
                else
                {
                    tempFileName = Params.loadedTempNumber + "_" + Params.SCENARIO_PERSONALIA_FILE;
                }

            }
            else
            {
                tempFileName = Params.loadedPatientDescrFile;
            }

            try 
            {
                Tabell.Rows.Add(row);

                // Any older file is deleted before FileMode.Create writes a new one.
                if(File.Exists(Params.GetTempURL() + tempFileName ))
                {
                    File.Delete(Params.GetTempURL() + tempFileName );
                }
		
                // Writes UTF-16 big-endian XML with the schema included. The using block closes
                // the writer and its stream even when WriteXml throws.
                using (XmlTextWriter writer = new XmlTextWriter(new FileStream(Params.GetTempURL() +
                    tempFileName, FileMode.Create), System.Text.Encoding.BigEndianUnicode))
                {
                    myDataSet.WriteXml(writer, XmlWriteMode.WriteSchema);
                }
                // The file name is recorded only after a successful write, so later saves reuse
                // it.
                Params.loadedPatientDescrFile = tempFileName;
            }
            catch (Exception ex)
            {
                // A failure is shown to the user, and the struct is still returned below.
                MessageBox.Show(Params.resTranslate("ErrWriteXmlText") + ex.Message);
            }

            return this.GenerateReturn();
        }

        /// <summary>
        /// Builds the result from the current controls, not from the dataset, so it reflects
        /// unsaved edits too.
        /// </summary>
        private PatientDescriptionStruct GenerateReturn() 
        {
            PatientDescriptionStruct pds = new PatientDescriptionStruct();
                pds.name = nameField.Text;
                pds.age  = ageField.Text;
                pds.ageInMonths = false;
                pds.ageInWeeks = false;
                // Only months and weeks get a flag here. Every other age unit leaves both false.
                if(ageUnitComboBox.Text == ageUnitPresentedMonths) 
                    pds.ageInMonths = true;
			    else if(ageUnitComboBox.Text == ageUnitStoredWeeks) pds.ageInWeeks = true;

                pds.weight = weightField_dummy.Text;
                // The second weight unit is reported as pounds and the third as grams in this struct.
                pds.weightInPounds = (weightUnitComboBox.SelectedIndex==1)? true : false;
                pds.weightInGrams = (weightUnitComboBox.SelectedIndex==2)? true : false;
                // Index 0 is the metric pair, and any other index means inches.
                pds.heightInInches = (heightUnitComboBox.SelectedIndex==0)? false : true;
                pds.height = this.GetHeightFromTwoParts();
                pds.isWoman = (genderComboBox.SelectedIndex==0)? false : true;
                pds.imageFullPath = fullpath;
                // Unlike picturefile in StoreXml, this keeps the numeric prefix, e.g.
                // "123_img.png".
                pds.imageName = StripFileName(fullpath);
                pds.background = backgroundTextBox.Text;
                pds.setting = settingTextBox.Text;
                pds.patientInformation = patientInformationTextBox.Text;
                pds.showAtStart = showAtStartCheckBox.Checked;
                pds.availableDuringSimulation = availableDuringSimulationCheckBox.Checked;

            return pds;

        }

        /// <summary>
        /// Convert from two entry fields to one string, this time in cm or inches
        /// </summary>
        private string GetHeightFromTwoParts() 
        {
          
            // A field that does not parse counts as 0, because TryParse sets its out value to 0 on
            // failure.
            double mF = 0.0;
            double cmF = 0.0;
            Double.TryParse( heightField_dummy.Text, out mF);
            Double.TryParse( heightField2_dummy.Text, out cmF);

            // The first part is scaled to the second part's unit: 1 m + 75 cm gives 1*100+75 =
            // 175, and 5 ft + 11 in gives 5*12+11 = 71.
            int unitfactor = (heightUnit2ComboBox.Text==heightUnitPresentedCm? 100 : 12);
            // A total of zero or less, including two empty fields, is returned as "".
            if((mF*unitfactor + cmF) <= 0) 
                return "";
            else 
                return (mF*unitfactor + cmF).ToString();
            

        }

        /// <summary>
        /// Set the UI two input fields based on a string entry anyhow fitted into cm or inches.
        /// </summary>
        private void SetHeightAsTwoParts(string heightIn) 
        {

            // The inverse of GetHeightFromTwoParts. The total is split into whole metres or feet
            // and a remainder in cm or inches.
            int mI = 0;
            double cmF = 0.0;
            Double.TryParse( heightIn, out cmF);
            int unitfactor = (heightUnit2ComboBox.Text==heightUnitPresentedCm? 100 : 12);

            // The integer cast truncates: 175 cm gives 1, and 71 in gives 5.
            mI = (int)(cmF / unitfactor);

            // Zero parts are shown as empty fields: 50 cm gives "" and "50", and 200 cm gives "2"
            // and "". A value that does not parse leaves both fields empty.
            heightField_dummy.Text = (mI <= 0)? "" : mI.ToString();
            heightField2_dummy.Text = ((cmF-mI*unitfactor) <= 0)? "" : (cmF-mI*unitfactor).ToString();


        }

        /// <summary>
        /// Sets all translated captions and fills the combo boxes. It runs once per instance, from
        /// the constructor.
        /// </summary>
        private void TranslateGUIStrings()
        {
            chooseImageButton.Text = Params.resTranslate("ChooseImageText");
            nameLabel.Text = Params.resTranslate("labelNameText");
            ageLabel.Text = Params.resTranslate("labelAgeText");
            weightLabel.Text = Params.resTranslate("labelWeightText");
            genderLabel.Text = Params.resTranslate("labelGenderText");
            backgroundLabel.Text = Params.resTranslate("labelBackgroundText");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.CancelButton.Text = Params.resTranslate("labelCancelText");
            heightLabel.Text = Params.resTranslate("labelHeightText");            
            settingLabel.Text                  = Params.resTranslate("labelSettingText");
            this.patientInformationLabel.Text = Params.resTranslate("labelPatientInfoText");
            this.showAtStartCheckBox.Text               = Params.resTranslate("ShowInfoMonText");
            this.availableDuringSimulationCheckBox.Text = Params.resTranslate("MakeInfoAvailSimText");
            this.Text = Params.resTranslate("PatientDescriptionText");
            ageUnitPresentedWeeks = Params.resTranslate("WeeksText");
            ageUnitPresentedMonths = Params.resTranslate("MonthsText");
            ageUnitPresentedYears = Params.resTranslate("YearsText");
            ageUnitPresentedMinutes = Params.resTranslate("MinutesText");
            ageUnitPresentedHours = Params.resTranslate("HoursText");
            ageUnitPresentedDays = Params.resTranslate("DaysText");
            // The age units offered depend on the runtime mode. SimBaby offers weeks to years,
            // SIMNEWB offers minutes to months, and all other modes offer years only.
            if (RuntimeModeController.IsSimBabyMode())
            {
                ageUnitComboBox.Items.AddRange(new object[] { ageUnitPresentedWeeks, ageUnitPresentedMonths, ageUnitPresentedYears});
            }
            else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
            {
                ageUnitComboBox.Items.AddRange(new object[] { ageUnitPresentedMinutes, ageUnitPresentedHours, ageUnitPresentedDays, ageUnitPresentedWeeks, ageUnitPresentedMonths });
            }
            else
            {
                ageUnitComboBox.Items.AddRange(new object[] { ageUnitPresentedYears });
            }

            heightUnitPresentedM = Params.resTranslate("mText");
            heightUnitPresentedFeet = Params.resTranslate("feetText");
            // Index 0 is metric and index 1 imperial in both height combos. Load, GenerateReturn
            // and the mirroring handlers rely on this order.
            heightUnitComboBox.Items.AddRange(new object[] {heightUnitPresentedM, heightUnitPresentedFeet });
            heightUnitPresentedCm = Params.resTranslate("cmText");
            heightUnitPresentedInch = Params.resTranslate("inchText");
            heightUnit2ComboBox.Items.AddRange(new object[] {heightUnitPresentedCm, heightUnitPresentedInch});


            weightUnitPresentedKg = Params.resTranslate("kgText");
            weightUnitPresentedLbs = Params.resTranslate("lbsText");
            // Grams are offered only in SIMNEWB mode. Index 1 is pounds in every mode, which Load
            // and GenerateReturn rely on.
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
            {
                weightUnitPresentedGrams = Params.resTranslate("gramsText");
                weightUnitComboBox.Items.AddRange(new object[] { weightUnitPresentedKg, weightUnitPresentedLbs, weightUnitPresentedGrams});
            }
            else
            {
                weightUnitComboBox.Items.AddRange(new object[] { weightUnitPresentedKg, weightUnitPresentedLbs });
            }

            genderUnitPresentedMale = Params.resTranslate("MaleText");
            genderUnitPresentedFemale = Params.resTranslate("FemaleText");
            genderComboBox.Items.AddRange(new object[] {genderUnitPresentedMale, genderUnitPresentedFemale});
        }

        #region Leave handlers
        /// <summary>
        /// These Leave handlers are wired up in InitializeComponent but do nothing.
        /// </summary>
        private void backgroundTextBox_Leave(object sender, System.EventArgs e)
        {

        }
        private void settingTextBox_Leave(object sender, System.EventArgs e)
        {

        }

        private void patientInformationTextBox_Leave(object sender, System.EventArgs e)
        {

        }
        private void nameField_Leave(object sender, System.EventArgs e)
        {

        }
        private void ageField_dummy_Leave(object sender, System.EventArgs e)
        {

        }
        private void weightField_dummy_Leave(object sender, System.EventArgs e)
        {

        }
        private void heightField_dummy_Leave(object sender, System.EventArgs e)
        {

        }
        private void heightField2_dummy_Leave(object sender, System.EventArgs e)
        {

        }
        #endregion Leave handlers

        /// <summary>
        /// Keeps both height combos on the same system. Setting an unchanged SelectedIndex raises
        /// no event, so the two handlers do not call each other endlessly.
        /// </summary>
        private void heightUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            heightUnit2ComboBox.SelectedIndex = heightUnitComboBox.SelectedIndex;
        }

        private void heightUnit2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            heightUnitComboBox.SelectedIndex = heightUnit2ComboBox.SelectedIndex;
        }


    }

}
