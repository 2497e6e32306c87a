/*
 * A dialog form for editing the sound presets of one type: heart, both lungs, left lung, right
 * lung or bowel. The constructor builds a tab control and adds one tab for each preset of that
 * type held by the soundPresetManager singleton. Each tab is a scrolling panel with a name row,
 * then one row per body area holding a sound combo box and a volume combo box, both data-bound to
 * properties of the preset object. The field currentHeight is the running vertical position for
 * these rows. createGUIComponent resets it for each tab, and the populate methods and
 * finishGUIComponent advance it. Save asks the manager to write every preset to file, while the
 * default buttons reset presets through the manager and rebuild all tabs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElteNo;


namespace SimMan
{
    public class soundEditPreset : System.Windows.Forms.Form
    {    
        #region Variables
        /// <summary>
        /// Preset type this dialog edits. It picks the window title, the populate method and which
        /// presets from the manager get a tab.
        /// </summary>
        private soundPreset.type                currentType;
        /// <summary>
        /// Amount added to each RGB channel of BackColor to get the bottom colour of the painted
        /// gradient.
        /// </summary>
        private int                             colorChange     = 30;
        /// <summary>
        /// Horizontal margin around the tab control. It is used twice in each width sum, together
        /// with a further 8 pixels.
        /// </summary>
        private int                             xOff            = 16;
        private int                             yOff            = 16;
        /// <summary>
        /// Subtracted from the tab control height in both sizing paths. Nothing in this class
        /// assigns it, so it holds 0.
        /// </summary>
        private int                             extra;
        /// <summary>
        /// Running y position where the next control goes inside the tab panel being built. It is
        /// shared by createGUIComponent, addPresetInfo, the populate methods and
        /// finishGUIComponent.
        /// </summary>
        private int                             currentHeight;

        private float                           tabFontSize     = 9;
        /// <summary>
        /// Passed to BaseTabControl.addTab together with tabFontSize for every tab.
        /// </summary>
        private int                             tabLength       = 14;


        private int                             spaceAfterName  = 7;
        private int                             spaceBetween    = 5;
        private int                             spaceBeforeButton = 12;
        private int                             xOffset         = 10;


        private int                             fontSize        = 8;
        /// <summary>
        /// Each row control is this much narrower than the tab control. With a 522 pixel tab
        /// control, for example, rows are 472 wide.
        /// </summary>
        private int                             widthOffset     = 50;
        #endregion

        #region Strings
        /// <summary>
        /// Translated area captions, filled by GUITranslation. The populate methods read them, so
        /// GUITranslation must run before any populate call.
        /// </summary>
        private string aorticString;
        private string pulmonaryString;
        private string tricuspidString;
        private string mitralString;
        private string bowelString;

        private string anteriorString;
        private string posteriorString;

        private string rightUpperLobeString;
        private string rightMiddleLobeString;
        private string rightLowerLobeString;
        private string leftUpperLobeString;
        private string leftLowerLobeString;
        #endregion

        #region Constructor
        /// <summary>
        /// Steps run in order: InitializeComponent creates containerPanelTop and the buttons, which
        /// createCustomTabControl and GUITranslation need. The area strings must exist before
        /// populating, and tabs must exist before one is activated and resized.
        /// </summary>
        public soundEditPreset(System.Drawing.Color backGroundColor, soundPreset.type _type)
        {
            currentType = _type;
            InitializeComponent();
            createCustomTabControl();
            BackColor = backGroundColor;

            Font = Params.defaultFont;
            // Sets Text to a general resource title. The switch below replaces it for each of the
            // five handled types, so the general title remains only for any other type value.
            GUITranslation();

            switch(currentType)
            {
                case soundPreset.type.HEART:
                    Text = Params.resTranslate("Heart speaker presets");
                    populateHeart();
                    break;
                case soundPreset.type.LUNGS:
                    Text = Params.resTranslate("Lungs speaker presets");
                    populateLungs();
                    break;
                case soundPreset.type.LEFTLUNG:
                    Text = Params.resTranslate("Left lung speaker presets");
                    populateLeftLung();
                    break;
                case soundPreset.type.RIGHTLUNG:
                    Text = Params.resTranslate("Right lung speaker presets");
                    populateRightLung();
                    break;
                case soundPreset.type.BOWEL:
                    Text = Params.resTranslate("Bowel speaker presets");
                    populateBowel();
                    break;
            }
            // Selects the first tab. Index 0 refers to the first preset of currentType in the
            // manager's list.
            customTabControl.setActiveTabIndex(0);

            // Fits the new tab control to containerPanelTop, replacing the size
            // createCustomTabControl took from the form's own dimensions.
            resizeTabControl();
        }
        #endregion

        #region Misc
        /// <summary>
        /// Loads the translated window title, area captions and bottom button texts. The designer's
        /// hard-coded button texts are overwritten here.
        /// </summary>
        private void GUITranslation()
        {
            Text = SimMan.midero_common_scenario_files.myResources.SoundEditPresetsTitle;

            aorticString = Params.resTranslate("Aortic area:");
            pulmonaryString = Params.resTranslate("Pulmonary area:");
            tricuspidString = Params.resTranslate("Tricuspid area:");
            mitralString = Params.resTranslate("Mitral area:");
            bowelString = Params.resTranslate("Bowel:");
            anteriorString = Params.resTranslate("Anterior");
            posteriorString = Params.resTranslate("Posterior");
            rightUpperLobeString = Params.resTranslate("Right Upper Lobe:");
            rightMiddleLobeString = Params.resTranslate("Right Middle Lobe:");
            rightLowerLobeString = Params.resTranslate("Right Lower Lobe:");
            leftUpperLobeString = Params.resTranslate("Left Upper Lobe:");
            leftLowerLobeString = Params.resTranslate("Left Lower Lobe:");
            

            this.loadDefaultButton.Text = SimMan.midero_common_scenario_files.myResources.LoadDefaultSoundEditPresets;
            this.saveButton.Text = SimMan.midero_common_scenario_files.myResources.Save;
            this.cancelButton.Text = SimMan.midero_common_scenario_files.myResources.labelCancelText;
        }

        /// <summary>
        /// Creates a fresh tab control with gray gradient styling and places it in
        /// containerPanelTop. It is called once from the constructor and again after each default
        /// reset, when the old control has been disposed. Its size comes from the form's Width and
        /// Height minus the margins. For example, a 578 pixel wide form gives 578 - 32 - 8 = 538.
        /// </summary>
        private void createCustomTabControl()
        {
            customTabControl = new BaseTabControl();
            customTabControl.ActiveColor = System.Drawing.Color.LightGray;
            customTabControl.EndGradientColor = System.Drawing.Color.Gray;
            customTabControl.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            customTabControl.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            customTabControl.Location = new System.Drawing.Point(xOff, yOff);
            customTabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            customTabControl.Name = "customTabControl";
            customTabControl.PassiveColor = System.Drawing.Color.Gray;
            customTabControl.Size = new System.Drawing.Size(this.Width - 2 * xOff - 8, this.Height - 2 * yOff - extra);
            customTabControl.StartGradientColor = System.Drawing.Color.LightGray;
            customTabControl.TabIndex = 1;
            containerPanelTop.Controls.Add(customTabControl);
        }

        /// <summary>
        /// Maps a volume step to its display text. -1 gives the translated "NoChange", steps 0 to
        /// 10 give ten times the step as a percentage (7 gives "70%"), and any other value gives an
        /// empty string. These texts are the items of the volume combo box, so percentToInt must be
        /// able to parse them back.
        /// </summary>
        private string getVolumeString(int volumeInt)
        {
            switch (volumeInt)
            {
                case -1:
                    return Params.resTranslate("NoChange");
                case 0:
                    return "0%";
                case 1:
                    return "10%";
                case 2:
                    return "20%";
                case 3:
                    return "30%";
                case 4:
                    return "40%";
                case 5:
                    return "50%";
                case 6:
                    return "60%";
                case 7:
                    return "70%";
                case 8:
                    return "80%";
                case 9:
                    return "90%";
                case 10:
                    return "100%";
                default:
                    return "";
            }
        }

        #endregion

        #region Create panels

        /// <summary>
        /// Pairs a translated display name with the untranslated sound identifier. The combo box
        /// shows Name but binds and stores Value, so the preset keeps the identifier whatever the
        /// UI language.
        /// </summary>
        private class NamedString
        {
            public NamedString(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; set; }

            public string Value { get; set; }

            /// <summary>
            /// Returning Name lets the combo box show the translated text even where it falls back
            /// to ToString.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Starts a new tab page. It resets currentHeight to 0, creates a filling, vertically
        /// scrolling panel, and puts the preset name row at the top. currentHeight ends below that
        /// row plus spaceAfterName. The panel is returned for addPresetInfo and finishGUIComponent
        /// to extend.
        /// </summary>
        private Panel createGUIComponent(soundPreset preset)
        {
            currentHeight = 0;

            Panel newPanel = new System.Windows.Forms.Panel()
            {
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                AutoScroll = true,
                HorizontalScroll =
                {
                    Enabled = false
                }
            };

            
            soundPresetComponentName component = new soundPresetComponentName(new Font(Font.FontFamily, fontSize, FontStyle.Regular));
            newPanel.Controls.Add(component);

            component.Location = new System.Drawing.Point(xOffset, currentHeight);
            component.Width = customTabControl.Width - widthOffset;
            currentHeight += component.Height + spaceAfterName;
            
            // Binds the label text to the preset's "Name" property. finishGUIComponent later links
            // this same label to the tab caption.
            component.NameLabel.DataBindings.Add("Text", preset, "Name");


            // Sets the label directly from presetName as well as through the binding above.
            component.NameLabel.Text = preset.presetName;

            return newPanel;
        }

        /// <summary>
        /// Appends one area row to newPanel at currentHeight and advances currentHeight by the row
        /// height plus spaceBetween. bindingSound and bindingVolume must name public properties of
        /// the preset, because data binding resolves them by name. name and volume are the current
        /// values of those properties. The same panel is returned so the callers can chain the
        /// calls.
        /// </summary>
        private Panel addPresetInfo(soundPreset preset, int volume, string name, string areaLabel, string bindingSound, string bindingVolume, System.Collections.ArrayList availableSounds, Panel newPanel)
        {
            soundPresetComponent component = new soundPresetComponent(areaLabel, new Font(Font.FontFamily,fontSize, FontStyle.Regular));
            newPanel.Controls.Add(component);
            
            component.Location = new System.Drawing.Point(xOffset, currentHeight);
            component.Width = customTabControl.Width - widthOffset;
            currentHeight += component.Height + spaceBetween;

            // DropDownList stops free typing, so the bound value can only be one of the listed
            // sound identifiers.
            component.AreaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
           
            // Keeps the bound property name and its preset with the combo box.
            component.AreaComboBox.Tag = new KeyValuePair<string, soundPreset>(bindingSound, preset);

            int index = 0;
            int selectedIndex = 0;

            var availableSoundNamesAndValues = new List<NamedString>();
            // Builds one display and value pair per available sound, keeping the order of the
            // manager's list.
            foreach (string sound in availableSounds)
            {
                var namedString = new NamedString(Params.resTranslate(sound), sound);
                availableSoundNamesAndValues.Add(namedString);

                if (sound == name)
                    selectedIndex = index;

                index++;
            }
            component.AreaComboBox.DataSource = availableSoundNamesAndValues;
            component.AreaComboBox.ValueMember = "Value";
            component.AreaComboBox.DisplayMember = "Name";
            // Selects the entry whose identifier equals the preset's current sound. The binding
            // added next then writes each later selection back into that property.
            component.AreaComboBox.SelectedValue = name;
            component.AreaComboBox.DataBindings.Add("SelectedValue", preset, bindingSound);

            index = 0;
            selectedIndex = 0;

            // Fills the volume list with one item per step from the manager's minVolume to
            // maxVolume. Item positions count from minVolume, so when the preset's volume lies in
            // that range its item sits at index volume - minVolume. If it lies outside the range,
            // selectedIndex stays 0 and the first item is selected.
            for (int i = soundPresetManager.@get().minVolume; i <= soundPresetManager.@get().maxVolume; i++)
            {
                component.VolumeComboBox.Items.Add(getVolumeString(i));
                if (i == volume)
                {
                    selectedIndex = index;
                }
                index++;


            }

            // The percentage sign is not databindable, so custom Format and Parse functions are used
            Binding b = new Binding("Text", preset, bindingVolume);
            // Format converts the stored int to display text and Parse converts the chosen text
            // back to an int before it is written to the preset.
            b.Format += new ConvertEventHandler(intToPercentString);
            b.Parse += new ConvertEventHandler(percentToInt);
            component.VolumeComboBox.DataBindings.Add(b);
            // Selects the item after the binding is attached, so the change goes through
            // percentToInt into the preset property.
            component.VolumeComboBox.SelectedIndex = selectedIndex;

            return newPanel;

        }

        private void AreaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ComboBox box = sender as ComboBox;
                
                if (box != null && box.SelectedIndex >= 0)
                {
                    box.Tag = (box.SelectedItem as NamedString).Value;
                }
            }
        }

        /// <summary>
        /// Binding Format handler. The bound value must be an int, because it is unboxed directly.
        /// -1 shows the translated NoChange text, and any other step n shows n*10 followed by "%",
        /// so 4 becomes "40%".
        /// </summary>
        private void intToPercentString(object sender, ConvertEventArgs e)
        {
            if ((int)e.Value == -1)
            {
                e.Value = Params.resTranslate("NoChange");
                return;
            }

            e.Value = Convert.ToString(((int)e.Value) * 10) + "%";
        }

        /// <summary>
        /// Binding Parse handler, the inverse of intToPercentString. Text without "%", such as the
        /// translated NoChange text, becomes -1. Otherwise the last character is removed and the
        /// rest is parsed, then positive percentages are divided by 10 with integer division ("70%"
        /// gives 70, which gives 7; "75%" would also give 7). Zero or negative values become 0.
        /// </summary>
        private void percentToInt(object sender, ConvertEventArgs e)
        {
            int value = 0;

            if (!e.Value.ToString().Contains("%"))
            {
                e.Value = -1;
                return;
            }

            value = Convert.ToInt32(e.Value.ToString().Remove((e.Value.ToString()).Length - 1));
                
            if (value > 0)
                e.Value = value / 10;
            else
                e.Value = 0;
            
        }

        /// <summary>
        /// Finishes a tab. It adds a per-tab Default button centred horizontally below the last
        /// row, then adds the panel as a tab. For example, a tab control 522 wide and a button 80
        /// wide give x = 221. It must run after all rows, because it reads currentHeight. The
        /// tabFontSize parameter hides the field of the same name.
        /// </summary>
        private void finishGUIComponent(Panel newPanel, float tabFontSize)
        {
            Button defaultButton = new System.Windows.Forms.Button();
            defaultButton.Text = SapsCommonResources.Translator.gettextTranslate("Default", false);
            defaultButton.AutoSize = true;
            defaultButton.Font = Font;
            newPanel.Controls.Add(defaultButton);

            defaultButton.Location = new System.Drawing.Point((customTabControl.Width - defaultButton.Size.Width) / 2, currentHeight + spaceBeforeButton);
            
            // This per-tab button resets only the active tab's preset through
            // loadDefaultPresetButton_Click. The bottom loadDefaultButton resets everything.
            defaultButton.Click += new EventHandler(loadDefaultPresetButton_Click);
            
            CustomTab tab = customTabControl.addTab(newPanel, tabFontSize, tabLength);
            // Binds the tab's caption to the name label's Text, so the caption follows the preset
            // name.
            foreach (Control c in newPanel.Controls)
            {
                if (c is soundPresetComponentName)
                {
                    tab.setDataBindingToName(((soundPresetComponentName)c).NameLabel, "Text");
                }
            }
        }
        #endregion

        #region Populate GUI
        /// <summary>
        /// Adds one tab per HEART preset in the manager's list order. That order is what makes a
        /// tab index meaningful to setToDefault(index, type). Each preset whose myType matches must
        /// be a soundPresetHeart, or the cast throws. Each tab gets four rows (aortic, pulmonary,
        /// tricuspid, mitral), and every row offers the same heart sound list.
        /// </summary>
        private void populateHeart()
        {       
            foreach (soundPreset p in soundPresetManager.@get().Presets.Presets)
            {
                if (p.myType == currentType)
                {
                    soundPresetHeart myPreset = (soundPresetHeart)p;
                    Panel myPanel = createGUIComponent(myPreset);
                    myPanel = addPresetInfo(myPreset, myPreset.AorticVolume, myPreset.AorticArea, aorticString, "AorticArea", "AorticVolume", soundPresetManager.@get().getHeartSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.PulmonaryVolume, myPreset.PulmonaryArea, pulmonaryString, "PulmonaryArea", "PulmonaryVolume", soundPresetManager.@get().getHeartSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.TricuspidVolume, myPreset.TricuspidArea, tricuspidString, "TricuspidArea", "TricuspidVolume", soundPresetManager.@get().getHeartSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.MitralVolume, myPreset.MitralArea, mitralString, "MitralArea", "MitralVolume", soundPresetManager.@get().getHeartSounds(), myPanel);
                    finishGUIComponent(myPanel, tabFontSize);
                }
            }
        }

        /// <summary>
        /// Adds one tab per LUNGS preset. Each tab has a bold Anterior header with five lobe rows,
        /// then a Posterior header with four rows; the posterior group has no right middle lobe
        /// row. Each header moves currentHeight down by its height plus 5, and 5 more pixels
        /// separate the two groups.
        /// </summary>
        private void populateLungs()
        {
            foreach (soundPreset p in soundPresetManager.@get().Presets.Presets)
            {
                if (p.myType == currentType)
                {
                    soundPresetLungs myPreset = (soundPresetLungs)p;
                    Panel myPanel = createGUIComponent(myPreset);


                    Label anteriorLabel = new Label();
                    anteriorLabel.AutoSize = true;
                    anteriorLabel.Text = anteriorString;
                    anteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    // Headers sit at x 5, slightly left of the rows at xOffset 10, and they go at
                    // the current running height.
                    anteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(anteriorLabel);
                    currentHeight += anteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.RightUpperLobeAnteriorPresetVolumeLungsAudio, myPreset.RightUpperLobeAnteriorPresetLungsAudio, rightUpperLobeString, "RightUpperLobeAnteriorPresetLungsAudio", "RightUpperLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightMiddleLobeAnteriorPresetVolumeLungsAudio, myPreset.RightMiddleLobeAnteriorPresetLungsAudio, rightMiddleLobeString, "RightMiddleLobeAnteriorPresetLungsAudio", "RightMiddleLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightLowerLobeAnteriorPresetVolumeLungsAudio, myPreset.RightLowerLobeAnteriorPresetLungsAudio, rightLowerLobeString, "RightLowerLobeAnteriorPresetLungsAudio", "RightLowerLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);

                    myPanel = addPresetInfo(myPreset, myPreset.LeftUpperLobeAnteriorPresetVolumeLungsAudio, myPreset.LeftUpperLobeAnteriorPresetLungsAudio, leftUpperLobeString, "LeftUpperLobeAnteriorPresetLungsAudio", "LeftUpperLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.LeftLowerLobeAnteriorPresetVolumeLungsAudio, myPreset.LeftLowerLobeAnteriorPresetLungsAudio, leftLowerLobeString, "LeftLowerLobeAnteriorPresetLungsAudio", "LeftLowerLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);

                    currentHeight += 5;

                    Label posteriorLabel = new Label();
                    posteriorLabel.AutoSize = true;
                    posteriorLabel.Text = posteriorString;
                    posteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    posteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(posteriorLabel);
                    currentHeight += posteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.RightUpperLobePosteriorPresetVolumeLungsAudio, myPreset.RightUpperLobePosteriorPresetLungsAudio, rightUpperLobeString, "RightUpperLobePosteriorPresetLungsAudio", "RightUpperLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightLowerLobePosteriorPresetVolumeLungsAudio, myPreset.RightLowerLobePosteriorPresetLungsAudio, rightLowerLobeString, "RightLowerLobePosteriorPresetLungsAudio", "RightLowerLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);

                    myPanel = addPresetInfo(myPreset, myPreset.LeftUpperLobePosteriorPresetVolumeLungsAudio, myPreset.LeftUpperLobePosteriorPresetLungsAudio, leftUpperLobeString, "LeftUpperLobePosteriorPresetLungsAudio", "LeftUpperLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.LeftLowerLobePosteriorPresetVolumeLungsAudio, myPreset.LeftLowerLobePosteriorPresetLungsAudio, leftLowerLobeString, "LeftLowerLobePosteriorPresetLungsAudio", "LeftLowerLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);



                    finishGUIComponent(myPanel, tabFontSize);
                }
            }
        }

        /// <summary>
        /// Same layout as populateLungs restricted to the left lobes: two anterior rows and two
        /// posterior rows. Matching presets must be soundPresetLeftLung instances.
        /// </summary>
        private void populateLeftLung()
        {
            foreach (soundPreset p in soundPresetManager.@get().Presets.Presets)
            {
                if (p.myType == currentType)
                {
                    soundPresetLeftLung myPreset = (soundPresetLeftLung)p;
                    Panel myPanel = createGUIComponent(myPreset);

                    Label anteriorLabel = new Label();
                    anteriorLabel.AutoSize = true;
                    anteriorLabel.Text = anteriorString;
                    anteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    anteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(anteriorLabel);
                    currentHeight += anteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.LeftUpperLobeAnteriorPresetVolumeLungsAudio, myPreset.LeftUpperLobeAnteriorPresetLungsAudio, leftUpperLobeString, "LeftUpperLobeAnteriorPresetLungsAudio", "LeftUpperLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.LeftLowerLobeAnteriorPresetVolumeLungsAudio, myPreset.LeftLowerLobeAnteriorPresetLungsAudio, leftLowerLobeString, "LeftLowerLobeAnteriorPresetLungsAudio", "LeftLowerLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);

                    currentHeight += 5;

                    Label posteriorLabel = new Label();
                    posteriorLabel.AutoSize = true;
                    posteriorLabel.Text = posteriorString;
                    posteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    posteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(posteriorLabel);
                    currentHeight += posteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.LeftUpperLobePosteriorPresetVolumeLungsAudio, myPreset.LeftUpperLobePosteriorPresetLungsAudio, leftUpperLobeString, "LeftUpperLobePosteriorPresetLungsAudio", "LeftUpperLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.LeftLowerLobePosteriorPresetVolumeLungsAudio, myPreset.LeftLowerLobePosteriorPresetLungsAudio, leftLowerLobeString, "LeftLowerLobePosteriorPresetLungsAudio", "LeftLowerLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);

                    finishGUIComponent(myPanel, tabFontSize);
                }
            }
        }

        /// <summary>
        /// Same layout as populateLungs restricted to the right lobes: three anterior rows
        /// including the middle lobe, and two posterior rows without it. Matching presets must be
        /// soundPresetRightLung instances.
        /// </summary>
        private void populateRightLung()
        {
            foreach (soundPreset p in soundPresetManager.@get().Presets.Presets)
            {
                if (p.myType == currentType)
                {
                    soundPresetRightLung myPreset = (soundPresetRightLung)p;
                    Panel myPanel = createGUIComponent(myPreset);
                    
                    Label anteriorLabel = new Label();
                    anteriorLabel.AutoSize = true;
                    anteriorLabel.Text = anteriorString;
                    anteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    anteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(anteriorLabel);
                    currentHeight += anteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.RightUpperLobeAnteriorPresetVolumeLungsAudio, myPreset.RightUpperLobeAnteriorPresetLungsAudio, rightUpperLobeString, "RightUpperLobeAnteriorPresetLungsAudio", "RightUpperLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightMiddleLobeAnteriorPresetVolumeLungsAudio, myPreset.RightMiddleLobeAnteriorPresetLungsAudio, rightMiddleLobeString, "RightMiddleLobeAnteriorPresetLungsAudio", "RightMiddleLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightLowerLobeAnteriorPresetVolumeLungsAudio, myPreset.RightLowerLobeAnteriorPresetLungsAudio, rightLowerLobeString, "RightLowerLobeAnteriorPresetLungsAudio", "RightLowerLobeAnteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    currentHeight += 5;

                    Label posteriorLabel = new Label();
                    posteriorLabel.AutoSize = true;
                    posteriorLabel.Text = posteriorString;
                    posteriorLabel.Font = new Font(this.Font.FontFamily, fontSize, FontStyle.Bold);
                    posteriorLabel.Location = new Point(5, currentHeight);
                    myPanel.Controls.Add(posteriorLabel);
                    currentHeight += posteriorLabel.Height + 5;

                    myPanel = addPresetInfo(myPreset, myPreset.RightUpperLobePosteriorPresetVolumeLungsAudio, myPreset.RightUpperLobePosteriorPresetLungsAudio, rightUpperLobeString, "RightUpperLobePosteriorPresetLungsAudio", "RightUpperLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);
                    myPanel = addPresetInfo(myPreset, myPreset.RightLowerLobePosteriorPresetVolumeLungsAudio, myPreset.RightLowerLobePosteriorPresetLungsAudio, rightLowerLobeString, "RightLowerLobePosteriorPresetLungsAudio", "RightLowerLobePosteriorPresetVolumeLungsAudio", soundPresetManager.@get().getLungSounds(), myPanel);



                    finishGUIComponent(myPanel, tabFontSize);
                }
            }
        }

        /// <summary>
        /// Adds one tab per BOWEL preset with a single bowel sound row. Matching presets must be
        /// soundPresetBowel instances.
        /// </summary>
        private void populateBowel()
        {
            foreach (soundPreset p in soundPresetManager.@get().Presets.Presets)
            {
                if (p.myType == currentType)
                {
                    soundPresetBowel myPreset = (soundPresetBowel)p;
                    Panel myPanel = createGUIComponent(myPreset);
                    myPanel = addPresetInfo(myPreset, myPreset.BowelVolume, myPreset.Bowel, bowelString, "Bowel", "BowelVolume", soundPresetManager.@get().getBowelSounds(), myPanel);
                    finishGUIComponent(myPanel, tabFontSize);
                }
            }
        }

        #endregion

        #region Form override
        /// <summary>
        /// Fills the whole form with a vertical gradient from BackColor at the top to each channel
        /// plus colorChange at the bottom, so (200,200,200) becomes (230,230,230). If any channel
        /// is above 225, the sum exceeds 255 and Color.FromArgb throws. The empty catch then ends
        /// the handler without drawing the gradient.
        /// </summary>
        private void soundEditPreset_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                System.Drawing.Rectangle gradient_rectangle = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Drawing2D.LinearGradientBrush fill_brush
                    = new System.Drawing.Drawing2D.LinearGradientBrush(
                    gradient_rectangle, this.BackColor, System.Drawing.Color.FromArgb(this.BackColor.R + colorChange, this.BackColor.G + colorChange, this.BackColor.B + colorChange), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(fill_brush, gradient_rectangle);
            }
            catch { }
        }

        /// <summary>
        /// Edits already live in the preset objects through data binding, so saving only asks the
        /// manager to write its presets to file. The button's DialogResult of OK then closes the
        /// dialog.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            soundPresetManager.@get().savePresetsToFile();
        }

        private void loadDefaultButton_Click(object sender, EventArgs e)
        {
            // Button2, "No", is the default button, so pressing Enter does not reset anything.
            if (System.Windows.Forms.MessageBox.Show(SimMan.midero_common_scenario_files.myResources.ConfirmLoadDefaultSettingsQuestion, SimMan.midero_common_scenario_files.myResources.ConfirmLoadDefaultSettings, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                setDefaultPreset(true);
            }
        }

        private void loadDefaultPresetButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(SimMan.midero_common_scenario_files.myResources.ConfirmRevertPresetQuestion, SimMan.midero_common_scenario_files.myResources.SetToDefault, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                setDefaultPreset(false);
            }
        }

        /// <summary>
        /// Resets presets through the manager, either all presets when ALL is true or only the
        /// active tab's preset of currentType. It then rebuilds the tabs so the controls and
        /// bindings show the new values. The active index is read first and restored after the
        /// rebuild, which assumes the same number and order of presets afterwards.
        /// </summary>
        private void setDefaultPreset(bool ALL)
        {
            int activeIndex = customTabControl.getActiveTabIndex();

            if (ALL)
                soundPresetManager.@get().setToDefault();
            else
                soundPresetManager.@get().setToDefault(customTabControl.getActiveTabIndex(), currentType);

            // The old control and its bound rows are disposed and a new one is created, rather
            // than refreshing the existing controls.
            customTabControl.Dispose();
            createCustomTabControl();

            // Runs the same populate method the constructor chose, so the rebuilt tabs match the
            // original layout.
            switch (currentType)
            {
                case soundPreset.type.HEART:
                    populateHeart();
                    break;
                case soundPreset.type.LUNGS:
                    populateLungs();
                    break;
                case soundPreset.type.LEFTLUNG:
                    populateLeftLung();
                    break;
                case soundPreset.type.RIGHTLUNG:
                    populateRightLung();
                    break;
                case soundPreset.type.BOWEL:
                    populateBowel();
                    break;
            }

            customTabControl.setActiveTabIndex(activeIndex);
        }
        #endregion



        private void soundEditPreset_SizeChanged(object sender, EventArgs e)
        {
            resizeTabControl();
        }

        // Resize the TabControl depending on the size of the form - but not smaller than certain size since we need to restrict it as the form gets smaller.
        private void resizeTabControl()
        {
            // This can run before the constructor has created the tab control, so nothing is
            // resized until both controls exist.
            if (this.customTabControl == null || containerPanelTop == null)
                return;

            // Width is the container width minus the margins, but never below the control's
            // preferred width plus 10. A 562 pixel container gives 562 - 32 - 8 = 522, and a
            // preferred width of 600 would raise that to 610. The container's AutoScroll lets the
            // user scroll to the rest.
            int preferredTabControlWidth = customTabControl.GetPreferredWidth() + 10;
            int newCustomTabControlWidth = containerPanelTop.Width - 2 * xOff - 8;
            if (newCustomTabControlWidth < preferredTabControlWidth)
                newCustomTabControlWidth = preferredTabControlWidth;

            // Height is the container height minus twice yOff and extra, so a 511 pixel container
            // gives 479.
            customTabControl.Size = new Size(newCustomTabControlWidth, containerPanelTop.Height - 2 * yOff - extra);
        }

        #region Windows Forms Designer generated code        
        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base Form clean
        /// up its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer component container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in code by createCustomTabControl and replaced by setDefaultPreset, not by the
        /// designer.
        /// </summary>
        private BaseTabControl customTabControl;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button loadDefaultButton;
        /// <summary>
        /// Fills the area above containerPanelBottom and hosts the tab control. Its
        /// AutoScrollMinSize width of 562 adds a horizontal scroll bar when the form is narrower.
        /// </summary>
        private System.Windows.Forms.Panel containerPanelTop;
        private System.Windows.Forms.Panel containerPanelBottom;

        /// <summary>
        /// Designer layout: three buttons anchored in a 50 pixel bottom panel and a filling top
        /// panel. Cancel and Save carry DialogResult values so they close the dialog. SizeChanged
        /// is wired to resizeTabControl and Paint to the gradient fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.loadDefaultButton = new System.Windows.Forms.Button();
            this.containerPanelTop = new System.Windows.Forms.Panel();
            this.containerPanelBottom = new System.Windows.Forms.Panel();
            this.containerPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(451, 12);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveButton.Location = new System.Drawing.Point(370, 12);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // loadDefaultButton
            // 
            this.loadDefaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.loadDefaultButton.Location = new System.Drawing.Point(25, 12);
            this.loadDefaultButton.Name = "loadDefaultButton";
            this.loadDefaultButton.Size = new System.Drawing.Size(139, 23);
            this.loadDefaultButton.TabIndex = 3;
            this.loadDefaultButton.Text = "Load default presets (all)";
            this.loadDefaultButton.UseVisualStyleBackColor = true;
            this.loadDefaultButton.Click += new System.EventHandler(this.loadDefaultButton_Click);
            // 
            // containerPanelTop
            // 
            this.containerPanelTop.AutoScroll = true;
            this.containerPanelTop.AutoScrollMinSize = new System.Drawing.Size(562, 0);
            this.containerPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanelTop.Location = new System.Drawing.Point(0, 0);
            this.containerPanelTop.Name = "containerPanelTop";
            this.containerPanelTop.Size = new System.Drawing.Size(562, 511);
            this.containerPanelTop.TabIndex = 4;
            // 
            // containerPanelBottom
            // 
            this.containerPanelBottom.Controls.Add(this.saveButton);
            this.containerPanelBottom.Controls.Add(this.cancelButton);
            this.containerPanelBottom.Controls.Add(this.loadDefaultButton);
            this.containerPanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.containerPanelBottom.Location = new System.Drawing.Point(0, 511);
            this.containerPanelBottom.Name = "containerPanelBottom";
            this.containerPanelBottom.Size = new System.Drawing.Size(562, 50);
            this.containerPanelBottom.TabIndex = 5;
            //
            // soundEditPreset
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(562, 561);
            this.Controls.Add(this.containerPanelTop);
            this.Controls.Add(this.containerPanelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "soundEditPreset";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "<Select speakers>";
            this.SizeChanged += new System.EventHandler(this.soundEditPreset_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.soundEditPreset_Paint);
            this.containerPanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
