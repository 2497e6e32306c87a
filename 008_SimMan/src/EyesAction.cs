/*
 * A Windows Forms dialog that edits one scenario action for a simulated patient's eyes: pupil size
 * per eye, eyelid opening, blink rate and pupil response to light. UnPackAttributes turns the
 * stored string entries in elementList into control selections, and getAttributes turns the
 * selections back into those entries before the base class serialises them. writeToUnifiedFormat
 * and getIdentification read the same controls to emit unified responses and a readable summary.
 * The two blink combo boxes filter each other's choices after user commits, and two picture boxes
 * show an eye image built from the pupil and eyelid selections. Four changed flags are set while
 * loading and decide which unified responses are written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimMan.Properties;

namespace SimMan
{
    public partial class EyesAction : midero_common_scenario_files.GenericVariableAction
    {
        /// <summary>
        /// Builds the controls, then fills every list before choosing defaults. Setting a selection
        /// fires updateEyeImages, which reads eyeImages and both blink combos, so those must
        /// already exist by then.
        /// </summary>
        public EyesAction()
        {
            // InitializeComponent must come first because every later step touches the controls it
            // creates. initImages follows so that the image table exists before any selection
            // change redraws the eyes.
            InitializeComponent();
            initImages();
            initGenericVariableAction();
            AdjustLayout();
            setEyesLinked(true);
            Text = Params.resTranslate("Eyes menu");
            changeCheckBox.Text = Params.resTranslate("Change");
            // The ImageList below is created with this container, which Dispose later disposes.
            // The container is made here if InitializeComponent did not create one.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            pupilImages = new System.Windows.Forms.ImageList(components);
            // Image positions 0, 1 and 2 hold the small, medium and large pupil icons, and the
            // pupil combo items below refer to them by these indices.
            pupilImages.Images.Add(Properties.Resources.pupil_small);
            pupilImages.Images.Add(Properties.Resources.pupil_medium);
            pupilImages.Images.Add(Properties.Resources.pupil_large);
            pupilImages.TransparentColor = System.Drawing.Color.Transparent;
            // Entries are added in the same order as the BLINKINGFREQUENCY values, so
            // defaultBlink[i] holds value i. UpdateBlinkFrequencyCombo picks entries by these
            // positions.
            defaultBlink = new List<BlinkStyle>();
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.OFF, Params.resTranslate("Off")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.INFREQUENTLY, Params.resTranslate("Infrequently")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.NORMAL, Params.resTranslate("Normal")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.FREQUENTLY, Params.resTranslate("Frequently")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.LEFT1, Params.resTranslate("1 left")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.RIGHT1, Params.resTranslate("1 right")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.BOTH1, Params.resTranslate("1 both")));
            defaultBlink.Add(new BlinkStyle(BLINKINGFREQUENCY.NOCHANGE, Params.resTranslate("No change")));
            // Entries follow BLINKINGDEGREE order, so defaultOpenEye[i] holds value i.
            // UpdateBlinkDegreeCombo depends on these positions.
            defaultOpenEye = new List<EyeOpenStyle>();
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.CLOSED, Params.resTranslate("Closed")));
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.OPEN50, Params.resTranslate("Half open")));
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.WIDEOPEN, Params.resTranslate("Wide open")));
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.R_OPEN_L_CLOSED, Params.resTranslate("R open, L closed")));
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.R_CLOSED_L_OPEN, Params.resTranslate("R closed, L open")));
            defaultOpenEye.Add(new EyeOpenStyle(BLINKINGDEGREE.NOCHANGE, Params.resTranslate("No change")));
            // These strings must match the property names of BlinkStyle and EyeOpenStyle.
            // SelectedValue then returns the enum and the list shows the translated text.
            blinkingFrequency.ValueMember = "Value";
            blinkingFrequency.DisplayMember = "Text";
            blinkingDegree.ValueMember = "Value";
            blinkingDegree.DisplayMember = "Text";
            // Binding a data source selects its first item. For blinkingDegree that raises
            // SelectedIndexChanged, so updateEyeImages runs while both pupil combos are still
            // empty and falls back to pupil index 1.
            blinkingFrequency.DataSource = defaultBlink;
            blinkingDegree.DataSource = defaultOpenEye;

            // Each item shows image 0, 1 or 2 from pupilImages with a blank label, so the selected
            // index is the pupil size step used throughout this class.
            leftPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(0, " ", 0));
            leftPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(1, " ", 0));
            leftPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(2, " ", 0));
            leftPupil.ImageList = pupilImages;
            // rightPupil has no items yet, so the linked-eyes mirror in
            // leftPupil_SelectedIndexChanged is skipped: its item-count check compares 0 with 3.
            leftPupil.SelectedIndex = 1;
            rightPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(0, " ", 0));
            rightPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(1, " ", 0));
            rightPupil.ComboBoxAddItem(new ImageComboBox.ImageComboBoxItem(2, " ", 0));
            rightPupil.ImageList = pupilImages;
            rightPupil.SelectedIndex = 1;

            // Item order must match the RESPONSE enum, because getAttributes and
            // writeToUnifiedFormat cast SelectedIndex straight to RESPONSE. Index 5 is "No
            // change".
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("None"), "None"));
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("Normal"), "Normal"));
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("Slow"), "Slow"));
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("R Direct only, L None"), "R Direct only, L None"));
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("R None, L Direct only"), "R None, L Direct only"));
            lightSensitivity.Items.Add(new StringPair(Params.resTranslate("No change"), "No change"));
            // These are the final defaults. When leftPupil moves to 2 while the eyes are linked,
            // both combos now hold 3 items, so rightPupil is set to 2 too before its own
            // assignment.
            if (leftPupil.Items.Count > 2)
            {
                leftPupil.SelectedIndex = 2;
            }
            if (rightPupil.Items.Count > 2)
            {
                rightPupil.SelectedIndex = 2;
            }
            // Defaults are wide-open eyelids, normal blinking and Normal pupil response (index 1).
            // The count checks skip a default when its list is shorter than expected.
            if (blinkingDegree.Items.Count > 2)
            {
                blinkingDegree.SelectedValue = BLINKINGDEGREE.WIDEOPEN;
            }
            if (blinkingFrequency.Items.Count > 2)
            {
                blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.NORMAL;
            }
            if (lightSensitivity.Items.Count > 1)
            {
                lightSensitivity.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Loads the bitmaps that updateEyeImages picks from, and the two link-state images.
        /// </summary>
        public void initImages()
        {
            // 3D array
            // One index for the eye side, one for the pupil size and one for the eyelid opening
            eyeImages = new Bitmap[2, 3, 3];
            // Index 0 on the third axis is the closed eyelid, and every pupil size shares the same
            // closed bitmap. A closed eye therefore looks the same whatever pupil size is
            // selected.
            eyeImages[0, 0, 0] = Properties.Resources.ClosedEyesLeft;
            eyeImages[0, 0, 1] = Properties.Resources._75SmallLeft;
            eyeImages[0, 0, 2] = Properties.Resources._100SmallLeft;
            eyeImages[0, 1, 0] = Properties.Resources.ClosedEyesLeft;
            eyeImages[0, 1, 1] = Properties.Resources._75MediumLeft;
            eyeImages[0, 1, 2] = Properties.Resources._100MediumLeft;
            eyeImages[0, 2, 0] = Properties.Resources.ClosedEyesLeft;
            eyeImages[0, 2, 1] = Properties.Resources._75BigLeft;
            eyeImages[0, 2, 2] = Properties.Resources._100BigLeft;
            // The first index is 1 here, and updateEyeImages uses these images for
            // rightEyePictureBox.
            eyeImages[1, 0, 0] = Properties.Resources.ClosedEyesRight;
            eyeImages[1, 0, 1] = Properties.Resources._75SmallRight;
            eyeImages[1, 0, 2] = Properties.Resources._100SmallRight;
            eyeImages[1, 1, 0] = Properties.Resources.ClosedEyesRight;
            eyeImages[1, 1, 1] = Properties.Resources._75MediumRight;
            eyeImages[1, 1, 2] = Properties.Resources._100MediumRight;
            eyeImages[1, 2, 0] = Properties.Resources.ClosedEyesRight;
            eyeImages[1, 2, 1] = Properties.Resources._75BigRight;
            eyeImages[1, 2, 2] = Properties.Resources._100BigRight;

            // Position 0 is the link image and position 1 the broken-link image.
            linkedImages = new Bitmap[2];
            linkedImages[0] = Properties.Resources.link;
            linkedImages[1] = Properties.Resources.brokenLink;
        }

        /// <summary>
        /// Numeric values must follow the item order of lightSensitivity: NONE=0 through
        /// NOCHANGE=5, because SelectedIndex is cast to this enum.
        /// </summary>
        public enum RESPONSE
        {
            NONE,
            NORMAL,
            SLOW,
            RNORMAL_LNONE,
            LNORMAL_RNONE,
            NOCHANGE
        };
        public enum PUPILSIZE
        {
            SMALL,
            MEDIUM,
            BIG
        }
        /// <summary>
        /// The numeric value of each member is both its position in defaultBlink and, for OFF to
        /// BOTH1, the digit stored under the blinking frequency key. For example, NORMAL is 2 and
        /// is written as "2".
        /// </summary>
        public enum BLINKINGFREQUENCY
        {
            OFF,
            INFREQUENTLY,
            NORMAL,
            FREQUENTLY,
            LEFT1,
            RIGHT1,
            BOTH1,
            NOCHANGE
        };
        private enum EYE_SIDE
        {
            LEFT,
            RIGHT
        };
        /// <summary>
        /// CLOSED=0, OPEN50=1 and WIDEOPEN=2 are used directly as the eyelid index into eyeImages.
        /// The two one-eye values 3 and 4 are turned into per-eye indices in updateEyeImages.
        /// </summary>
        public enum BLINKINGDEGREE
        {
            CLOSED,
            OPEN50,
            WIDEOPEN,
            R_OPEN_L_CLOSED,
            R_CLOSED_L_OPEN,
            NOCHANGE
        };

        /// <summary>
        /// Registers every stored variable this action reads or writes, keyed by the constant
        /// strings at the end of the class. LINKED_PUPILS and the two NEW_ pupil keys use
        /// Source.DOC, and all others use Source.MODEL. The two PUPIL_SIZE keys are DOUBLE and the
        /// rest are INT.
        /// </summary>
        public void initGenericVariableAction()
        {
            elementList[LINKED_PUPILS] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(midero_common_scenario_files.GenericVariableAction.Source.DOC,
                                                                        midero_common_scenario_files.GenericVariableAction.Type.INT, LINKED_PUPILS);
            elementList[RESPONSE_REDUCED] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                RESPONSE_REDUCED);
            elementList[PUPIL_RESPONSE_NONE] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                PUPIL_RESPONSE_NONE);
            elementList[EYES_OPEN] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                EYES_OPEN);
            elementList[EYES_OPEN_LEFT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                EYES_OPEN_LEFT);
            elementList[EYES_OPEN_RIGHT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                EYES_OPEN_RIGHT);
            elementList[EYES_HALF_WAY_OPEN] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                EYES_HALF_WAY_OPEN);
            elementList[BLINKING_FREQUENCY] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                BLINKING_FREQUENCY);
            // These two DOUBLE entries are only read in UnPackAttributes. getAttributes marks them
            // unused and writes the integer NEW_ keys instead.
            elementList[PUPIL_SIZE_LEFT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.DOUBLE,
                PUPIL_SIZE_LEFT);
            elementList[PUPIL_SIZE_RIGHT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.DOUBLE,
                PUPIL_SIZE_RIGHT);
            elementList[NEW_PUPIL_SIZE_LEFT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.DOC, midero_common_scenario_files.GenericVariableAction.Type.INT,
                NEW_PUPIL_SIZE_LEFT);
            elementList[NEW_PUPIL_SIZE_RIGHT] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.DOC, midero_common_scenario_files.GenericVariableAction.Type.INT,
                NEW_PUPIL_SIZE_RIGHT);
            elementList[NO_PUPIL_RESPONSE_SINGLE_EYE] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(
                midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.INT,
                NO_PUPIL_RESPONSE_SINGLE_EYE);

            setActionName("EyesAction");
        }

        /// <summary>
        /// Returns false for this action type.
        /// </summary>
        public override bool isEventType()
        {
            return false;
        }

        /// <summary>
        /// While the eyes are linked, a left choice is copied to the right combo, and that copy
        /// raises the right combo's own redraw. The equal item-count check skips the copy during
        /// construction, while the right list is still empty.
        /// </summary>
        private void leftPupil_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (eyesAreLinked && this.rightPupil.Items.Count == this.leftPupil.Items.Count)
            {
                this.rightPupil.SelectedIndex = this.leftPupil.SelectedIndex;
            }
            updateEyeImages(sender, e);
        }
        /// <summary>
        /// Picks one bitmap per picture box from eyeImages using a pupil index and an eyelid index.
        /// Every "nothing selected" case falls back to a default: eyelid 2 (wide open) and pupil 1
        /// (medium).
        /// </summary>
        private void updateEyeImages(object sender, System.EventArgs e)
        {
            int degre = 2;
            // NOCHANGE (value 5) is outside the eyelid range 0 to 2, so it keeps the wide-open
            // default for the picture.
            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue != BLINKINGDEGREE.NOCHANGE && blinkingDegree.SelectedIndex != -1)
            {
                degre = (int)blinkingDegree.SelectedValue;
            }
            // leftEyePictureBox draws from leftPupil's index and rightEyePictureBox from
            // rightPupil's index, whatever the local names say.
            int right = 1;
            if (leftPupil.SelectedIndex != -1)
            {
                right = leftPupil.SelectedIndex;
            }
            int left = 1;
            if (rightPupil.SelectedIndex != -1)
            {
                left = rightPupil.SelectedIndex;
            }
            int leftEye = degre;
            int rightEye = degre;
            // The one-eye degrees are split into per-box indices. For example, degre 3
            // (R_OPEN_L_CLOSED) gives eyelid 2 for leftEyePictureBox and 0 for rightEyePictureBox,
            // and degre 4 gives the reverse.
            if (degre == 3)
            {
                leftEye = 2;
                rightEye = 0;
            }
            else if (degre == 4)
            {
                leftEye = 0;
                rightEye = 2;
            }
            // The first index selects the bitmap set: 0 holds the ...Left images and 1 the
            // ...Right images. For example, leftPupil at 2 with WIDEOPEN shows _100BigLeft.
            leftEyePictureBox.Image = eyeImages[0, right, leftEye];
            rightEyePictureBox.Image = eyeImages[1, left, rightEye];
        }
        /// <summary>
        /// Toggles the link state and then recomputes which pupil combos may be edited.
        /// </summary>
        private void linkedPictureBox_Click(object sender, System.EventArgs e)
        {
            setEyesLinked(!eyesAreLinked);

            updatePupilsEnabled();
        }
        private void changeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updatePupilsEnabled();
        }
        /// <summary>
        /// The left combo is editable whenever Change is checked. The right combo is editable only
        /// if the eyes are also unlinked, because linked eyes copy the left choice.
        /// </summary>
        private void updatePupilsEnabled()
        {
            leftPupil.Enabled = changeCheckBox.Checked;
            rightPupil.Enabled = !eyesAreLinked && changeCheckBox.Checked;
        }

        /// <summary>
        /// Rebuilds the blink-rate choices so they fit the current eyelid choice. Closed eyes get
        /// no single-blink options, and a one-eye-closed state keeps only the single blink of the
        /// open eye. For example, R_OPEN_L_CLOSED leaves Off, Infrequently, Normal, Frequently, 1
        /// right and No change.
        /// </summary>
        private void UpdateBlinkFrequencyCombo()
        {
            // The list holds the same BlinkStyle objects as defaultBlink, so the earlier selection
            // can be found again by reference after the rebuild whenever it survived the filter.
            object selectedItem = blinkingFrequency.SelectedItem;
            List<BlinkStyle> blinkStyles = new List<BlinkStyle>();
            blinkStyles.Add(defaultBlink[0]);
            blinkStyles.Add(defaultBlink[1]);
            blinkStyles.Add(defaultBlink[2]);
            blinkStyles.Add(defaultBlink[3]);
            // With no eyelid value, all seven rate options are offered, and "No change" is always
            // appended last.
            if (blinkingDegree != null && blinkingDegree.SelectedValue != null)
            {
                BLINKINGDEGREE degree = (BLINKINGDEGREE)blinkingDegree.SelectedValue;
                if (degree != BLINKINGDEGREE.CLOSED)
                {
                    if (degree != BLINKINGDEGREE.R_OPEN_L_CLOSED)
                    {
                        blinkStyles.Add(defaultBlink[4]);
                    }
                    if (degree != BLINKINGDEGREE.R_CLOSED_L_OPEN)
                    {
                        blinkStyles.Add(defaultBlink[5]);
                    }
                    if (degree != BLINKINGDEGREE.R_OPEN_L_CLOSED && degree != BLINKINGDEGREE.R_CLOSED_L_OPEN)
                    {
                        blinkStyles.Add(defaultBlink[6]);
                    }
                }
            }
            else
            {
                blinkStyles.Add(defaultBlink[4]);
                blinkStyles.Add(defaultBlink[5]);
                blinkStyles.Add(defaultBlink[6]);
            }
            blinkStyles.Add(defaultBlink[7]);
            blinkingFrequency.DataSource = blinkStyles;
            if (selectedItem != null)
            {
                blinkingFrequency.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Mirrors UpdateBlinkDegreeCombo's counterpart. Any single-blink rate removes Closed,
        /// BOTH1 removes both one-eye states, LEFT1 removes R_OPEN_L_CLOSED and RIGHT1 removes
        /// R_CLOSED_L_OPEN. For example, LEFT1 leaves Half open, Wide open, R closed L open and No
        /// change.
        /// </summary>
        private void UpdateBlinkDegreeCombo()
        {
            object selectedItem = blinkingDegree.SelectedItem;
            List<EyeOpenStyle> openStyles = new List<EyeOpenStyle>();
            bool hasFrequency = blinkingFrequency != null && blinkingFrequency.SelectedValue != null;
            if (hasFrequency)
            {
                BLINKINGFREQUENCY frequency = (BLINKINGFREQUENCY)blinkingFrequency.SelectedValue;
                if (frequency != BLINKINGFREQUENCY.LEFT1 && frequency != BLINKINGFREQUENCY.RIGHT1 && frequency != BLINKINGFREQUENCY.BOTH1)
                {
                    openStyles.Add(defaultOpenEye[0]);
                }
            }
            else
            {
                openStyles.Add(defaultOpenEye[0]);
            }
            openStyles.Add(defaultOpenEye[1]);
            openStyles.Add(defaultOpenEye[2]);
            if (hasFrequency)
            {
                BLINKINGFREQUENCY frequency = (BLINKINGFREQUENCY)blinkingFrequency.SelectedValue;
                if (frequency != BLINKINGFREQUENCY.BOTH1)
                {
                    if (frequency != BLINKINGFREQUENCY.LEFT1)
                    {
                        openStyles.Add(defaultOpenEye[3]);
                    }
                    if (frequency != BLINKINGFREQUENCY.RIGHT1)
                    {
                        openStyles.Add(defaultOpenEye[4]);
                    }
                }
            }
            else
            {
                openStyles.Add(defaultOpenEye[3]);
                openStyles.Add(defaultOpenEye[4]);
            }
            openStyles.Add(defaultOpenEye[5]);
            // Rebinding raises blinkingDegree's SelectedIndexChanged and so redraws the eyes. It
            // does not raise SelectionChangeCommitted, which only user changes raise, so the two
            // combos do not keep rebuilding each other.
            blinkingDegree.DataSource = openStyles;
            if (selectedItem != null)
            {
                blinkingDegree.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// A committed eyelid change only refilters the rate list. The picture is already refreshed
        /// by the SelectedIndexChanged handler.
        /// </summary>
        private void blinkingDegree_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateBlinkFrequencyCombo();
        }

        private void blinkingFrequency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateBlinkDegreeCombo();
        }

        /// <summary>
        /// Lets the base class fill elementList from the attribute string, then sets each control
        /// from those entries. Each group is parsed inside its own try, so a missing or non-numeric
        /// entry is treated as absent and selects that group's fallback.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            base.UnPackAttributes(attributes);
            try
            {
                // A value of 1 links the eyes and any other number unlinks them. A parse failure
                // leaves the current link state untouched.
                int linkedPupils = System.Int32.Parse(elementList[LINKED_PUPILS].data);
                setEyesLinked(linkedPupils == 1);
                eyesLinkedChanged = true;
            }
            catch (Exception)
            {
            }

            // The old PUPIL_SIZE key is tried before the NEW_ key. Finding either one checks
            // Change, and finding neither unchecks it and keeps 3, which maps to the medium step.
            double pupilSize = 3;
            try
            {
                pupilSize = System.Double.Parse(elementList[PUPIL_SIZE_LEFT].data);
                changeCheckBox.Checked = true;
            }
            catch (Exception)
            {
                try
                {
                    pupilSize = System.Double.Parse(elementList[NEW_PUPIL_SIZE_LEFT].data);
                    changeCheckBox.Checked = true;
                }
                catch (Exception)
                {
                    changeCheckBox.Checked = false;
                }
            }

            // Sizes are bucketed into the three steps: up to 1 gives 0, up to 3 gives 1, and above
            // 3 gives 2. For example, 2.5 gives 1 and 6 gives 2, so the "1", "3" and "6" written
            // by getAttributes read back to the same index.
            if (pupilSize <= 1)
            {
                leftPupil.SelectedIndex = 0;
            }
            else if (pupilSize <= 3)
            {
                leftPupil.SelectedIndex = 1;
            }
            else
            {
                leftPupil.SelectedIndex = 2;
            }
            // The right side is set after the left, so its stored value wins over the copy the
            // linked-eyes handler makes from the left. Its outcome also decides the final Change
            // checkbox state.
            pupilSize = 3;
            try
            {
                pupilSize = System.Double.Parse(elementList[PUPIL_SIZE_RIGHT].data);
                changeCheckBox.Checked = true;
            }
            catch (Exception)
            {
                try
                {
                    pupilSize = System.Double.Parse(elementList[NEW_PUPIL_SIZE_RIGHT].data);
                    changeCheckBox.Checked = true;
                }
                catch (Exception)
                {
                    changeCheckBox.Checked = false;
                }
            }

            if (pupilSize <= 1)
            {
                rightPupil.SelectedIndex = 0;
            }
            else if (pupilSize <= 3)
            {
                rightPupil.SelectedIndex = 1;
            }
            else
            {
                rightPupil.SelectedIndex = 2;
            }

            // The combined keys are tried first, and both must parse. An eyesOpen and half-way
            // pair that fits none of the three cases, such as 2 and 0, leaves the current
            // selection as it was.
            try
            {
                int eyesOpen = System.Int32.Parse(elementList[EYES_OPEN].data);
                int eyesHalfWayOpen = System.Int32.Parse(elementList[EYES_HALF_WAY_OPEN].data);
                blinkingDegreeChanged = true;
                if (eyesOpen <= 0 && eyesHalfWayOpen <= 0)
                {
                    blinkingDegree.SelectedValue = BLINKINGDEGREE.CLOSED;
                }
                else if (eyesOpen == 1 && eyesHalfWayOpen == 1)
                {
                    blinkingDegree.SelectedValue = BLINKINGDEGREE.OPEN50;
                }
                else if (eyesOpen == 1 && eyesHalfWayOpen <= 0)
                {
                    blinkingDegree.SelectedValue = BLINKINGDEGREE.WIDEOPEN;
                }
            }
            catch (Exception)
            {
                // Failing that, the per-eye keys are read, and the selection starts at NOCHANGE so
                // that an unmatched pair stays NOCHANGE. For example, left -1 with right 1 matches
                // no branch.
                blinkingDegree.SelectedValue = BLINKINGDEGREE.NOCHANGE;
                try
                {
                    int eyesOpenLeft = System.Int32.Parse(elementList[EYES_OPEN_LEFT].data);
                    int eyesOpenRight = System.Int32.Parse(elementList[EYES_OPEN_RIGHT].data);
                    int eyesHalfWayOpen = System.Int32.Parse(elementList[EYES_HALF_WAY_OPEN].data);
                    blinkingDegreeChanged = true;
                    // Both eyes at 0 or below give CLOSED, both at 1 give OPEN50 or WIDEOPEN
                    // depending on the half-way flag, and a 0/1 pair gives the matching one-eye
                    // state.
                    if (eyesOpenLeft <= 0 && eyesOpenRight <= 0)
                    {
                        blinkingDegree.SelectedValue = BLINKINGDEGREE.CLOSED;
                    }
                    else if (eyesOpenLeft == 1 && eyesOpenRight == 1 && eyesHalfWayOpen == 1)
                    {
                        blinkingDegree.SelectedValue = BLINKINGDEGREE.OPEN50;
                    }
                    else if (eyesOpenLeft == 1 && eyesOpenRight == 1)
                    {
                        blinkingDegree.SelectedValue = BLINKINGDEGREE.WIDEOPEN;
                    }
                    else if (eyesOpenLeft == 0 && eyesOpenRight == 1)
                    {
                        blinkingDegree.SelectedValue = BLINKINGDEGREE.R_OPEN_L_CLOSED;
                    }
                    else if (eyesOpenLeft == 1 && eyesOpenRight == 0)
                    {
                        blinkingDegree.SelectedValue = BLINKINGDEGREE.R_CLOSED_L_OPEN;
                    }
                }
                catch (Exception)
                {
                    blinkingDegree.SelectedValue = BLINKINGDEGREE.NOCHANGE;
                }
            }

            try
            {
                // The digits 0 to 6 map to OFF through BOTH1, matching the enum values. Any other
                // integer keeps the current selection, and a parse failure selects NOCHANGE.
                int freqency = System.Int32.Parse(elementList[BLINKING_FREQUENCY].data);
                blinkingFrequencyChanged = true;
                if (freqency == 0)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.OFF;
                }
                if (freqency == 1)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.INFREQUENTLY;
                }
                if (freqency == 2)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.NORMAL;
                }
                if (freqency == 3)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.FREQUENTLY;
                }
                if (freqency == 4)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.LEFT1;
                }
                if (freqency == 5)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.RIGHT1;
                }
                if (freqency == 6)
                {
                    blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.BOTH1;
                }
            }
            catch (Exception)
            {
                blinkingFrequency.SelectedValue = BLINKINGFREQUENCY.NOCHANGE;
            }
            try
            {
                // Both light flags must parse, or the combo goes to index 5 (No change). The
                // no-response flag is checked before the reduced flag, so none=1 wins over
                // reduced=1.
                int lightNormalResponse = System.Int32.Parse(elementList[RESPONSE_REDUCED].data);
                int lightZeroResponse = System.Int32.Parse(elementList[PUPIL_RESPONSE_NONE].data);
                int zeroResponseSingleEye = 0;
                try
                {
                    // TryParse does not throw on bad text and leaves zeroResponseSingleEye at 0 in
                    // that case, which then selects plain None rather than a one-eye variant.
                    System.Int32.TryParse(elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data, out zeroResponseSingleEye);
                    pupilResponseChanged = true;
                }
                catch (Exception)
                {
                    zeroResponseSingleEye = 0;
                }

                // For example, none=1 with single=2 selects index 4 (R None, L Direct only).
                // none=0 with reduced=1 selects Slow, and both flags at 0 select Normal.
                if (lightZeroResponse == 1)
                {
                    if (zeroResponseSingleEye == 1)
                    {
                        lightSensitivity.SelectedIndex = 3;
                    }
                    else if (zeroResponseSingleEye == 2)
                    {
                        lightSensitivity.SelectedIndex = 4;
                    }
                    else
                    {
                        lightSensitivity.SelectedIndex = 0;
                    }
                }
                else if (lightNormalResponse == 1)
                {
                    lightSensitivity.SelectedIndex = 2;
                }
                else
                {
                    lightSensitivity.SelectedIndex = 1;
                }
            }
            catch (Exception)
            {
                lightSensitivity.SelectedIndex = 5;
            }
            // SelectedIndexChanged only fires when a selection actually moves, so the pictures are
            // redrawn once more in case nothing changed.
            updateEyeImages(null, null);
        }
        /// <summary>
        /// Writes every control value into its elementList entry, then hands serialisation to the
        /// base class. Each branch here is the reverse of a branch in UnPackAttributes.
        /// </summary>
        public override string getAttributes()
        {
            if (eyesAreLinked)
            {
                elementList[LINKED_PUPILS].data = "1";
            }
            else
            {
                elementList[LINKED_PUPILS].data = "0";
            }
            // Only the integer NEW_ pupil keys are saved, as "1", "3" or "6" for steps 0 to 2.
            // They are flagged in use only while Change is checked.
            elementList[PUPIL_SIZE_LEFT].inUse = false;
            if (leftPupil.SelectedIndex == 0)
            {
                elementList[NEW_PUPIL_SIZE_LEFT].data = "1";
            }
            if (leftPupil.SelectedIndex == 1)
            {
                elementList[NEW_PUPIL_SIZE_LEFT].data = "3";
            }
            if (leftPupil.SelectedIndex == 2)
            {
                elementList[NEW_PUPIL_SIZE_LEFT].data = "6";
            }
            elementList[NEW_PUPIL_SIZE_LEFT].inUse = changeCheckBox.Checked;

            elementList[PUPIL_SIZE_RIGHT].inUse = false;
            if (rightPupil.SelectedIndex == 0)
            {
                elementList[NEW_PUPIL_SIZE_RIGHT].data = "1";
            }
            if (rightPupil.SelectedIndex == 1)
            {
                elementList[NEW_PUPIL_SIZE_RIGHT].data = "3";
            }
            if (rightPupil.SelectedIndex == 2)
            {
                elementList[NEW_PUPIL_SIZE_RIGHT].data = "6";
            }
            elementList[NEW_PUPIL_SIZE_RIGHT].inUse = changeCheckBox.Checked;

            // The combined EYES_OPEN key is never saved, and the eyelid state always goes out
            // through the per-eye keys. For example, R_OPEN_L_CLOSED writes left "0", right "1"
            // and half-way "0".
            elementList[EYES_OPEN].inUse = false;
            switch ((BLINKINGDEGREE)blinkingDegree.SelectedValue)
            {
                case BLINKINGDEGREE.CLOSED:
                    {
                        elementList[EYES_OPEN_LEFT].data = "0";
                        elementList[EYES_OPEN_RIGHT].data = "0";
                        elementList[EYES_HALF_WAY_OPEN].data = "0";
                        break;
                    }
                case BLINKINGDEGREE.OPEN50:
                    {
                        elementList[EYES_OPEN_LEFT].data = "1";
                        elementList[EYES_OPEN_RIGHT].data = "1";
                        elementList[EYES_HALF_WAY_OPEN].data = "1";
                        break;
                    }
                case BLINKINGDEGREE.WIDEOPEN:
                    {
                        elementList[EYES_OPEN_LEFT].data = "1";
                        elementList[EYES_OPEN_RIGHT].data = "1";
                        elementList[EYES_HALF_WAY_OPEN].data = "0";
                        break;
                    }
                case BLINKINGDEGREE.R_OPEN_L_CLOSED:
                    {
                        elementList[EYES_OPEN_LEFT].data = "0";
                        elementList[EYES_OPEN_RIGHT].data = "1";
                        elementList[EYES_HALF_WAY_OPEN].data = "0";
                        break;
                    }
                case BLINKINGDEGREE.R_CLOSED_L_OPEN:
                    {
                        elementList[EYES_OPEN_LEFT].data = "1";
                        elementList[EYES_OPEN_RIGHT].data = "0";
                        elementList[EYES_HALF_WAY_OPEN].data = "0";
                        break;
                    }
                // NOCHANGE reaches this default, which marks the three eyelid keys as unused.
                default:
                    {
                        elementList[EYES_OPEN_LEFT].inUse = false;
                        elementList[EYES_OPEN_RIGHT].inUse = false;
                        elementList[EYES_HALF_WAY_OPEN].inUse = false;
                        break;
                    }
            };

            // Stores the enum value as a single digit, and NOCHANGE marks the key unused.
            switch ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue)
            {
                case BLINKINGFREQUENCY.OFF:
                    {
                        elementList[BLINKING_FREQUENCY].data = "0";
                        break;
                    }
                case BLINKINGFREQUENCY.INFREQUENTLY:
                    {
                        elementList[BLINKING_FREQUENCY].data = "1";
                        break;
                    }
                case BLINKINGFREQUENCY.NORMAL:
                    {
                        elementList[BLINKING_FREQUENCY].data = "2";
                        break;
                    }
                case BLINKINGFREQUENCY.FREQUENTLY:
                    {
                        elementList[BLINKING_FREQUENCY].data = "3";
                        break;
                    }
                case BLINKINGFREQUENCY.LEFT1:
                    {
                        elementList[BLINKING_FREQUENCY].data = "4";
                        break;
                    }
                case BLINKINGFREQUENCY.RIGHT1:
                    {
                        elementList[BLINKING_FREQUENCY].data = "5";
                        break;
                    }
                case BLINKINGFREQUENCY.BOTH1:
                    {
                        elementList[BLINKING_FREQUENCY].data = "6";
                        break;
                    }
                default:
                    {
                        elementList[BLINKING_FREQUENCY].inUse = false;
                        break;
                    }
            };
            // The cast works because lightSensitivity items follow RESPONSE order. Each case
            // writes the three flags that UnPackAttributes decodes back to the same index; for
            // example, LNORMAL_RNONE writes 1, 0 and 2.
            switch ((RESPONSE)lightSensitivity.SelectedIndex)
            {
                case RESPONSE.NONE:
                    {
                        elementList[PUPIL_RESPONSE_NONE].data = "1";
                        elementList[RESPONSE_REDUCED].data = "0";
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data = "0";
                        break;
                    }
                case RESPONSE.NORMAL:
                    {
                        elementList[PUPIL_RESPONSE_NONE].data = "0";
                        elementList[RESPONSE_REDUCED].data = "0";
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data = "0";
                        break;
                    }
                case RESPONSE.SLOW:
                    {
                        elementList[PUPIL_RESPONSE_NONE].data = "0";
                        elementList[RESPONSE_REDUCED].data = "1";
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data = "0";
                        break;
                    }
                case RESPONSE.RNORMAL_LNONE:
                    {
                        elementList[PUPIL_RESPONSE_NONE].data = "1";
                        elementList[RESPONSE_REDUCED].data = "0";
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data = "1";
                        break;
                    }
                case RESPONSE.LNORMAL_RNONE:
                    {
                        elementList[PUPIL_RESPONSE_NONE].data = "1";
                        elementList[RESPONSE_REDUCED].data = "0";
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].data = "2";
                        break;
                    }
                default:
                    {
                        elementList[PUPIL_RESPONSE_NONE].inUse = false;
                        elementList[RESPONSE_REDUCED].inUse = false;
                        elementList[NO_PUPIL_RESPONSE_SINGLE_EYE].inUse = false;
                        break;
                    }
            };
            return base.getAttributes();
        }


        /// <summary>
        /// An immutable value-and-label pair that the blink-rate combo binds to through the Value
        /// and Text property names.
        /// </summary>
        private class BlinkStyle
        {
            private BLINKINGFREQUENCY value;
            private string text;
            public BlinkStyle(BLINKINGFREQUENCY value, string text)
            {
                this.value = value;
                this.text = text;
            }
            public BLINKINGFREQUENCY Value
            {
                get
                {
                    return value;
                }
            }

            public string Text
            {
                get
                {
                    return text;
                }
            }
        }
        /// <summary>
        /// The eyelid counterpart of BlinkStyle, bound the same way through Value and Text.
        /// </summary>
        private class EyeOpenStyle
        {
            private BLINKINGDEGREE value;
            private string text;
            public EyeOpenStyle(BLINKINGDEGREE value, string text)
            {
                this.value = value;
                this.text = text;
            }

            public BLINKINGDEGREE Value
            {
                get
                {
                    return this.value;
                }
            }

            public string Text
            {
                get
                {
                    return this.text;
                }
            }
        }

        /// <summary>
        /// Adds unified single-value responses to responseGroup, each filled right after it is
        /// obtained from Unified.getSingleValueResponse. Pupil sizes are written only when Change
        /// is checked. Eyelids, blink rate and pupil response are written only when their changed
        /// flag was set while loading.
        /// </summary>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            if (changeCheckBox.Checked)
            {
                SingleValueResponseType pupilSize = Unified.getSingleValueResponse(responseGroup);
                // leftPupil holds the right pupil (its key is docOverridePupilSizeRight), so the
                // unified right entry comes from leftPupil and the left entry from rightPupil.
                pupilSize.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Right_Smart_PID01);

                // Steps 0, 1 and 2 map to Small, Normal and Large.
                if (leftPupil.SelectedIndex == 0)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Small);
                }
                if (leftPupil.SelectedIndex == 1)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Normal);
                }
                if (leftPupil.SelectedIndex == 2)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Large);
                }

                pupilSize = Unified.getSingleValueResponse(responseGroup);
                pupilSize.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Left_Smart_PID01);
                if (rightPupil.SelectedIndex == 0)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Small);
                }
                if (rightPupil.SelectedIndex == 1)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Normal);
                }
                if (rightPupil.SelectedIndex == 2)
                {
                    pupilSize.NewValue = Unified.toUnifiedString(EyePupilSizeEnum.Large);
                }
            }
            // The switch has no NOCHANGE case, so that choice leaves NewValue as it came from
            // getSingleValueResponse. The same holds for the two switches below.
            if (blinkingDegreeChanged)
            {
                SingleValueResponseType eyelids = Unified.getSingleValueResponse(responseGroup);
                eyelids.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Smart_Eyelid_Status_SID138);
                switch ((BLINKINGDEGREE)blinkingDegree.SelectedValue)
                {
                    case BLINKINGDEGREE.CLOSED:
                        eyelids.NewValue = Unified.toUnifiedString(EyelidStatusEnum.Closed);
                        break;
                    case BLINKINGDEGREE.OPEN50:
                        eyelids.NewValue = Unified.toUnifiedString(EyelidStatusEnum.Half_Open);
                        break;
                    case BLINKINGDEGREE.WIDEOPEN:
                        eyelids.NewValue = Unified.toUnifiedString(EyelidStatusEnum.Open);
                        break;
                    // R_OPEN_L_CLOSED is sent as LClosed and R_CLOSED_L_OPEN as RClosed.
                    case BLINKINGDEGREE.R_OPEN_L_CLOSED:
                        eyelids.NewValue = Unified.toUnifiedString(EyelidStatusEnum.LClosed);
                        break;
                    case BLINKINGDEGREE.R_CLOSED_L_OPEN:
                        eyelids.NewValue = Unified.toUnifiedString(EyelidStatusEnum.RClosed);
                        break;
                }
            }
            if (blinkingFrequencyChanged)
            {
                SingleValueResponseType blinkRate = Unified.getSingleValueResponse(responseGroup);
                blinkRate.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Smart_Blink_Rate_SID139);
                switch ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue)
                {
                    case BLINKINGFREQUENCY.OFF:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.Off);
                        break;
                    case BLINKINGFREQUENCY.INFREQUENTLY:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.Rare);
                        break;
                    case BLINKINGFREQUENCY.NORMAL:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.Normal);
                        break;
                    case BLINKINGFREQUENCY.FREQUENTLY:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.Frequent);
                        break;
                    case BLINKINGFREQUENCY.LEFT1:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.One_Left);
                        break;
                    case BLINKINGFREQUENCY.RIGHT1:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.One_Right);
                        break;
                    case BLINKINGFREQUENCY.BOTH1:
                        blinkRate.NewValue = Unified.toUnifiedString(EyeBlinkRateEnum.One_Both);
                        break;
                }
            }
            if (pupilResponseChanged)
            {
                // This local shadows the combo field of the same name, so the switch below reads
                // the combo through this.
                SingleValueResponseType lightSensitivity = Unified.getSingleValueResponse(responseGroup);
                lightSensitivity.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Smart_Pupil_Response_SID140);
                switch ((RESPONSE)this.lightSensitivity.SelectedIndex)
                {
                    case RESPONSE.NONE:
                        lightSensitivity.NewValue = Unified.toUnifiedString(EyeLightSensitivityEnum.None);
                        break;
                    case RESPONSE.NORMAL:
                        lightSensitivity.NewValue = Unified.toUnifiedString(EyeLightSensitivityEnum.Normal);
                        break;
                    case RESPONSE.SLOW:
                        lightSensitivity.NewValue = Unified.toUnifiedString(EyeLightSensitivityEnum.Slow);
                        break;
                    case RESPONSE.RNORMAL_LNONE:
                        lightSensitivity.NewValue = Unified.toUnifiedString(EyeLightSensitivityEnum.Right_Normal_Left_None);
                        break;
                    case RESPONSE.LNORMAL_RNONE:
                        lightSensitivity.NewValue = Unified.toUnifiedString(EyeLightSensitivityEnum.Right_None_Left_Normal);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a translated one-line summary in which every part ends with "§  ". It returns an
        /// empty string if nothing beyond the "Eyes" heading was added, and "No change" selections
        /// add nothing.
        /// </summary>
        public override string getIdentification()
        {
            string attrib = Params.resTranslate("Eyes") + "§  ";
            string defaultVal = attrib;
            if (changeCheckBox.Checked)
            {
                // leftPupil is labelled "Right pupil size" and rightPupil "Left pupil size", the
                // same pairing as the unified output.
                if (leftPupil.SelectedIndex == 0)
                {
                    attrib += Params.resTranslate("Right pupil size") + ": " + Params.resTranslate("Small") + "§  ";
                }
                if (leftPupil.SelectedIndex == 1)
                {
                    attrib += Params.resTranslate("Right pupil size") + ": " + Params.resTranslate("Medium") + "§  ";
                }
                if (leftPupil.SelectedIndex == 2)
                {
                    attrib += Params.resTranslate("Right pupil size") + ": " + Params.resTranslate("Big") + "§  ";
                }
                if (rightPupil.SelectedIndex == 0)
                {
                    attrib += Params.resTranslate("Left pupil size") + ": " + Params.resTranslate("Small") + "§  ";
                }
                if (rightPupil.SelectedIndex == 1)
                {
                    attrib += Params.resTranslate("Left pupil size") + ": " + Params.resTranslate("Medium") + "§  ";
                }
                if (rightPupil.SelectedIndex == 2)
                {
                    attrib += Params.resTranslate("Left pupil size") + ": " + Params.resTranslate("Big") + "§  ";
                }
            }

            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue == BLINKINGDEGREE.CLOSED)
            {
                attrib += Params.resTranslate("Eyes closed") + "§  ";
            }
            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue == BLINKINGDEGREE.OPEN50)
            {
                attrib += Params.resTranslate("Eyes half open") + "§  ";
            }
            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue == BLINKINGDEGREE.WIDEOPEN)
            {
                attrib += Params.resTranslate("Eyes wide open") + "§  ";
            }
            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue == BLINKINGDEGREE.R_OPEN_L_CLOSED)
            {
                attrib += Params.resTranslate("R open, L closed") + "§  ";
            }
            if ((BLINKINGDEGREE)blinkingDegree.SelectedValue == BLINKINGDEGREE.R_CLOSED_L_OPEN)
            {
                attrib += Params.resTranslate("R closed, L open") + "§  ";
            }

            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.INFREQUENTLY)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("Infrequently") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.NORMAL)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("Normal") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.FREQUENTLY)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("Frequently") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.LEFT1)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("1 left") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.RIGHT1)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("1 right") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.BOTH1)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("1 both") + "§  ";
            }
            if ((BLINKINGFREQUENCY)blinkingFrequency.SelectedValue == BLINKINGFREQUENCY.OFF)
            {
                attrib += Params.resTranslate("Blinking speed") + ": " + Params.resTranslate("Off") + "§  ";
            }

            if (lightSensitivity.SelectedIndex == 0)
            {
                attrib += Params.resTranslate("Pupil response") + ": " + Params.resTranslate("None") + "§  ";
            }
            if (lightSensitivity.SelectedIndex == 1)
            {
                attrib += Params.resTranslate("Pupil response") + ": " + Params.resTranslate("Normal") + "§  ";
            }
            if (lightSensitivity.SelectedIndex == 2)
            {
                attrib += Params.resTranslate("Pupil response") + ": " + Params.resTranslate("Slow") + "§  ";
            }
            if (lightSensitivity.SelectedIndex == 3)
            {
                attrib += Params.resTranslate("Pupil response") + ": " + Params.resTranslate("R Direct only, L None") + "§  ";
            }
            if (lightSensitivity.SelectedIndex == 4)
            {
                attrib += Params.resTranslate("Pupil response") + ": " + Params.resTranslate("R None, L Direct only") + "§  ";
            }
            // When parts exist, only the two trailing spaces are removed. For example, "Eyes§
            // Eyes closed§  " becomes "Eyes§  Eyes closed§".
            if (attrib == defaultVal)
            {
                return "";
            }
            else
            {
                if (attrib.EndsWith("§  "))
                {
                    attrib = attrib.Substring(0, attrib.Length - 2);
                }
                return attrib;
            }

        }

        /// <summary>
        /// Owns the pupil ImageList created in the constructor and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ImageComboBox.ImageComboBox leftPupil;
        private System.Windows.Forms.ComboBox blinkingDegree;
        private ImageComboBox.ImageComboBox rightPupil;
        private System.Windows.Forms.PictureBox linkedPictureBox;
        private System.Windows.Forms.ComboBox lightSensitivity;
        private System.Windows.Forms.ComboBox blinkingFrequency;
        private PictureBox leftEyePictureBox;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox rightEyePictureBox;
        private CheckBox changeCheckBox;
        /// <summary>
        /// Disposing components also disposes the pupil ImageList, which was registered with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and places the controls and wires the events. Both pupil combos start disabled,
        /// and leftPupil gets the linked-copy handler. rightPupil and blinkingDegree
        /// SelectedIndexChanged go to updateEyeImages, and the two blink combos refilter each other
        /// on SelectionChangeCommitted.
        /// </summary>
        private void InitializeComponent()
        {
            this.leftPupil = new ImageComboBox.ImageComboBox();
            this.rightPupil = new ImageComboBox.ImageComboBox();
            this.blinkingDegree = new System.Windows.Forms.ComboBox();
            this.blinkingFrequency = new System.Windows.Forms.ComboBox();
            this.lightSensitivity = new System.Windows.Forms.ComboBox();
            this.rightEyePictureBox = new System.Windows.Forms.PictureBox();
            this.leftEyePictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.linkedPictureBox = new System.Windows.Forms.PictureBox();
            this.changeCheckBox = new System.Windows.Forms.CheckBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightEyePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftEyePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.changeCheckBox);
            this.contentPanel.Controls.Add(this.rightEyePictureBox);
            this.contentPanel.Controls.Add(this.leftEyePictureBox);
            this.contentPanel.Controls.Add(this.pictureBox3);
            this.contentPanel.Controls.Add(this.pictureBox2);
            this.contentPanel.Controls.Add(this.lightSensitivity);
            this.contentPanel.Controls.Add(this.blinkingFrequency);
            this.contentPanel.Controls.Add(this.linkedPictureBox);
            this.contentPanel.Controls.Add(this.blinkingDegree);
            this.contentPanel.Controls.Add(this.rightPupil);
            this.contentPanel.Controls.Add(this.leftPupil);
            this.contentPanel.Size = new System.Drawing.Size(541, 246);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Size = new System.Drawing.Size(541, 104);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(57, 0);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Size = new System.Drawing.Size(181, 29);
            this.theCancelButton.Location = new System.Drawing.Point(121, 4);
            // 
            // leftPupil
            // 
            this.leftPupil.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.leftPupil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftPupil.Enabled = false;
            this.leftPupil.FormattingEnabled = true;
            this.leftPupil.ImageList = null;
            this.leftPupil.Indent = 0;
            this.leftPupil.ItemHeight = 15;
            this.leftPupil.Location = new System.Drawing.Point(152, 11);
            this.leftPupil.Name = "leftPupil";
            this.leftPupil.Size = new System.Drawing.Size(61, 21);
            this.leftPupil.TabIndex = 0;
            this.leftPupil.SelectedIndexChanged += new System.EventHandler(leftPupil_SelectedIndexChanged);
            // 
            // rightPupil
            // 
            this.rightPupil.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.rightPupil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightPupil.Enabled = false;
            this.rightPupil.FormattingEnabled = true;
            this.rightPupil.ImageList = null;
            this.rightPupil.Indent = 0;
            this.rightPupil.ItemHeight = 15;
            this.rightPupil.Location = new System.Drawing.Point(229, 12);
            this.rightPupil.Name = "rightPupil";
            this.rightPupil.Size = new System.Drawing.Size(60, 21);
            this.rightPupil.TabIndex = 0;
            this.rightPupil.SelectedIndexChanged += new System.EventHandler(updateEyeImages);
            // 
            // blinkingDegree
            // 
            this.blinkingDegree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.blinkingDegree.FormattingEnabled = true;
            this.blinkingDegree.Location = new System.Drawing.Point(152, 39);
            this.blinkingDegree.Name = "blinkingDegree";
            this.blinkingDegree.Size = new System.Drawing.Size(137, 22);
            this.blinkingDegree.TabIndex = 1;
            this.blinkingDegree.SelectionChangeCommitted += blinkingDegree_SelectionChangeCommitted;
            this.blinkingDegree.SelectedIndexChanged += new System.EventHandler(updateEyeImages);
            // 
            // blinkingFrequency
            // 
            this.blinkingFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.blinkingFrequency.FormattingEnabled = true;
            this.blinkingFrequency.Location = new System.Drawing.Point(408, 12);
            this.blinkingFrequency.Name = "blinkingFrequency";
            this.blinkingFrequency.Size = new System.Drawing.Size(121, 22);
            this.blinkingFrequency.TabIndex = 3;
            blinkingFrequency.SelectionChangeCommitted += blinkingFrequency_SelectionChangeCommitted;
            // 
            // lightSensitivity
            // 
            this.lightSensitivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lightSensitivity.FormattingEnabled = true;
            this.lightSensitivity.Location = new System.Drawing.Point(408, 41);
            this.lightSensitivity.Name = "lightSensitivity";
            this.lightSensitivity.Size = new System.Drawing.Size(121, 22);
            this.lightSensitivity.TabIndex = 3;
            // 
            // rightEyePictureBox
            // 
            this.rightEyePictureBox.Image = global::SimMan.Properties.Resources._100BigPupilsRight;
            this.rightEyePictureBox.Location = new System.Drawing.Point(73, 12);
            this.rightEyePictureBox.Name = "rightEyePictureBox";
            this.rightEyePictureBox.Size = new System.Drawing.Size(63, 48);
            this.rightEyePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.rightEyePictureBox.TabIndex = 5;
            this.rightEyePictureBox.TabStop = false;
            // 
            // leftEyePictureBox
            // 
            this.leftEyePictureBox.Image = global::SimMan.Properties.Resources._100BigPupilsLeft;
            this.leftEyePictureBox.Location = new System.Drawing.Point(11, 12);
            this.leftEyePictureBox.Name = "leftEyePictureBox";
            this.leftEyePictureBox.Size = new System.Drawing.Size(63, 48);
            this.leftEyePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.leftEyePictureBox.TabIndex = 5;
            this.leftEyePictureBox.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::SimMan.Properties.Resources.pupil_response;
            this.pictureBox3.Location = new System.Drawing.Point(379, 40);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(23, 22);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 4;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::SimMan.Properties.Resources.blinking;
            this.pictureBox2.Location = new System.Drawing.Point(379, 13);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(23, 26);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // linkedPictureBox
            // 
            this.linkedPictureBox.Image = global::SimMan.Properties.Resources.link;
            this.linkedPictureBox.Location = new System.Drawing.Point(211, 12);
            this.linkedPictureBox.Name = "linkedPictureBox";
            this.linkedPictureBox.Size = new System.Drawing.Size(17, 20);
            this.linkedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.linkedPictureBox.TabIndex = 2;
            this.linkedPictureBox.TabStop = false;
            this.linkedPictureBox.Click += new System.EventHandler(this.linkedPictureBox_Click);
            // 
            // changeCheckBox
            // 
            this.changeCheckBox.AutoSize = true;
            this.changeCheckBox.Location = new System.Drawing.Point(295, 14);
            this.changeCheckBox.Name = "changeCheckBox";
            this.changeCheckBox.Size = new System.Drawing.Size(85, 18);
            this.changeCheckBox.TabIndex = 6;
            this.changeCheckBox.Text = "<Change>";
            this.changeCheckBox.UseVisualStyleBackColor = true;
            this.changeCheckBox.CheckedChanged += new System.EventHandler(this.changeCheckBox_CheckedChanged);
            // 
            // EyesAction
            // 
            this.ClientSize = new System.Drawing.Size(541, 350);
            this.Name = "EyesAction";
            this.Text = "<Eyes>";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightEyePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftEyePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Starts true. linkedPictureBox_Click flips it, and it decides whether the left pupil
        /// choice is copied to the right.
        /// </summary>
        private bool eyesAreLinked = true;

        /// <summary>
        /// Indexed as [set 0 or 1, pupil step 0 to 2, eyelid 0 closed, 1 or 2 open], filled by
        /// initImages.
        /// </summary>
        private Bitmap[,,] eyeImages;
        private Bitmap[] linkedImages;
        private System.Windows.Forms.ImageList pupilImages;
        /// <summary>
        /// Full option lists in enum order. The filter methods build narrower lists from these same
        /// objects, so selections can be matched by reference.
        /// </summary>
        private System.Collections.Generic.List<BlinkStyle> defaultBlink;
        private System.Collections.Generic.List<EyeOpenStyle> defaultOpenEye;
        private bool eyesLinkedChanged = false;
        /// <summary>
        /// These flags are set only by UnPackAttributes when the matching stored values parse, and
        /// they gate the eyelid, blink-rate and pupil-response output of writeToUnifiedFormat.
        /// </summary>
        private bool blinkingDegreeChanged = false;
        private bool blinkingFrequencyChanged = false;
        private bool pupilResponseChanged = false;

        //Model variables
        private const string PUPIL_RESPONSE_NONE = "overrideNoPupilResponse";
        private const string RESPONSE_REDUCED = "reducedPapillaeSpeedMode";
        private const string NO_PUPIL_RESPONSE_SINGLE_EYE = "overrideNoPupilResponseSingleEye";
        /// <summary>
        /// Each PUPIL_SIZE_LEFT and NEW_PUPIL_SIZE_LEFT constant holds the key whose text ends in
        /// Right, and the RIGHT constants hold the keys ending in Left. leftPupil is therefore
        /// saved and loaded under the ...Right keys.
        /// </summary>
        private const string PUPIL_SIZE_LEFT = "overridePupilSizeRight";
        private const string PUPIL_SIZE_RIGHT = "overridePupilSizeLeft";
        private const string NEW_PUPIL_SIZE_LEFT = "docOverridePupilSizeRight";
        private const string NEW_PUPIL_SIZE_RIGHT = "docOverridePupilSizeLeft";
        private const string EYES_OPEN = "overrideOpenEyes";
        private const string EYES_OPEN_LEFT = "overrideOpenEyesLeft";
        private const string EYES_OPEN_RIGHT = "overrideOpenEyesRight";
        private const string EYES_HALF_WAY_OPEN = "overrideHalfWayOpen";
        /// <summary>
        /// The value stored under this key is the BLINKINGFREQUENCY number 0 to 6.
        /// </summary>
        private const string BLINKING_FREQUENCY = "blinkingFrequenzy";
        private const string LINKED_PUPILS = "SAPS_linkedPupils";
    }
}
