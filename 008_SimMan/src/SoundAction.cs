/*
 * Lets the user choose auscultation sounds and volumes for the left lung, right lung, heart and,
 * when IsSimManMode() is true, the bowel, and turns those choices into three outputs: a
 * semicolon-separated attribute string, a device command string and a display summary. The
 * constructor builds the controls and picks the torso image and list contents by runtime mode. It
 * also precomputes arrow end points, and the content panel's Paint handler draws arrows from each
 * combo box to the torso. Combo box positions are mapped to device sound ids through
 * sound_ID_Convert, which the attribute, command and getter methods and the old-format unpack all
 * share. UnPackAttributes either restores the controls from an attribute string or, when
 * converting to the unified format, turns its tokens into SingleValueResponseType entries that
 * writeToUnifiedFormat later appends to a response group.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using ZalrevelWidgets;
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Derives from ScenarioElement, which supplies contentPanel, OKButton, theCancelButton,
	/// theCancelAttributes and the overridden hooks used below. The class is not partial, so those
	/// members must come from the base. All sound state lives in this class's own controls plus the
	/// NonPresetResponses list.
	/// </summary>
	public class SoundAction : ScenarioElement
	{
		/// <summary>
		/// Once fillComboBoxes has run, every filled list holds the no-change entry at position 0
		/// and the normal entry at position 1. Every getter and serializer treats position 0 as
		/// "leave this site unchanged".
		/// </summary>
		private ComboBox RLung;
        /// <summary>
        /// The four site labels start with resource text. OnTrackBarChange and the old-format
        /// unpack overwrite them with the matching slider value.
        /// </summary>
        private Label HeartLabel;
        private Label BowelLabel;
        private Label LLungLabel;
        private Label RLungLabel;
        private ComboBox Heart;
        private ComboBox LLung;
        private ComboBox Bowel;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// A ticked box means the matching slider value is written out. An unticked box gives '-'
        /// in getAttributes, -1 from the volume getters and no volume command in getAssociatedCode.
        /// </summary>
        private CheckBox changeRLVol;
        private CheckBox changeHVol;
        private CheckBox changeLLVol;
        private CheckBox changeBVol;
        /// <summary>
        /// These are vertical sliders. The constructor replaces their designer positions with fixed
        /// coordinates after all other layout has been done.
        /// </summary>
        private SAPSslider RLungTrackBar;
        private SAPSslider HeartTrackBar;
        private SAPSslider BowelTrackBar;
        /// <summary>
        /// Both picture boxes are kept hidden. They only supply the rectangle that the Paint
        /// handler draws TorsoImage into and the base for the arrow end points.
        /// </summary>
        private PictureBox simmanPictureBox;
        private PictureBox simbabyPictureBox;
        /// <summary>
        /// Points at whichever picture box matches the runtime mode. Its Bounds frame the torso
        /// drawing and the arrow targets.
        /// </summary>
        private PictureBox currentPictureBox;
        /// <summary>
        /// Loaded from resources under the picture boxes' own keys. TorsoImage refers to one of the
        /// two, and its corner colour is made transparent in place.
        /// </summary>
        private Image SimManImage;
        private Image SimBabyImage;
        private Image TorsoImage;
        /// <summary>
        /// Arrow end points inside the torso, in contentPanel coordinates. calculateArrowEndPoints
        /// computes them once and OnContentPanelPaint reads them, while the arrow start points are
        /// taken from the combo boxes at paint time.
        /// </summary>
        private int rlung_x2;
        private int rlung_y2;
        private int llung_x2;
        private int llung_y2;
        private int bowel_x2;
        private int bowel_y2;
        private int heart_x2;
        private SAPSslider LLungTrackBar;
        private int heart_y2;
        /// <summary>
        /// The unified-format branch of UnPackAttributes and UnPackAttributesVS append here in
        /// token order, and writeToUnifiedFormat copies every entry out. Nothing in this class
        /// removes entries, so a second unpack on the same instance adds to the first one's
        /// entries.
        /// </summary>
        private List<SingleValueResponseType> NonPresetResponses = new List<SingleValueResponseType>();

		/// <summary>
		/// Order matters here. The controls must exist before handlers are hooked and before
		/// mode-specific layout touches them. The combo boxes are then cleared before
		/// fillComboBoxes, so the designer's resource items are replaced rather than added to.
		/// </summary>
		public SoundAction()
		{
			InitializeComponent();
            InitializeEventHandlers();
            this.AdjustLayout();
            InitializeToolTip();

            // Uses the same type as the designer's ComponentResourceManager, so the image keys
            // below resolve to the same resource entries that the picture boxes were built from.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SoundAction));

            // Both images are loaded whatever the mode. Only the one assigned to TorsoImage below
            // is ever drawn.
            this.SimManImage = ((System.Drawing.Image)(resources.GetObject("simmanPictureBox.Image")));
            this.SimBabyImage = ((System.Drawing.Image)(resources.GetObject("simbabyPictureBox.Image")));

            if (RuntimeModeController.IsSimManMode())
            {
                currentPictureBox = simmanPictureBox;
                TorsoImage = SimManImage;
            }
            else
            {
                currentPictureBox = simbabyPictureBox;
                TorsoImage = SimBabyImage;
            }

            // Reads the colour of the top-left pixel and makes every pixel of that colour
            // transparent, so the torso's background vanishes when painted over the panel. Both
            // calls cast to Bitmap, so the resource must be a Bitmap. MakeTransparent changes that
            // bitmap in place, so the field it came from shows the change too.
            Color darkPixel = (((System.Drawing.Bitmap)TorsoImage).GetPixel(0, 0));
            ((System.Drawing.Bitmap)TorsoImage).MakeTransparent(darkPixel);

            // Removes the designer items loaded from resources so that fillComboBoxes can add the
            // mode-specific lists. When IsSimBabyMode() is true the Bowel list stays empty, which
            // is why later code guards Bowel.SelectedIndex by mode.
            Bowel.Items.Clear();
            LLung.Items.Clear();
            RLung.Items.Clear();
            Heart.Items.Clear();

            // Hides every bowel control, then widens the dialog by the width difference between
            // the two picture boxes and shifts the left-lung combo, label and slider right by the
            // same amount. Example: if simbabyPictureBox were 300 wide and simmanPictureBox 200,
            // the form grows by 100 and LLung moves 100 to the right.
            if (RuntimeModeController.IsSimBabyMode())
            {
                Bowel.Visible = false;
                BowelLabel.Visible = false;
                BowelTrackBar.Visible = false;

                this.Width += (simbabyPictureBox.Width - simmanPictureBox.Width);
                LLung.Location = new System.Drawing.Point(LLung.Location.X + (simbabyPictureBox.Width - simmanPictureBox.Width), LLung.Location.Y);
                LLungLabel.Location = new System.Drawing.Point(LLungLabel.Location.X + (simbabyPictureBox.Width - simmanPictureBox.Width), LLungLabel.Location.Y);
                LLungTrackBar.Location = new System.Drawing.Point(LLungTrackBar.Location.X + (simbabyPictureBox.Width - simmanPictureBox.Width), LLungTrackBar.Location.Y);
            }

            // Both boxes are hidden so that only the Paint handler's drawing of TorsoImage shows.
            // Their Bounds stay valid for painting and for the arrow arithmetic.
            simmanPictureBox.Visible = false;
            simbabyPictureBox.Visible = false;

            // Runs after the layout shift above. That shift does not move the picture boxes, so
            // their bounds are already final when the end points are computed.
            calculateArrowEndPoints();
            fillComboBoxes();

            // The dialog title and button captions come from the translation table through
            // Params.resTranslate.
            this.Text = Params.resTranslate("titleSoundText");
            OKButton.Text = Params.resTranslate("labelOkText");
            theCancelButton.Text = Params.resTranslate("labelCancelText");

            // These fixed coordinates replace the positions set from resources. For LLungTrackBar
            // they also replace the IsSimBabyMode() shift applied above, so all four sliders land
            // at the same spots in every mode.
            LLungTrackBar.Left = 410;
            LLungTrackBar.Top = 60;
            LLungTrackBar.Width = 26;
            LLungTrackBar.Height = 102;

            RLungTrackBar.Left = 170;
            RLungTrackBar.Top = 60;
            RLungTrackBar.Width = 26;
            RLungTrackBar.Height = 102;

            BowelTrackBar.Left = 410;
            BowelTrackBar.Top = 256;
            BowelTrackBar.Width = 26;
            BowelTrackBar.Height = 102;

            HeartTrackBar.Left = 170;
            HeartTrackBar.Top = 256;
            HeartTrackBar.Width = 26;
            HeartTrackBar.Height = 102;

            this.Update();
        }

        /// <summary>
        /// Builds the translated item lists. The order of each list is the list index that
        /// sound_ID_Convert maps to a device id. Reordering, inserting or removing an entry
        /// therefore changes the ids written by getAttributes and getAssociatedCode and the
        /// selection restored from saved strings.
        /// </summary>
        private void fillComboBoxes()
        {
            string[] items;

            if (RuntimeModeController.IsSimManMode())
            {
                // Fifteen bowel entries, positions 0 to 14. After the no-change slot is
                // subtracted, positions 1 to 14 become indices 0 to 13, matching the fourteen
                // entries of sim_heart_gui_conv that channel 24 uses.
                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"), 
                                     Params.resTranslate("Normal Bowel 20 Year Old"), Params.resTranslate("Normal Bowel 60 Year Old"),
                                     Params.resTranslate("Borborygmus"), Params.resTranslate("Crohns Disease"), 
                                     Params.resTranslate("Diarrhea"), Params.resTranslate("Hyperactive"),
                                     Params.resTranslate("Hyperactive Bowel 16 Year Old"), Params.resTranslate("Hypoactive"),
                                     Params.resTranslate("Hypoactive Bowel Codeine"), Params.resTranslate("Hypoactive Bowel Postop"),
                                     Params.resTranslate("Hypoactive Bowel Preop"), Params.resTranslate("Irritable Bowel Syndrome"),
                                     Params.resTranslate("Ulcerative Colitis") };
                Bowel.Items.AddRange(items);

                // Nine heart entries. Positions 1 to 8 become indices 0 to 7 for the eight-entry
                // sim_bowel_lung_mankin_conv that channel 23 uses.
                items = new string[] { Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                       Params.resTranslate("Aortic Stenosis"), Params.resTranslate("Austin Flint Murmur"),
                                       Params.resTranslate("Friction Rub"), Params.resTranslate("Mitral Valve Prolapse"),
                                       Params.resTranslate("Systolic Murmur"), Params.resTranslate("Diastolic Murmur"),
                                       Params.resTranslate("OS70Text")};
                Heart.Items.AddRange(items);

                // The left and right lung lists are identical, so both sides share one conversion
                // table. Nine entries give indices 0 to 7 for its eight slots.
                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                     Params.resTranslate("Crackles"), Params.resTranslate("Gurgling Rhonchi"),
                                     Params.resTranslate("Pleural Rub"), Params.resTranslate("Pneumonia"), 
                                     Params.resTranslate("Rhonchi"), Params.resTranslate("Stridor"), Params.resTranslate("Wheezes")};
                LLung.Items.AddRange(items);

                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                     Params.resTranslate("Crackles"), Params.resTranslate("Gurgling Rhonchi"),
                                     Params.resTranslate("Pleural Rub"), Params.resTranslate("Pneumonia"), 
                                     Params.resTranslate("Rhonchi"), Params.resTranslate("Stridor"), Params.resTranslate("Wheezes")};
                RLung.Items.AddRange(items);
            }
            else
            { 
                // Seven entries per lung in this branch, giving indices 0 to 5 for the six-entry
                // baby_bowel_lung_gui_conv. No bowel list is built here.
                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                     Params.resTranslate("Rhonchi"), Params.resTranslate("Stridor"), 
                                     Params.resTranslate("Wheezes"), Params.resTranslate("Coarse Crackles"), Params.resTranslate("Fine Crackles")};
                RLung.Items.AddRange(items);

                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                     Params.resTranslate("Rhonchi"), Params.resTranslate("Stridor"), 
                                     Params.resTranslate("Wheezes"), Params.resTranslate("Coarse Crackles"), Params.resTranslate("Fine Crackles")};
                LLung.Items.AddRange(items);

                // Seven heart entries, giving indices 0 to 5 for the six-entry
                // baby_bowel_lung_mankin_conv that channel 23 uses in this mode.
                items = new string[]{Params.resTranslate("NoChangeText"), Params.resTranslate("NormalText"),
                                     Params.resTranslate("Early Systolic Murmur"), Params.resTranslate("Holosystolic Murmur"),
                                     Params.resTranslate("Diastolic Murmur"), Params.resTranslate("Continuous Murmur"),
                                     Params.resTranslate("Gallop")};
                Heart.Items.AddRange(items);
            }

            LLung.SelectedIndex = 0;
            RLung.SelectedIndex = 0;
            Heart.SelectedIndex = 0;
            // Bowel is skipped outside IsSimManMode() because its list is empty there, and setting
            // SelectedIndex to 0 on an empty ComboBox throws ArgumentOutOfRangeException.
            if (RuntimeModeController.IsSimManMode())
            {
                Bowel.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each end point is the picture box origin plus a fixed fraction of its size, truncated to
        /// int. Example: a box at Left 100, Top 50, Width 200, Height 300 in the first branch gives
        /// rlung (160, 200) and llung (240, 200). The left lung uses 1 - 0.30 = 0.70 of the width,
        /// mirroring the right lung's 0.30.
        /// </summary>
        private void calculateArrowEndPoints()
        {
            if (RuntimeModeController.IsSimManMode())
            {
                rlung_x2 = (int)(simmanPictureBox.Left + (0.30 * simmanPictureBox.Width));
                rlung_y2 = (int)(simmanPictureBox.Top + (0.50 * simmanPictureBox.Height));

                llung_x2 = (int)(simmanPictureBox.Left + (1 - 0.30) * simmanPictureBox.Width);
                llung_y2 = (int)(simmanPictureBox.Top + (0.50 * simmanPictureBox.Height));

                bowel_x2 = (int)(simmanPictureBox.Left + (0.64 * simmanPictureBox.Width));
                bowel_y2 = (int)(simmanPictureBox.Top + (0.73 * simmanPictureBox.Height));

                heart_x2 = (int)(simmanPictureBox.Left + (0.50 * simmanPictureBox.Width));
                heart_y2 = (int)(simmanPictureBox.Top + (0.53 * simmanPictureBox.Height));
            }
            else
            {
                // The fractions differ for this torso image. Here the two lungs sit at 0.45 and
                // 0.60 of the width rather than at mirrored values.
                rlung_x2 = (int)(simbabyPictureBox.Left + (0.45 * simbabyPictureBox.Width));
                rlung_y2 = (int)(simbabyPictureBox.Top + (0.45 * simbabyPictureBox.Height));

                llung_x2 = (int)(simbabyPictureBox.Left + (0.60 * simbabyPictureBox.Width));
                llung_y2 = (int)(simbabyPictureBox.Top + (0.45 * simbabyPictureBox.Height));

                bowel_x2 = (int)(simbabyPictureBox.Left + (0.70 * simbabyPictureBox.Width));
                bowel_y2 = (int)(simbabyPictureBox.Top + (0.75 * simbabyPictureBox.Height));

                heart_x2 = (int)(simbabyPictureBox.Left + (0.53 * simbabyPictureBox.Width));
                heart_y2 = (int)(simbabyPictureBox.Top + (0.50 * simbabyPictureBox.Height));
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundAction));
            this.simmanPictureBox = new System.Windows.Forms.PictureBox();
            this.Heart = new System.Windows.Forms.ComboBox();
            this.LLung = new System.Windows.Forms.ComboBox();
            this.RLung = new System.Windows.Forms.ComboBox();
            this.Bowel = new System.Windows.Forms.ComboBox();
            this.HeartLabel = new System.Windows.Forms.Label();
            this.BowelLabel = new System.Windows.Forms.Label();
            this.LLungLabel = new System.Windows.Forms.Label();
            this.RLungLabel = new System.Windows.Forms.Label();
            this.changeRLVol = new System.Windows.Forms.CheckBox();
            this.changeHVol = new System.Windows.Forms.CheckBox();
            this.changeLLVol = new System.Windows.Forms.CheckBox();
            this.changeBVol = new System.Windows.Forms.CheckBox();
            this.RLungTrackBar = new ZalrevelWidgets.SAPSslider();
            this.HeartTrackBar = new ZalrevelWidgets.SAPSslider();
            this.BowelTrackBar = new ZalrevelWidgets.SAPSslider();
            this.simbabyPictureBox = new System.Windows.Forms.PictureBox();
            this.LLungTrackBar = new ZalrevelWidgets.SAPSslider();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simmanPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simbabyPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.LLungTrackBar);
            this.contentPanel.Controls.Add(this.BowelTrackBar);
            this.contentPanel.Controls.Add(this.HeartTrackBar);
            this.contentPanel.Controls.Add(this.RLungTrackBar);
            this.contentPanel.Controls.Add(this.changeBVol);
            this.contentPanel.Controls.Add(this.changeLLVol);
            this.contentPanel.Controls.Add(this.changeHVol);
            this.contentPanel.Controls.Add(this.changeRLVol);
            this.contentPanel.Controls.Add(this.simmanPictureBox);
            this.contentPanel.Controls.Add(this.Heart);
            this.contentPanel.Controls.Add(this.Bowel);
            this.contentPanel.Controls.Add(this.RLung);
            this.contentPanel.Controls.Add(this.LLung);
            this.contentPanel.Controls.Add(this.HeartLabel);
            this.contentPanel.Controls.Add(this.BowelLabel);
            this.contentPanel.Controls.Add(this.RLungLabel);
            this.contentPanel.Controls.Add(this.LLungLabel);
            this.contentPanel.Controls.Add(this.simbabyPictureBox);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // performWhenPanel
            // 
            resources.ApplyResources(this.performWhenPanel, "performWhenPanel");
            // 
            // grpPerformWhen
            // 
            resources.ApplyResources(this.grpPerformWhen, "grpPerformWhen");
            // 
            // occursButton
            // 
            resources.ApplyResources(this.occursButton, "occursButton");
            // 
            // notOccursButton
            // 
            resources.ApplyResources(this.notOccursButton, "notOccursButton");
            // 
            // neverOccursButton
            // 
            resources.ApplyResources(this.neverOccursButton, "neverOccursButton");
            // 
            // secondUpDown
            // 
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            // 
            // minuteUpDown
            // 
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
            // 
            // secondLabel
            // 
            resources.ApplyResources(this.secondLabel, "secondLabel");
            // 
            // minuteLabel
            // 
            resources.ApplyResources(this.minuteLabel, "minuteLabel");
            // 
            // testButton
            // 
            resources.ApplyResources(this.testButton, "testButton");
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            // 
            // theCancelButton
            // 
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // simmanPictureBox
            // 
            resources.ApplyResources(this.simmanPictureBox, "simmanPictureBox");
            this.simmanPictureBox.Name = "simmanPictureBox";
            this.simmanPictureBox.TabStop = false;
            // 
            // Heart
            // 
            this.Heart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.Heart, "Heart");
            this.Heart.Items.AddRange(new object[] {
            resources.GetString("Heart.Items"),
            resources.GetString("Heart.Items1"),
            resources.GetString("Heart.Items2"),
            resources.GetString("Heart.Items3"),
            resources.GetString("Heart.Items4"),
            resources.GetString("Heart.Items5"),
            resources.GetString("Heart.Items6")});
            this.Heart.Name = "Heart";
            // 
            // LLung
            // 
            this.LLung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.LLung, "LLung");
            this.LLung.Items.AddRange(new object[] {
            resources.GetString("LLung.Items"),
            resources.GetString("LLung.Items1"),
            resources.GetString("LLung.Items2"),
            resources.GetString("LLung.Items3"),
            resources.GetString("LLung.Items4"),
            resources.GetString("LLung.Items5"),
            resources.GetString("LLung.Items6"),
            resources.GetString("LLung.Items7")});
            this.LLung.Name = "LLung";
            // 
            // RLung
            // 
            this.RLung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.RLung, "RLung");
            this.RLung.Items.AddRange(new object[] {
            resources.GetString("RLung.Items"),
            resources.GetString("RLung.Items1"),
            resources.GetString("RLung.Items2"),
            resources.GetString("RLung.Items3"),
            resources.GetString("RLung.Items4"),
            resources.GetString("RLung.Items5"),
            resources.GetString("RLung.Items6"),
            resources.GetString("RLung.Items7")});
            this.RLung.Name = "RLung";
            // 
            // Bowel
            // 
            this.Bowel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.Bowel, "Bowel");
            this.Bowel.Items.AddRange(new object[] {
            resources.GetString("Bowel.Items"),
            resources.GetString("Bowel.Items1"),
            resources.GetString("Bowel.Items2"),
            resources.GetString("Bowel.Items3"),
            resources.GetString("Bowel.Items4"),
            resources.GetString("Bowel.Items5"),
            resources.GetString("Bowel.Items6"),
            resources.GetString("Bowel.Items7"),
            resources.GetString("Bowel.Items8"),
            resources.GetString("Bowel.Items9"),
            resources.GetString("Bowel.Items10"),
            resources.GetString("Bowel.Items11"),
            resources.GetString("Bowel.Items12"),
            resources.GetString("Bowel.Items13"),
            resources.GetString("Bowel.Items14")});
            this.Bowel.Name = "Bowel";
            // 
            // HeartLabel
            // 
            resources.ApplyResources(this.HeartLabel, "HeartLabel");
            this.HeartLabel.Name = "HeartLabel";
            // 
            // BowelLabel
            // 
            resources.ApplyResources(this.BowelLabel, "BowelLabel");
            this.BowelLabel.Name = "BowelLabel";
            // 
            // LLungLabel
            // 
            resources.ApplyResources(this.LLungLabel, "LLungLabel");
            this.LLungLabel.Name = "LLungLabel";
            // 
            // RLungLabel
            // 
            resources.ApplyResources(this.RLungLabel, "RLungLabel");
            this.RLungLabel.Name = "RLungLabel";
            // 
            // changeRLVol
            // 
            resources.ApplyResources(this.changeRLVol, "changeRLVol");
            this.changeRLVol.Name = "changeRLVol";
            // 
            // changeHVol
            // 
            resources.ApplyResources(this.changeHVol, "changeHVol");
            this.changeHVol.Name = "changeHVol";
            // 
            // changeLLVol
            // 
            resources.ApplyResources(this.changeLLVol, "changeLLVol");
            this.changeLLVol.Name = "changeLLVol";
            // 
            // changeBVol
            // 
            resources.ApplyResources(this.changeBVol, "changeBVol");
            this.changeBVol.Name = "changeBVol";
            // 
            // RLungTrackBar
            // 
            this.RLungTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.RLungTrackBar.BarPenColor = System.Drawing.Color.Black;
            this.RLungTrackBar.DisplayIncreaseDecrease = false;
            this.RLungTrackBar.DisplayPlusMinusLabels = true;
            this.RLungTrackBar.DisplayReversedThumb = false;
            this.RLungTrackBar.LargeChange = ((uint)(1u));
            resources.ApplyResources(this.RLungTrackBar, "RLungTrackBar");
            this.RLungTrackBar.Maximum = 9;
            this.RLungTrackBar.MouseEffects = false;
            this.RLungTrackBar.Name = "RLungTrackBar";
            this.RLungTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.RLungTrackBar.SliderBarExtension = 0;
            this.RLungTrackBar.SmallChange = ((uint)(1u));
            this.RLungTrackBar.ThumbPenColor = System.Drawing.Color.Black;
            this.RLungTrackBar.ThumbSize = 10;
            this.RLungTrackBar.Value = 5;
            // 
            // HeartTrackBar
            // 
            this.HeartTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.HeartTrackBar.BarPenColor = System.Drawing.Color.Black;
            this.HeartTrackBar.DisplayIncreaseDecrease = false;
            this.HeartTrackBar.DisplayPlusMinusLabels = true;
            this.HeartTrackBar.DisplayReversedThumb = false;
            this.HeartTrackBar.LargeChange = ((uint)(1u));
            resources.ApplyResources(this.HeartTrackBar, "HeartTrackBar");
            this.HeartTrackBar.Maximum = 9;
            this.HeartTrackBar.MouseEffects = false;
            this.HeartTrackBar.Name = "HeartTrackBar";
            this.HeartTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.HeartTrackBar.SliderBarExtension = 0;
            this.HeartTrackBar.SmallChange = ((uint)(1u));
            this.HeartTrackBar.ThumbPenColor = System.Drawing.Color.Black;
            this.HeartTrackBar.ThumbSize = 10;
            this.HeartTrackBar.Value = 9;
            // 
            // BowelTrackBar
            // 
            this.BowelTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.BowelTrackBar.BarPenColor = System.Drawing.Color.Black;
            this.BowelTrackBar.DisplayIncreaseDecrease = false;
            this.BowelTrackBar.DisplayPlusMinusLabels = true;
            this.BowelTrackBar.DisplayReversedThumb = false;
            this.BowelTrackBar.LargeChange = ((uint)(1u));
            resources.ApplyResources(this.BowelTrackBar, "BowelTrackBar");
            this.BowelTrackBar.Maximum = 9;
            this.BowelTrackBar.MouseEffects = false;
            this.BowelTrackBar.Name = "BowelTrackBar";
            this.BowelTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BowelTrackBar.SliderBarExtension = 0;
            this.BowelTrackBar.SmallChange = ((uint)(1u));
            this.BowelTrackBar.ThumbPenColor = System.Drawing.Color.Black;
            this.BowelTrackBar.ThumbSize = 10;
            this.BowelTrackBar.Value = 5;
            // 
            // simbabyPictureBox
            // 
            resources.ApplyResources(this.simbabyPictureBox, "simbabyPictureBox");
            this.simbabyPictureBox.Name = "simbabyPictureBox";
            this.simbabyPictureBox.TabStop = false;
            // 
            // LLungTrackBar
            // 
            this.LLungTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.LLungTrackBar.BarPenColor = System.Drawing.Color.Black;
            this.LLungTrackBar.DisplayIncreaseDecrease = false;
            this.LLungTrackBar.DisplayPlusMinusLabels = true;
            this.LLungTrackBar.DisplayReversedThumb = false;
            this.LLungTrackBar.LargeChange = ((uint)(5u));
            resources.ApplyResources(this.LLungTrackBar, "LLungTrackBar");
            this.LLungTrackBar.MouseEffects = false;
            this.LLungTrackBar.Name = "LLungTrackBar";
            this.LLungTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.LLungTrackBar.SliderBarExtension = 0;
            this.LLungTrackBar.SmallChange = ((uint)(1u));
            this.LLungTrackBar.ThumbPenColor = System.Drawing.Color.Black;
            this.LLungTrackBar.ThumbSize = 10;
            // 
            // SoundAction
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "SoundAction";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.simmanPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simbabyPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// All sliders share OnTrackBarChange, which tells them apart by sender. The bowel slider
        /// is wired only in IsSimManMode(), the only mode in which it is shown. The Paint hook on
        /// contentPanel is what draws the torso and arrows, because the picture boxes are hidden.
        /// </summary>
        private void InitializeEventHandlers()
        {
            this.RLungTrackBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(OnTrackBarChange);
            this.LLungTrackBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(OnTrackBarChange);
            this.HeartTrackBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(OnTrackBarChange);
            if (RuntimeModeController.IsSimManMode())
            {
                this.BowelTrackBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(OnTrackBarChange);
            }
            this.contentPanel.Paint += new PaintEventHandler(OnContentPanelPaint);
        }

        /// <summary>
        /// One ToolTip instance serves all eight controls. InitialDelay is in milliseconds, so
        /// hints appear after half a second. Bowel tips are set even when those controls are
        /// hidden.
        /// </summary>
        private void InitializeToolTip()
        {
            ToolTip toolTip = new ToolTip();
            toolTip.InitialDelay = 500;

            toolTip.SetToolTip(RLung, Params.resTranslate("rightLungSoundText"));
            toolTip.SetToolTip(RLungTrackBar, Params.resTranslate("rightLungVolumeText"));

            toolTip.SetToolTip(LLung, Params.resTranslate("leftLungSoundText"));
            toolTip.SetToolTip(LLungTrackBar, Params.resTranslate("leftLungVolumeText"));

            toolTip.SetToolTip(Heart, Params.resTranslate("heartSoundText"));
            toolTip.SetToolTip(HeartTrackBar, Params.resTranslate("heartVolumeText"));

            toolTip.SetToolTip(Bowel, Params.resTranslate("bowelSoundText"));
            toolTip.SetToolTip(BowelTrackBar, Params.resTranslate("bowelVolumeText"));
        }

        /// <summary>
        /// Maps between a list index (already reduced by one for the no-change slot) and a device
        /// sound id for a channel. With GuiToMankin true it indexes a table directly; otherwise it
        /// searches the same table for soundID and returns the index where it was found. Channels
        /// 21 and 22 share the lung tables, 23 uses the *_bowel_lung_mankin_conv tables, and 24
        /// converts only in IsSimManMode(). Unknown channels, failed lung or bowel searches and
        /// out-of-range indices all return soundID unchanged.
        /// </summary>
        public int sound_ID_Convert(int channelNum, int soundID, bool GuiToMankin)
        { 
            int i;
            int num_bowel, num_lung, num_heart;

            // Entry i of each table holds the device id for list index i. Example for a lung in
            // IsSimManMode(): index 3 gives sim_bowel_lung_gui_conv[3] = 6, and searching for 6
            // gives back 3.
            int[] sim_bowel_lung_gui_conv = { 0, 1, 2, 6, 3, 7, 4, 5 };
            int[] sim_bowel_lung_mankin_conv = { 0, 5, 6, 3, 4, 1, 2, 7 };
            int[] sim_heart_gui_conv = { 0, 4, 5, 3, 6, 7, 2, 8, 1, 9, 10, 11, 12, 13 };

            int[] baby_bowel_lung_gui_conv = { 0, 7, 4, 5, 1, 8 };
            int[] baby_bowel_lung_mankin_conv = { 0, 13, 12, 2, 15, 14 };
            // Used only by the channel 23 search, as a second lookup when the id is missing from
            // the first table. It is indexed by the unmatched id, so ids of 12 or more fall
            // outside it.
            int[] baby_heart_conv = { 0, 12, 0, 0, 0, 12, 2, 0, 13, 14, 14, 12 };

            // The table lengths bound the reverse searches. num_heart is 0 outside IsSimManMode()
            // because channel 24 has no table in that mode.
            if (RuntimeModeController.IsSimManMode())
            {
                num_bowel = sim_bowel_lung_mankin_conv.Length;
                num_lung = sim_bowel_lung_gui_conv.Length;
                num_heart = sim_heart_gui_conv.Length;
            }
            else //baby
            {
                num_bowel = baby_bowel_lung_mankin_conv.Length;
                num_lung = baby_bowel_lung_gui_conv.Length;
                num_heart = 0;
            }

            try
            {
                if (channelNum == 21 || channelNum == 22) //lung
                {
                    if (GuiToMankin)
                    {
                        if (RuntimeModeController.IsSimManMode())
                        {
                            return sim_bowel_lung_gui_conv[soundID];
                        }
                        else
                        {
                            return baby_bowel_lung_gui_conv[soundID];
                        }
                    }
                    else
                    {
                        // Searches for the index whose device id equals soundID. The conditions
                        // for both modes are tested in one loop, but only the active mode's branch
                        // can match. If nothing matches, control leaves the loop and soundID is
                        // returned unchanged.
                        for (i = 0; i < num_lung; i++)
                        {
                            if (RuntimeModeController.IsSimManMode() && sim_bowel_lung_gui_conv[i] == soundID)
                            {
                                return i;
                            }
                            else if (RuntimeModeController.IsSimBabyMode() && baby_bowel_lung_gui_conv[i] == soundID)
                            {
                                return i;
                            }
                        }
                    }
                }
                else if (channelNum == 23) //heart
                {
                    if (GuiToMankin)
                    {
                        if (RuntimeModeController.IsSimManMode())
                        {
                            return sim_bowel_lung_mankin_conv[soundID];
                        }
                        else
                        {
                            return baby_bowel_lung_mankin_conv[soundID];
                        }
                    }
                    else
                    {
                        // If soundID is still unmatched at the last index, the code looks up
                        // baby_heart_conv[soundID] and searches again with that id. Example when
                        // IsSimBabyMode() is true: 8 is not in {0, 13, 12, 2, 15, 14}, so at i = 5
                        // the method recurses with baby_heart_conv[8] = 13. That value is found at
                        // index 1, so 1 is returned.
                        for (i = 0; i < num_bowel; i++)
                        {
                            if (RuntimeModeController.IsSimManMode() && sim_bowel_lung_mankin_conv[i] == soundID)
                            {
                                return i;
                            }
                            else if (RuntimeModeController.IsSimBabyMode() && baby_bowel_lung_mankin_conv[i] == soundID)
                            {
                                return i;
                            }
                            else if (i == (num_bowel - 1))
                            {
                                // For a soundID of 12 or more, baby_heart_conv[soundID] throws in
                                // this call. The catch below then turns that into returning
                                // soundID unchanged.
                                return sound_ID_Convert(23, baby_heart_conv[soundID], false);
                            }
                        }
                    }
                }
                else if (channelNum == 24) //bowel
                {
                    // Channel 24 converts only in IsSimManMode(); in other modes soundID passes
                    // through unchanged. Example: index 1 gives sim_heart_gui_conv[1] = 4, and a
                    // reverse search for 4 gives 1.
                    if (RuntimeModeController.IsSimManMode())
                    {
                        if (GuiToMankin)
                        {
                            return sim_heart_gui_conv[soundID];
                        }
                        else
                        {
                            for (i = 0; i < num_heart; i++)
                            {
                                if (sim_heart_gui_conv[i] == soundID)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An IndexOutOfRangeException from any table lookup lands here and is discarded.
                // Control then falls through to the final return, so an out-of-range input comes
                // back unchanged.
                e.ToString();
            }

            return soundID;
        }

        /// <summary>
        /// Returns -1 when the list is on no-change or has no selection. Otherwise it returns the
        /// device id plus one, the 1-based form written to attribute strings. Example in
        /// IsSimManMode(): SelectedIndex 4 becomes 3, converts to 6, and 7 is returned.
        /// </summary>
        public int getLeftLungId()
        {
            int soundID = LLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(22, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            else
            {
                return -1;
            }

            return soundID;
        }


        /// <summary>
        /// Passes channel 22 just as the left lung does. Both lung channels take the same branch
        /// and tables in sound_ID_Convert, so the result would be the same with 21.
        /// </summary>
        public int getRightLungId()
        {
            int soundID = RLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(22, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            else
            {
                return -1;
            }

            return soundID;
        }

        /// <summary>
        /// Same scheme on channel 23. Example in IsSimManMode(): SelectedIndex 2 becomes 1,
        /// sim_bowel_lung_mankin_conv[1] = 5, and 6 is returned.
        /// </summary>
        public int getHeartId()
        {
            int soundID = Heart.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(23, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            else
            {
                return -1;
            }

            return soundID;
        }

        /// <summary>
        /// Example in IsSimManMode(): SelectedIndex 2 becomes 1, sim_heart_gui_conv[1] = 4, and 5
        /// is returned. In other modes the empty Bowel list has SelectedIndex -1, so -1 is
        /// returned.
        /// </summary>
        public int getBowelId()
        {
            int soundID = Bowel.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(24, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            else
            {
                return -1;
            }

            return soundID;
        }

        /// <summary>
        /// Each volume getter returns the raw slider value only when its checkbox is ticked and -1
        /// otherwise, so -1 means "leave the volume unchanged".
        /// </summary>
        public int getLeftLungVol()
        {
            if (changeLLVol.Checked)
            {
                return LLungTrackBar.Value;
            }
            else
            {
                return -1;
            }
        }

        public int getRightLungVol()
        {
            if (changeRLVol.Checked)
            {
                return RLungTrackBar.Value;
            }
            else
            {
                return -1;
            }
        }

        public int getHeartVol()
        {
            if (changeHVol.Checked)
            {
                return HeartTrackBar.Value;
            }
            else
            {
                return -1;
            }
        }

        public int getBowelVol()
        {
            if (changeBVol.Checked)
            {
                return BowelTrackBar.Value;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Only forwards to the base. The torso and arrows are drawn by OnContentPanelPaint on
        /// contentPanel instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
        }

        /// <summary>
        /// Draws with contentPanel's own Graphics. The picture boxes and combo boxes are children
        /// of contentPanel, so their Bounds and edges are already in that panel's coordinates. A
        /// new pen is created for each paint and disposed at the end.
        /// </summary>
        protected void OnContentPanelPaint(object sender, PaintEventArgs e)
        {
            // The handler is hooked before the constructor assigns TorsoImage, so this check keeps
            // a paint in that window from drawing a null image.
            if (TorsoImage == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            
            Pen arrow = new Pen(Color.Blue, 2);
            arrow.EndCap = System.Drawing.Drawing2D.LineCap.Round;

            // Draw background picture of torso.
            g.DrawImage(this.TorsoImage, this.currentPictureBox.Bounds);

            // Each arrow starts at the edge of its combo box that faces the torso, at the box's
            // vertical midpoint. Example: RLung with Right 150, Top 100 and Height 21 starts at
            // (150, 110), because 21/2 is integer division and gives 10.
            g.DrawLine(arrow, RLung.Right,
                RLung.Top+(RLung.Height/2), rlung_x2, rlung_y2);
            
            g.DrawLine(arrow, LLung.Left,
                LLung.Top+(LLung.Height/2), llung_x2, llung_y2);
            
            // The bowel arrow is drawn only in IsSimManMode(), matching the bowel controls that
            // are hidden in other modes.
            if (RuntimeModeController.IsSimManMode())
            {
                g.DrawLine(arrow, Bowel.Left,
                    Bowel.Top+(Bowel.Height/2), bowel_x2, bowel_y2);
            }
            
            g.DrawLine(arrow, Heart.Right,
                Heart.Top+(Heart.Height/2), heart_x2, heart_y2);

            arrow.Dispose();
        }

        /// <summary>
        /// Moving a slider shows its value in the matching site label, replacing the label's
        /// caption, and ticks the matching checkbox. A slider move alone is therefore enough for
        /// the volume to be saved and sent. Each sender test is a separate if, and only the block
        /// for the moved slider runs.
        /// </summary>
        protected void OnTrackBarChange(object sender, ScrollEventArgs args)
        {
            if (sender == RLungTrackBar)
            {
                RLungLabel.Text = RLungTrackBar.Value.ToString();
                changeRLVol.Checked = true;
            }
            if (sender == LLungTrackBar)
            {
                LLungLabel.Text = LLungTrackBar.Value.ToString();
                changeLLVol.Checked = true;
            }
            if (sender == HeartTrackBar)
            {
                HeartLabel.Text = HeartTrackBar.Value.ToString();
                changeHVol.Checked = true;
            }
            // The bowel test sits under IsSimManMode(). Outside that mode the bowel slider is not
            // wired to this handler at all.
            if (RuntimeModeController.IsSimManMode())
            {
                if (sender == BowelTrackBar)
                {
                    System.Console.WriteLine("change from BowelTrackBar");
                    BowelLabel.Text = BowelTrackBar.Value.ToString();
                    changeBVol.Checked = true;
                }
            }
        }

        public override bool isEventType()
        {
            return false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// There are three paths. VITALSIM mode hands the string to UnPackAttributesVS; otherwise
        /// ConvertToUnifiedFormat chooses between building NonPresetResponses and setting the
        /// dialog's controls. Tokens are read strictly in order, and each field present is consumed
        /// even when it is ignored, so later fields stay aligned. A non-integer token where a
        /// number is expected stops the unpack at that point.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
            {
                UnPackAttributesVS(attributes);
                return;
            }

            //GENERAL FORMAT is
            //lung_sound_index ; rlung_sound_index ; heart_sound_index ; bowel_sound_index ; 
            //llung_volume ; rlung_volume ; heart_volume ; bowel_volume ;


            SupportClass.Tokenizer st = new SupportClass.Tokenizer(attributes, ";");
            string token = "";

            try
            {
                // The unified path sends raw file indices straight to mode-specific enum tables
                // without sound_ID_Convert, and it leaves the dialog's controls untouched.
                if (ScenEdit.CurrentInstance.ConvertToUnifiedFormat)
                {
                    SingleValueResponseType singleValResp;

                    #region lung auscultation sound 1
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        // int.Parse throws FormatException for a non-numeric token. The exception
                        // is caught at the end of the method, and responses added before it are
                        // kept.
                        int lungSoundIndexFromAtts = int.Parse(token);

                        //there is a problem with the .sce files again.  Index for bowel sounds is offset by 1, meaning that 
                        //loading a simbaby file can result incorrect bowel sound setting, would contain value 4 for instance 
                        //which is one over the sound index maximum for babies (which is 3)
                        if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY && lungSoundIndexFromAtts == 4)
                        {
                            // Example: a SIMBABY token of 4 becomes 2. SIMBABY is none of the
                            // modes tested below, so the 2 goes to lungIndexToUnifiedEnum and
                            // yields WHEEZ.
                            lungSoundIndexFromAtts = 2;
                        }

                        // Index 0 means no change and adds nothing. An index missing from the
                        // chosen table maps to NONE and is skipped as well.
                        if (lungSoundIndexFromAtts > 0)
                        {
                            LungSoundEnum lungSound;

                            // Each runtime mode numbers its lung sounds differently, so one index
                            // can name different sounds. For example, index 3 is PLRRB in the
                            // default table but RHONC in the SIMNEWB and ALS-family tables.
                            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
                            {
                                lungSound = simNewBLungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }
                            else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR ||
                                     RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM)
                            {
                                lungSound = alsLungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }
                            else
                            {
                                lungSound = lungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }

                            if (lungSound != LungSoundEnum.NONE)
                            {
                                singleValResp = new SingleValueResponseType();
                                singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_SOUND_L);
                                singleValResp.NewValue = Enumerations.LungSoundEnumToString(lungSound);

                                NonPresetResponses.Add(singleValResp);
                            }
                        }

                    }
                    #endregion

                    #region lung auscultation sound 2
                    // The same steps as the first lung field, but the second token is stored under
                    // AUSCULTATION_LUNG_SOUND_R.
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        int lungSoundIndexFromAtts = int.Parse(token);

                        //there is a problem with the .sce files again.  Index for bowel sounds is offset by 1, meaning that 
                        //loading a simbaby file can result incorrect bowel sound setting, would contain value 4 for instance 
                        //which is one over the sound index maximum for babies (which is 3)
                        if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY && lungSoundIndexFromAtts == 4)
                        {
                            lungSoundIndexFromAtts = 2;
                        }

                        if (lungSoundIndexFromAtts > 0)
                        {
                            LungSoundEnum lungSound;

                            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
                            {
                                lungSound = simNewBLungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }
                            else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR ||
                                     RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM)
                            {
                                lungSound = alsLungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }
                            else
                            {
                                lungSound = lungIndexToUnifiedEnum(lungSoundIndexFromAtts);
                            }

                            if (lungSound != LungSoundEnum.NONE)
                            {
                                singleValResp = new SingleValueResponseType();
                                singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_SOUND_R);
                                singleValResp.NewValue = Enumerations.LungSoundEnumToString(lungSound);

                                NonPresetResponses.Add(singleValResp);
                            }
                        }
                    }
                    #endregion

                    #region heart sound
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        int heartSoundIndexFromAtts = int.Parse(token);

                        // The heart tables also differ by mode. Unlike the lung field, SIMJUNIOR
                        // has its own table here while SIMMOM shares the ALS one, and no SIMBABY
                        // remap is applied.
                        if (heartSoundIndexFromAtts > 0)
                        {
                            HeartSoundEnum heartSound;

                            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
                            {
                                heartSound = simNewBHeartIndexToUnifiedEnum(heartSoundIndexFromAtts);
                            }
                            else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM)
                            {
                                heartSound = alsHeartIndexToUnifiedEnum(heartSoundIndexFromAtts);
                            }
                            else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
                            {
                                heartSound = simJuniorHeartIndexToUnifiedEnum(heartSoundIndexFromAtts);
                            }
                            else
                            {
                                heartSound = heartIndexToUnifiedEnum(heartSoundIndexFromAtts);
                            }

                            if (heartSound != HeartSoundEnum.NONE)
                            {
                                singleValResp = new SingleValueResponseType();
                                singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_HEART_SOUND);
                                singleValResp.NewValue = Enumerations.HeartSoundEnumToString(heartSound);

                                NonPresetResponses.Add(singleValResp);
                            }
                        }
                    }
                    #endregion

                    #region bowel sound
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        // The bowel token is always consumed to keep the volume fields aligned,
                        // but it is parsed only in IsSimManMode(). In other modes its text is
                        // ignored even if it is not numeric.
                        if (RuntimeModeController.IsSimManMode())
                        {
                            int bowelSoundIndexFromAtts = int.Parse(token);

                            if (bowelSoundIndexFromAtts > 0)
                            {
                                BowelSoundEnum bowelSound;

                                // Here ALS and SIMJUNIOR share a table and SIMMOM has its own,
                                // which adds index 5 for NONE_CHOICE.
                                if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
                                {
                                    bowelSound = alsBowelIndexToUnifiedEnum(bowelSoundIndexFromAtts);
                                }
                                else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM)
                                {
                                    bowelSound = simMomBowelIndexToUnifiedEnum(bowelSoundIndexFromAtts);
                                }
                                else
                                {
                                    bowelSound = bowelIndexToUnifiedEnum(bowelSoundIndexFromAtts);
                                }

                                if (bowelSound != BowelSoundEnum.NONE)
                                {
                                    singleValResp = new SingleValueResponseType();
                                    singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_BOWEL_SOUND);
                                    singleValResp.NewValue = Enumerations.BowelSoundEnumToString(bowelSound);

                                    NonPresetResponses.Add(singleValResp);
                                }
                            }
                        }
                    }
                    #endregion

                    #region lung sound 1 volume
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        // '-' means the volume is left unchanged and produces no response. Any
                        // other token is parsed and converted by Unified.volumeToUnifiedFormat.
                        if (!token.Equals("-"))
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_L);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                    #endregion

                    #region lung sound 2 volume
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (!token.Equals("-"))
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_R);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                    #endregion

                    #region heart sound volume
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (!token.Equals("-"))
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_HEART_VOLUME);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                    #endregion

                    #region bowel sound volume
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();

                        // This token is consumed in every mode but stored only in IsSimManMode().
                        // Because the '-' test is joined to the mode test, the token is never
                        // parsed outside that mode.
                        if (RuntimeModeController.IsSimManMode() && !token.Equals("-"))
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_BOWEL_VOLUME);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                    #endregion
                }
                else
                {
                    #region old format
                    // Old path: each token is a 1-based device id. The code subtracts one, finds
                    // the list index with sound_ID_Convert in reverse, and adds one back for the
                    // no-change slot. Example in IsSimManMode(): token 7 gives 6, which is found
                    // at index 3, so LLung.SelectedIndex becomes 4. A token of 0 stays 0, the
                    // no-change entry.
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        int soundID = int.Parse(token);
                        //there is a problem with the .sce files again.  Index for bowel sounds is offset by 1, meaning that 
                        //loading a simbaby file can result incorrect bowel sound setting, would contain value 4 for instance 
                        //which is one over the sound index maximum for babies (which is 3)
                        if (RuntimeModeController.IsSimBabyMode() && soundID == 4)
                        {
                            // Example when IsSimBabyMode() is true: a token of 4 becomes 2, and 2
                            // - 1 = 1 is found at index 4 of baby_bowel_lung_gui_conv, so
                            // LLung.SelectedIndex becomes 5.
                            soundID = 2;
                        }

                        if (soundID > 0)
                        {
                            soundID = sound_ID_Convert(22, soundID - 1, /*GuiToMankin =*/false) + 1;
                        }

                        // An index beyond the list, such as an id that sound_ID_Convert passed
                        // through unchanged, makes the SelectedIndex setter throw. The failure is
                        // logged and the list falls back to no change.
                        try
                        {
                            LLung.SelectedIndex = soundID;
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            Params.log(DateTime.Now.ToString() + " (SoundAction.cs) UnpackAttributes(string): " +
                                "Attribute Format Failure loading SoundAction. Message Received is: " + ex.Message);

                            LLung.SelectedIndex = 0;

                        }
                    }
                    // The second token is the right lung and uses channel 21. The lung branch of
                    // sound_ID_Convert treats 21 like 22, so both sides convert identically.
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        int soundID = int.Parse(token);

                        //there is a problem with the .sce files again.  Index for bowel sounds is offset by 1, meaning that 
                        //loading a simbaby file can result incorrect bowel sound setting, would contain value 4 for instance 
                        //which is one over the sound index maximum for babies (which is 3)
                        if (RuntimeModeController.IsSimBabyMode() && soundID == 4)
                        {
                            soundID = 2;
                        }

                        if (soundID > 0)
                        {
                            soundID = sound_ID_Convert(21, soundID - 1, /*GuiToMankin =*/false) + 1;
                        }
                        try
                        {
                            RLung.SelectedIndex = soundID;
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            Params.log(DateTime.Now.ToString() + " (SoundAction.cs) UnpackAttributes(string): " +
                                "Attribute Format Failure loading SoundAction. Message Received is: " + ex.Message);

                            RLung.SelectedIndex = 0;

                        }
                    }
                    // The heart takes no remap for token 4. An id missing from its table still
                    // goes through the baby_heart_conv second lookup in sound_ID_Convert before
                    // the index is applied.
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        int soundID = int.Parse(token);
                        if (soundID > 0)
                        {
                            soundID = sound_ID_Convert(23, soundID - 1, /*GuiToMankin =*/false) + 1;
                        }
                        try
                        {
                            Heart.SelectedIndex = soundID;
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            Params.log(DateTime.Now.ToString() + " (SoundAction.cs) UnpackAttributes(string): " +
                                "Attribute Format Failure loading SoundAction. Message Received is: " + ex.Message);

                            Heart.SelectedIndex = 0;
                        }
                    }
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        // The bowel token is consumed in every mode but applied only in
                        // IsSimManMode(), where the list is filled.
                        if (RuntimeModeController.IsSimManMode())
                        {
                            int soundID = int.Parse(token);
                            if (soundID > 0)
                            {
                                soundID = sound_ID_Convert(24, soundID - 1, /*GuiToMankin =*/false) + 1;
                            }
                            try
                            {
                                Bowel.SelectedIndex = soundID;
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                Params.log(DateTime.Now.ToString() + " (SoundAction.cs) UnpackAttributes(string): " +
                                    "Attribute Format Failure loading SoundAction. Message Received is: " + ex.Message);

                                Bowel.SelectedIndex = 0;
                            }
                        }
                    }
                    // '-' clears the volume checkbox and leaves the slider where it is. A number
                    // ticks the checkbox, sets the slider and shows the value in the site label,
                    // just as OnTrackBarChange does.
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (token.Equals("-"))
                        {
                            changeLLVol.Checked = false;
                        }
                        else
                        {
                            changeLLVol.Checked = true;
                            LLungTrackBar.Value = int.Parse(token);
                            LLungLabel.Text = LLungTrackBar.Value.ToString();
                        }
                    }
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (token.Equals("-"))
                        {
                            changeRLVol.Checked = false;
                        }
                        else
                        {
                            changeRLVol.Checked = true;
                            RLungTrackBar.Value = int.Parse(token);
                            RLungLabel.Text = RLungTrackBar.Value.ToString();
                        }
                    }
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (token.Equals("-"))
                        {
                            changeHVol.Checked = false;
                        }
                        else
                        {
                            changeHVol.Checked = true;
                            HeartTrackBar.Value = int.Parse(token);
                            HeartLabel.Text = HeartTrackBar.Value.ToString();
                        }
                    }
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();
                        if (RuntimeModeController.IsSimManMode())
                        {

                            if (token.Equals("-"))
                            {
                                changeBVol.Checked = false;
                            }
                            else
                            {
                                changeBVol.Checked = true;
                                BowelTrackBar.Value = int.Parse(token);
                                BowelLabel.Text = BowelTrackBar.Value.ToString();
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (FormatException e)
            {
                // A non-numeric token ends up here. Controls set from earlier tokens keep their
                // new state, and the remaining tokens are not read.
                e.ToString();
            }

        }
        /// <summary>
        /// Snapshots the current selections as an attribute string so that onCancel can restore
        /// them later.
        /// </summary>
        public override void setAttributes()
        {
            theCancelAttributes = getAttributes();
        }
        /// <summary>
        /// Builds the eight-field string that UnPackAttributes reads: four 1-based device ids (0
        /// for no change), then four volumes ('-' when unticked), each followed by ';'. A list with
        /// no selection writes -1. Example in IsSimManMode(): LLung at index 4, every other site on
        /// no change and the left volume ticked at 5 gives '7;0;0;0;5;-;-;-;'.
        /// </summary>
        public override string getAttributes()
        {
            string attrs = "";

            //soundID
            int soundID = LLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(22, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            attrs = attrs + soundID.ToString() + ";";

            //rlung_sound_id
            soundID = RLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(21, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            attrs = attrs + soundID.ToString() + ";";

            //heart_sound_id
            soundID = Heart.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(23, soundID - 1, /*GuiToMankin =*/true) + 1;
            }
            attrs = attrs + soundID.ToString() + ";";

            //bowel_sound_id
            if (RuntimeModeController.IsSimManMode())
            {
                soundID = Bowel.SelectedIndex;
                if (soundID > 0)
                {
                    soundID = sound_ID_Convert(24, soundID - 1, /*GuiToMankin =*/true) + 1;
                }
                attrs = attrs + soundID.ToString() + ";";
            }
            else
            {
                // Outside IsSimManMode() the bowel fields are fixed at '0' and '-', so the string
                // always keeps all eight fields.
                attrs = attrs + "0;";
            }

            //llvol
            if (changeLLVol.Checked)
            {
                attrs = attrs + LLungTrackBar.Value.ToString() + ";";
            }
            else
            {
                attrs = attrs + "-;";
            }

            //rlvol
            if (changeRLVol.Checked)
            {
                attrs = attrs + RLungTrackBar.Value.ToString() + ";";
            }
            else
            {
                attrs = attrs + "-;";
            }

            //hvol
            if (changeHVol.Checked)
            {
                attrs = attrs + HeartTrackBar.Value.ToString() + ";";
            }
            else
            {
                attrs = attrs + "-;";
            }

            //bowelvol
            if (RuntimeModeController.IsSimManMode())
            {
                if (changeBVol.Checked)
                {
                    attrs = attrs + BowelTrackBar.Value.ToString() + ";";
                }
                else
                {
                    attrs = attrs + "-;";
                }
            }
            else
            {
                attrs = attrs + "-;";
            }

            return attrs;
        }

        #region conversion from a given index number to an enum for the unified format

        /// <summary>
        /// These tables take the raw 1-based index from a saved string. Any index outside the
        /// listed cases, including 0, returns NONE, which the callers skip.
        /// </summary>
        private LungSoundEnum lungIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return LungSoundEnum.NORMAL;
                case 2: return LungSoundEnum.WHEEZ;
                case 3: return LungSoundEnum.PLRRB;
                case 4: return LungSoundEnum.FINCRCKLS;
                case 5: return LungSoundEnum.PNEU;
                case 6: return LungSoundEnum.PLEUR;
                case 7: return LungSoundEnum.GURRC;
                case 8: return LungSoundEnum.STRID;
                case 9: return LungSoundEnum.RHONC;
                default: return LungSoundEnum.NONE;
            }
        }

        private LungSoundEnum simNewBLungIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return LungSoundEnum.NORMAL;
                case 2: return LungSoundEnum.WHEEZ;
                case 3: return LungSoundEnum.RHONC;
                case 4: return LungSoundEnum.FINCRCKLS;
                case 5: return LungSoundEnum.STRID;
                case 6: return LungSoundEnum.PNEU;
                case 7: return LungSoundEnum.PLEUR;
                default: return LungSoundEnum.NONE;
            }
        }

        private LungSoundEnum alsLungIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return LungSoundEnum.NORMAL;
                case 2: return LungSoundEnum.WHEEZ;
                case 3: return LungSoundEnum.RHONC;
                case 4: return LungSoundEnum.GURRC;
                case 5: return LungSoundEnum.FINCRCKLS;
                case 6: return LungSoundEnum.STRID;
                case 7: return LungSoundEnum.PNEU;
                case 8: return LungSoundEnum.PLEUR;
                default: return LungSoundEnum.NONE;
            }
        }

        /// <summary>
        /// Indices 9 to 12 have no case and map to NONE, so those values add no heart response.
        /// </summary>
        private HeartSoundEnum heartIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return HeartSoundEnum.NO_CHANGE;
                case 2: return HeartSoundEnum.DIASTOLIC_MUR;
                case 3: return HeartSoundEnum.CONTINUOUS_MUR;
                case 4: return HeartSoundEnum.SYSTOLIC_MUR;
                case 5: return HeartSoundEnum.GALLOP;
                case 6: return HeartSoundEnum.NORMAL;
                case 7: return HeartSoundEnum.EARLY_SYSTOLIC_MUR;
                case 8: return HeartSoundEnum.OS70;
                case 13: return HeartSoundEnum.FRICTIONRUB;
                case 14: return HeartSoundEnum.AUSTINFLINT;
                case 15: return HeartSoundEnum.AORTICSTENOSIS;
                case 16: return HeartSoundEnum.MITRALVALVEPROLAPSE;
                default: return HeartSoundEnum.NONE;
            }
        }

        private HeartSoundEnum simNewBHeartIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return HeartSoundEnum.NO_CHANGE;
                case 2: return HeartSoundEnum.NORMAL;
                case 3: return HeartSoundEnum.DIASTOLIC_MUR;
                case 4: return HeartSoundEnum.EARLY_SYSTOLIC_MUR;
                case 5: return HeartSoundEnum.HOLOSYSTOLOC_MUR;
                case 6: return HeartSoundEnum.PEDIATRIC_CONTINUOUS_MUR;
                case 7: return HeartSoundEnum.PEDIATRIC_GALLOP;
                case 8: return HeartSoundEnum.PEDIATRIC_EARLY_SYSTOLIC_MUR;
                default: return HeartSoundEnum.NONE;
            }
        }

        private HeartSoundEnum alsHeartIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return HeartSoundEnum.NO_CHANGE;
                case 2: return HeartSoundEnum.NORMAL;
                case 3: return HeartSoundEnum.EARLY_SYSTOLIC_MUR;
                case 4: return HeartSoundEnum.SYSTOLIC_MUR;
                case 5: return HeartSoundEnum.GALLOP;
                case 6: return HeartSoundEnum.DIASTOLIC_MUR;
                case 7: return HeartSoundEnum.CONTINUOUS_MUR;
                case 8: return HeartSoundEnum.OS70;
                default: return HeartSoundEnum.NONE;
            }
        }

        private HeartSoundEnum simJuniorHeartIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return HeartSoundEnum.NO_CHANGE;
                case 2: return HeartSoundEnum.NORMAL;
                case 3: return HeartSoundEnum.EARLY_SYSTOLIC_MUR;
                case 4: return HeartSoundEnum.DIASTOLIC_MUR;
                case 5: return HeartSoundEnum.HOLOSYSTOLOC_MUR;
                case 6: return HeartSoundEnum.PEDIATRIC_CONTINUOUS_MUR;
                case 7: return HeartSoundEnum.PEDIATRIC_GALLOP;
                default: return HeartSoundEnum.NONE;
            }
        }

        /// <summary>
        /// Index 2 maps to NO_CHANGE rather than to a sound. NO_CHANGE is not NONE, so index 2
        /// still produces a response carrying the no-change value.
        /// </summary>
        private BowelSoundEnum bowelIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return BowelSoundEnum.NORMAL_20YR;
                case 2: return BowelSoundEnum.NO_CHANGE;
                case 3: return BowelSoundEnum.IBS;
                case 4: return BowelSoundEnum.DIARRHEA;
                case 5: return BowelSoundEnum.CROHNSDISEASE;
                case 6: return BowelSoundEnum.NORMAL;
                case 7: return BowelSoundEnum.UC;
                case 8: return BowelSoundEnum.HYPERACTIVE;
                case 9: return BowelSoundEnum.HYPOACTIVE;
                case 10: return BowelSoundEnum.HYPOACTIVE_POSTOP;
                case 11: return BowelSoundEnum.HYPOACTIVE_PREOP;
                case 12: return BowelSoundEnum.BORBORYGMUS;
                case 13: return BowelSoundEnum.HYPOACTIVE_CODEINE;
                case 14: return BowelSoundEnum.HYPERACTIVE_16YR;
                default: return BowelSoundEnum.NONE;
            }
        }

        private BowelSoundEnum alsBowelIndexToUnifiedEnum(int index)
        {
            switch (index)
            {
                case 1: return BowelSoundEnum.NORMAL_20YR;
                case 2: return BowelSoundEnum.IBS;
                case 3: return BowelSoundEnum.DIARRHEA;
                case 4: return BowelSoundEnum.NO_CHANGE;
                default: return BowelSoundEnum.NONE;
            }
        }

        /// <summary>
        /// Index 5 yields NONE_CHOICE. That value differs from NONE, so it is stored as a response.
        /// </summary>
        private BowelSoundEnum simMomBowelIndexToUnifiedEnum(int index) //for sim mom
        {
            switch (index)
            {
                case 1: return BowelSoundEnum.NORMAL_20YR;
                case 2: return BowelSoundEnum.IBS;
                case 3: return BowelSoundEnum.DIARRHEA;
                case 4: return BowelSoundEnum.NO_CHANGE;
                case 5: return BowelSoundEnum.NONE_CHOICE;
                default: return BowelSoundEnum.NONE;
            }
        }

        #endregion

        /// <summary>
        /// used when converting older style scenario files to the unified format
        /// </summary>
        /// <param name="responseGroup"></param>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            // Nothing is created when the list is empty, so a group with no sound responses gets
            // no empty Responses containers. Otherwise any missing container is created once and
            // every collected response is added to the group's collection.
            if (NonPresetResponses.Count > 0)
            {
                if (responseGroup.Responses == null)
                    responseGroup.Responses = new ResponsesType();

                if (responseGroup.Responses.SingleValueResponses == null)
                    responseGroup.Responses.SingleValueResponses = new SingleValueResponsesType();

                foreach (SingleValueResponseType singleResp in NonPresetResponses)
                {
                    responseGroup.Responses.SingleValueResponses.SingleValueResponseCol.Add(singleResp);
                }
            }
        }

        /// <summary>
        /// Builds device commands joined by ';'. First comes SendSoundSelect with the channel and
        /// the 0-based device id, without the +1 that getAttributes adds, for each site off no
        /// change. Then comes SendSetSoundVolume with the slider value for each ticked volume.
        /// Example in IsSimManMode(): LLung at index 4 with the left volume at 5 gives
        /// 'SendSoundSelect 22 6;SendSetSoundVolume 22 5'.
        /// </summary>
        public override string getAssociatedCode()
        {
            string code = "";

            int soundID = LLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(22, soundID - 1, /*GuiToMankin =*/true);
                code = "SendSoundSelect " + (22).ToString() + " " + soundID.ToString();
            }
            soundID = RLung.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(21, soundID - 1, /*GuiToMankin =*/true);
                code = code + ";SendSoundSelect " + (21).ToString() + " " + soundID.ToString();
            }
            soundID = Heart.SelectedIndex;
            if (soundID > 0)
            {
                soundID = sound_ID_Convert(23, soundID - 1, /*GuiToMankin =*/true);
                code = code + ";SendSoundSelect " + (23).ToString() + " " + soundID.ToString();
            }
            if (RuntimeModeController.IsSimManMode())
            {
                soundID = Bowel.SelectedIndex;
                if (soundID > 0)
                {
                    soundID = sound_ID_Convert(24, soundID - 1, /*GuiToMankin =*/true);
                    code = code + ";SendSoundSelect " + (24).ToString() + " " + soundID.ToString();
                }
            }
            if (changeLLVol.Checked)
            {
                code = code + ";SendSetSoundVolume " + (22).ToString() + " " + LLungTrackBar.Value.ToString();
            }
            if (changeRLVol.Checked)
            {
                code = code + ";SendSetSoundVolume " + (21).ToString() + " " + RLungTrackBar.Value.ToString();
            }
            if (changeHVol.Checked)
            {
                code = code + ";SendSetSoundVolume " + (23).ToString() + " " + HeartTrackBar.Value.ToString();
            }
            if (RuntimeModeController.IsSimManMode())
            {
                if (changeBVol.Checked)
                {
                    code = code + ";SendSetSoundVolume " + (24).ToString() + " " + BowelTrackBar.Value.ToString();
                }
            }
            return code;
        }

        /// <summary>
        /// Builds a summary with '§' between parts: the translated title, then one entry for each
        /// site whose list is off no change or whose volume is ticked. Each entry shows the
        /// selected item text, the volume, or both. If no site qualifies, the result is the empty
        /// string rather than the bare title.
        /// </summary>
        public override string getIdentification()
        {
            string text = Params.resTranslate("auscultationSoundsActionText") + "§";
            string oldText = text;
            int soundID;
            bool volChanged;

            soundID = LLung.SelectedIndex;
            volChanged = changeLLVol.Checked;
            // soundID != 0 also treats a missing selection (-1) as a change. SelectedItem is then
            // null and adds no text, so only the site name and possibly the volume appear.
            if (soundID != 0 || volChanged)
            {
                text = text + "  " + Params.resTranslate("leftLungActionText") + ": ";

                if (soundID != 0)
                {
                    text = text + LLung.SelectedItem?.ToString();
                }

                if (volChanged)
                {
                    text = text + "   " + Params.resTranslate("VolumeActionText") + ": " + LLungTrackBar.Value.ToString();
                }

                text = text + "§";
            }

            soundID = RLung.SelectedIndex;
            volChanged = changeRLVol.Checked;
            if (soundID != 0 || volChanged)
            {
                text = text + "  " + Params.resTranslate("rightLungActionText") + ": ";

                if (soundID != 0)
                {
                    text = text + RLung.SelectedItem?.ToString();
                }

                if (volChanged)
                {
                    text = text + "   " + Params.resTranslate("VolumeActionText") + ": " + RLungTrackBar.Value.ToString();
                }

                text = text + "§";
            }
            soundID = Heart.SelectedIndex;
            volChanged = changeHVol.Checked;
            if (soundID != 0 || volChanged)
            {
                text = text + "  " + Params.resTranslate("heartActionText") + ": ";

                if (soundID != 0)
                {
                    text = text + Heart.SelectedItem?.ToString();
                }

                if (volChanged)
                {
                    text = text + "   " + Params.resTranslate("VolumeActionText") + ": " + HeartTrackBar.Value.ToString();
                }

                text = text + "§";
            }
            if (RuntimeModeController.IsSimManMode())
            {
                soundID = Bowel.SelectedIndex;
                volChanged = changeBVol.Checked;

                if (soundID != 0 || volChanged)
                {
                    text = text + "  " + Params.resTranslate("bowelActionText") + ": ";

                    if (soundID != 0)
                    {
                        text = text + Bowel.SelectedItem?.ToString();
                    }

                    if (volChanged)
                    {
                        text = text + "   " + Params.resTranslate("VolumeActionText") + ": " + BowelTrackBar.Value.ToString();
                    }

                    text = text + "§";
                }
            }
            if (text.Equals(oldText))
            {
                text = "";
            }

            return text;
        }

        /// <summary>
        /// Restores the setAttributes snapshot by running it through UnPackAttributes, so the
        /// restore takes whichever path that method chooses. Only the old-format path sets the
        /// controls back; the other paths add to NonPresetResponses instead.
        /// </summary>
        protected override void onCancel()
        {
            this.UnPackAttributes(this.theCancelAttributes);
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void onExit()
        {
            base.onExit();
        }

        #region custom sce file upgrade routines pertaining to 3G 1.0
        
        /// <summary>
        /// Unified-format reader for VITALSIM mode. It uses the same field order, but ids go
        /// through Unified.get...ChoiceFromSoundId, the left field may be preceded by an 'NS'
        /// marker, and a none choice is stored as a normal or no-change sound plus a volume of 0.
        /// The left-lung flag also decides whether '-' is accepted in the right, heart and bowel
        /// sound fields; without it, int.Parse('-') throws and the catch logs the exception and
        /// stops.
        /// </summary>
        public void UnPackAttributesVS(string attributes)
        {
            //GENERAL FORMAT is
            //lung_sound_index ; rlung_sound_index ; heart_sound_index ; bowel_sound_index ; 
            //llung_volume ; rlung_volume ; heart_volume ; bowel_volume ;

            SupportClass.Tokenizer st = new SupportClass.Tokenizer(attributes, ";");
            string token = string.Empty;

            // Each flag is set when its site received the none choice. The matching volume token
            // later is then skipped, because a volume of 0 was already stored for that site.
            bool wasNoneSelectedL = false;
            bool wasNoneSelectedR = false;
            bool wasNoneSelectedH = false;
            bool wasNoneSelectedB = false;

            try
            {
                #region lung auscultation sound left
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();

                    //token==N;S after RASim conversion means NONE was selected for the sound
                    if (token.Equals("NS"))
                    {
                        // The marker is a token of its own, and the sound id or '-' follows in the
                        // next token.
                        wasNoneSelectedL = true;
                        token = st.NextToken();
                    }

                    LungSoundEnum lungSound;

                    if (wasNoneSelectedL)
                    {
                        //do not convert.  there's an issue with NONE_CHOICE getting in the code when
                        //it is supposed to be converted w/ getLungChoidceFromSoundId().
                        //NONE_CHOICE would map to NORMAL in the unified format, because it is the 1st
                        //index in the enum.
                        if (token.Equals("-"))
                        {
                            lungSound = LungSoundEnum.NONE_CHOICE;
                        }
                        else
                        {
                            lungSound = Unified.getLungChoiceFromSoundId(int.Parse(token));
                        }
                    }
                    else
                    {
                        // Without the marker the token must be numeric. If the lookup itself
                        // returns NONE_CHOICE, the block below still sets wasNoneSelectedL, and
                        // that flag then governs the fields that follow.
                        lungSound = Unified.getLungChoiceFromSoundId(int.Parse(token));
                    }

                    // NONE from the lookup means no response at all for this site, and no volume
                    // of 0 either.
                    if (lungSound != LungSoundEnum.NONE)
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_SOUND_L);

                        if (lungSound == LungSoundEnum.NONE_CHOICE)
                        {
                            lungSound = LungSoundEnum.NORMAL;
                            wasNoneSelectedL = true;
                        }
                        singleValResp.NewValue = Enumerations.LungSoundEnumToString(lungSound);

                        NonPresetResponses.Add(singleValResp);

                        //set vol component to 0 if NONE_CHOICE was selected for lung L
                        if (wasNoneSelectedL)
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_L);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(0);
                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                }
                else
                {
                    //nothing left to unpack,  set defaults
                    return;
                }
                #endregion

                #region lung auscultation sound right
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();

                    // Starts as NONE_CHOICE, so with the left flag set, a '-' token here becomes
                    // NORMAL with a volume of 0. Without the left flag, '-' is parsed and throws.
                    LungSoundEnum lungSound = LungSoundEnum.NONE_CHOICE;
                    if (wasNoneSelectedL)
                    {
                        if (!token.Equals("-"))
                        {
                            lungSound = Unified.getLungChoiceFromSoundId(int.Parse(token));
                        }
                    }
                    else
                    {
                        lungSound = Unified.getLungChoiceFromSoundId(int.Parse(token));
                    }

                    if (lungSound != LungSoundEnum.NONE)
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();

                        //set vol component to 0 if NONE_CHOICE was selected for lung R
                        if (lungSound == LungSoundEnum.NONE_CHOICE)
                        {
                            lungSound = LungSoundEnum.NORMAL;
                            wasNoneSelectedR = true;
                        }
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_SOUND_R);
                        singleValResp.NewValue = Enumerations.LungSoundEnumToString(lungSound);

                        NonPresetResponses.Add(singleValResp);

                        if (wasNoneSelectedR)
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_R);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(0);
                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                }
                #endregion

                #region heart sound
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();

                    // Starts as NONE, so a '-' accepted under the left flag adds nothing.
                    // NONE_CHOICE from the lookup becomes NO_CHANGE plus a volume of 0.
                    HeartSoundEnum heartSound = HeartSoundEnum.NONE;
                    if (wasNoneSelectedL)
                    {
                        if (!token.Equals("-"))
                        {
                            heartSound = Unified.getHeartChoiceFromSoundId(int.Parse(token));
                        }
                    }
                    else
                    {
                        heartSound = Unified.getHeartChoiceFromSoundId(int.Parse(token));
                    }

                    if (heartSound != HeartSoundEnum.NONE)
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();

                        //set vol component to 0 if NONE_CHOICE was selected for heart sound index
                        if (heartSound == HeartSoundEnum.NONE_CHOICE)
                        {
                            heartSound = HeartSoundEnum.NO_CHANGE;
                            wasNoneSelectedH = true;
                        }
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_HEART_SOUND);
                        singleValResp.NewValue = Enumerations.HeartSoundEnumToString(heartSound);

                        NonPresetResponses.Add(singleValResp);

                        //set vol component to 0 if NONE_CHOICE was selected for heart sound index
                        if (wasNoneSelectedH)
                        {
                            singleValResp = new SingleValueResponseType();
                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_HEART_VOLUME);
                            singleValResp.NewValue = Unified.volumeToUnifiedFormat(0);
                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                }
                #endregion

                #region bowel sound
                // In RASIM mode no bowel token is read at all, so the fourth token is taken as the
                // left lung volume. Bowel sounds get no none-choice handling and no volume of 0.
                if (Unified.vitalSimMode != Unified.VitalSimMode.RASIM)
                {
                    if (st.HasMoreTokens())
                    {
                        token = st.NextToken();

                        BowelSoundEnum bowelSound = BowelSoundEnum.NONE;
                        if (wasNoneSelectedL)
                        {
                            if (!token.Equals("-"))
                            {
                                bowelSound = Unified.getBowelChoiceFromSoundId(int.Parse(token));
                            }
                        }
                        else
                        {
                            bowelSound = Unified.getBowelChoiceFromSoundId(int.Parse(token));
                        }

                        if (bowelSound != BowelSoundEnum.NONE)
                        {
                            SingleValueResponseType singleValResp = new SingleValueResponseType();

                            singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_BOWEL_SOUND);
                            singleValResp.NewValue = Enumerations.BowelSoundEnumToString(bowelSound);

                            NonPresetResponses.Add(singleValResp);
                        }
                    }
                }
                #endregion

                #region llung volume
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();
                    // Skipped when the left lung got the none choice, because a volume of 0 was
                    // already stored for it. '-' also means no change here.
                    if (!wasNoneSelectedL && !token.Equals("-"))
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_L);
                        singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                        NonPresetResponses.Add(singleValResp);
                    }
                }
                #endregion

                #region rlung volume
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();
                    // Keyed to the right-lung flag, so a none choice on the right suppresses this
                    // token even when the left lung was normal.
                    if (!wasNoneSelectedR && !token.Equals("-"))
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_LUNG_VOLUME_R);
                        singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                        NonPresetResponses.Add(singleValResp);
                    }
                }
                #endregion

                #region heart volume
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();
                    if (!wasNoneSelectedH && !token.Equals("-"))
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_HEART_VOLUME);
                        singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                        NonPresetResponses.Add(singleValResp);
                    }
                }
                #endregion

                #region bowel volume
                if (st.HasMoreTokens())
                {
                    token = st.NextToken();
                    // Bowel volume has no none-choice check. Any numeric token is stored, and '-'
                    // adds nothing.
                    if (!token.Equals("-"))
                    {
                        SingleValueResponseType singleValResp = new SingleValueResponseType();
                        singleValResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AUSCULTATION_BOWEL_VOLUME);
                        singleValResp.NewValue = Unified.volumeToUnifiedFormat(int.Parse(token));

                        NonPresetResponses.Add(singleValResp);
                    }
                }
                #endregion
            }
            catch (Exception theException)
            {
                // Any exception, including int.Parse on '-' or on text, is logged through
                // Unified.log and the remaining tokens are skipped. Responses added before the
                // failure stay in NonPresetResponses.
                Unified.log(Unified.LogCategoryEnum.ERROR, "UnpackAttributes() " + theException);
            }
        }
        #endregion
    }
}
