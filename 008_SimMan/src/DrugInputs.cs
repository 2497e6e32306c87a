/*
 * Runs a drug-event condition dialog: the user filters a drug list by category or by typed search,
 * picks an administration route from up to eight picture buttons, then sets a dose (condition,
 * amount, unit, tolerance) or, for an IV drip, whether the infusion starts or stops. Picking a
 * drug fills the route buttons and clicks the default route. That looks up the matching
 * concentration, which sets the dose limits and the unit list, and every change ends by rebuilding
 * the summary label. The fields selectedDrug, selectedRoutePicture, selectedRouteConcentration and
 * anyDoseSelected carry the current choice between handlers. That state is written to and read
 * from a semicolon-separated attribute string (also used to restore on cancel), turned into a
 * unified scenario condition, and compared with another instance to detect overlapping conditions.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using DrugLib;
using SapsCommonResources;
using SimMan.midero_common_scenario_files;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;

namespace SimMan
{
	/// <summary>
	/// A scenario element whose whole state lives in its controls plus a few selection fields;
	/// every constructor must run DrugInput_ before any other member is used.
	/// </summary>
	public class DrugInputs : ScenarioElement
	{
		/// <summary>
		/// Drug catalogue passed to the constructor; used for listing, category filtering, name
		/// lookup during search and unpacking, and route display names.
		/// </summary>
		private DrugList allDrugs;
        /// <summary>
        /// Suggestion source for the search box; plain names go through AutoCompleteCollectionAdd
        /// to skip duplicates, while packed alias entries are added directly.
        /// </summary>
        private AutoCompleteStringCollection autoCompleteCollection = new AutoCompleteStringCollection();
        /// <summary>
        /// Set to -1 by the one-argument constructor, otherwise to the caller's key.
        /// </summary>
        private int indexKey = -1; 

		/// <summary>
		/// Tag of the currently checked route button; IVDrip switches the dialog from the amount
		/// panel to the infusion panel.
		/// </summary>
		private DrugLib.FocusPictureType selectedRoutePicture;
		private Drug selectedDrug;
		/// <summary>
		/// Dose in the unit shown in unitUpDown; refreshed inside updateSelectedDrugLabel, so
		/// getSelectedUnitValue reflects the dose only after that method has run.
		/// </summary>
		private double selectedDose;
		private double selectedRate;
        /// <summary>
        /// True while anyDoseUpDown is shown in place of the numeric dose box; it makes the dose
        /// serialise as "AD" and compare equal to any other dose.
        /// </summary>
        private bool anyDoseSelected;
        /// <summary>
        /// First concentration of selectedDrug whose route picture matches the checked button; if
        /// none matches, the previous value is kept.
        /// </summary>
        private Concentration selectedRouteConcentration;

        // order of the buttons:
        static List<FocusPictureType> buttonOrder;
        // there are 5 types: 0%, 0.5%, 1%, 2%, 6% with increasing rate
        static double[] ivDripRatePercentages = new double[] { 0, 0.5, 1, 2, 6 };

		// for mapping type to image and name, must follow a common order:
        private Dictionary<FocusPictureType, Image> pictureImageMap;
        /// <summary>
        /// Translated route name for each picture type; variant pictures reuse the name of their
        /// base type, so several buttons can carry the same label.
        /// </summary>
        private Dictionary<FocusPictureType, string> pictureNameMap;
        /// <summary>
        /// Filled in DrugInput_ so that index i of routeButtons and of routeLabels always refers to
        /// the same button and its caption.
        /// </summary>
        private List<System.Windows.Forms.RadioButton> routeButtons;
        /// <summary>
        /// Parallel to routeButtons; each label is re-centred under its button whenever a drug's
        /// routes are shown.
        /// </summary>
        private List<System.Windows.Forms.Label> routeLabels;
        /// <summary>
        /// Number of route slots in both lists; a drug with more matching routes shows only the
        /// first eight in buttonOrder.
        /// </summary>
        private const int maxRoutes = 8;

		/// <summary>
		/// Designer container, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label categoryLabel;
		private System.Windows.Forms.ComboBox listTypeComboBox;
		private System.Windows.Forms.Label orLabel;
		private System.Windows.Forms.TextBox searchBox;
		private System.Windows.Forms.ListBox drugsListBox;
		private System.Windows.Forms.Label selectAdmLabel;
		private System.Windows.Forms.Label selectAmountLabel;
		private System.Windows.Forms.Panel amountPanel;
        /// <summary>
        /// Swapped with normalButtonBackground by routeButton_CheckedChanged to mark the checked
        /// route.
        /// </summary>
        private Image selectedButtonBackground;
        private Image normalButtonBackground;
		private System.Windows.Forms.Label selectedDrugLabel;
		private System.Windows.Forms.Label doseSummaryLabel;
		private System.Windows.Forms.NumericUpDown doseNumericUpDown;
		private System.Windows.Forms.PictureBox weightPictureBox;
		private System.Windows.Forms.Label selectDrugLabel;
		private System.Windows.Forms.RadioButton routeButton2;
		private System.Windows.Forms.RadioButton routeButton3;
		private System.Windows.Forms.RadioButton routeButton4;
		private System.Windows.Forms.RadioButton routeButton5;
		private System.Windows.Forms.RadioButton routeButton6;
		private System.Windows.Forms.RadioButton routeButton7;
		private System.Windows.Forms.Label routeLabel1;
		private System.Windows.Forms.Label routeLabel2;
		private System.Windows.Forms.Label routeLabel4;
		private System.Windows.Forms.Label routeLabel3;
		private System.Windows.Forms.Label routeLabel5;
		private System.Windows.Forms.Label routeLabel6;
		private System.Windows.Forms.Label routeLabel7;
		private System.Windows.Forms.RadioButton routeButton1;
		private System.Windows.Forms.DomainUpDown unitUpDown;
		private System.Windows.Forms.NumericUpDown toleranceUpDown;
		private System.Windows.Forms.Label weightVolumeLabel;
		private System.Windows.Forms.Label toleranceLabel;
		private System.Windows.Forms.Label infusionLabel;
		private System.Windows.Forms.Panel infusionPanel;
		private System.Windows.Forms.RadioButton infusionStopRadioButton;
		private System.Windows.Forms.RadioButton infusionStartRadioButton;
		private System.Windows.Forms.PictureBox unitPictureBox;
		private System.Windows.Forms.PictureBox molPictureBox;
		private System.Windows.Forms.CheckBox anyRouteCheckbox;
        
		/// <summary>
		/// Set when Return commits a search so that the next onExit call is skipped once and then
		/// reset.
		/// </summary>
		private bool dontExit = false;
		private DomainUpDown anyDoseUpDown;
        private Panel panel1;
		private Panel performActionWhenPanel;
		private Label performEventText;
        private DomainUpDown conditionUpDown;
        private Label routeLabel8;
		private RadioButton routeButton8;
        /// <summary>
        /// A category entry that reloads nothing when chosen and does not reset the search text.
        /// </summary>
        private string separatorString = "-----------------------------";

		/// <summary>
		/// Fixes the left-to-right button order for 15 base route types; variant pictures such as
		/// IMuscularUp or AutoInjectorTop are not listed, so setAdminRoutesForDrug gives a route a
		/// button only if its picture is one of these base types.
		/// </summary>
		static DrugInputs() 
        {
            buttonOrder = new List<FocusPictureType>();
            buttonOrder.Add(FocusPictureType.IVBolus);
            buttonOrder.Add(FocusPictureType.IMuscular);
            buttonOrder.Add(FocusPictureType.AutoInjector);
            buttonOrder.Add(FocusPictureType.Subcutaneous);
            buttonOrder.Add(FocusPictureType.IVDrip);
            buttonOrder.Add(FocusPictureType.Oral);
            buttonOrder.Add(FocusPictureType.Rectal);
            buttonOrder.Add(FocusPictureType.Spray);
            buttonOrder.Add(FocusPictureType.Inhaler);
            buttonOrder.Add(FocusPictureType.Nebulized);
            buttonOrder.Add(FocusPictureType.Drink);
            buttonOrder.Add(FocusPictureType.Tracheal);
            buttonOrder.Add(FocusPictureType.Gastric);
            buttonOrder.Add(FocusPictureType.DermalPaste);
            buttonOrder.Add(FocusPictureType.DermalPatch);
        }

		/// <summary>
		/// Builds the dialog with no index key (-1).
		/// </summary>
		public DrugInputs(DrugList allDrugs_)
		{
			allDrugs = allDrugs_;
			indexKey = -1;
			DrugInput_();
		}

		/// <summary>
		/// Builds the dialog and keeps the given index key.
		/// </summary>
		public DrugInputs(DrugList allDrugs_, int indexKey_)
		{
			allDrugs = allDrugs_;
			indexKey = indexKey_;
			DrugInput_();
		}

		// Constructor to be used when it's a calculator instead of a condition
		public DrugInputs(DrugList allDrugs_, int indexKey_, double dose)
		{			
			// Initialises exactly like the two-argument constructor.
			allDrugs = allDrugs_;
			indexKey = indexKey_;
			DrugInput_();
		}

		/// <summary>
		/// Shared initialisation; the order matters: controls must exist before the maps and button
		/// lists reference them, the button lists must be filled before clearButtons runs, and
		/// AdjustLayout comes last because it sizes the form from the final label bounds.
		/// </summary>
		public void DrugInput_()
		{
			InitializeComponent();

			pictureImageMap = new Dictionary<FocusPictureType, Image>();
			pictureImageMap[FocusPictureType.IVBolus] = Translator.drugImageTranslate("RouteIVBolusButton");
			pictureImageMap[FocusPictureType.IMuscular] = Translator.drugImageTranslate("RouteIMuscularButton");
			// Variant picture types share the base image so that an indexer lookup for any variant
			// a concentration reports does not throw KeyNotFoundException.
			pictureImageMap[FocusPictureType.IMuscularUp] = pictureImageMap[FocusPictureType.IMuscular];

            pictureImageMap[FocusPictureType.AutoInjector] = Translator.drugImageTranslate("RouteAutoInjectorButton"); 
			pictureImageMap[FocusPictureType.AutoInjectorTop] = pictureImageMap[FocusPictureType.AutoInjector];
			pictureImageMap[FocusPictureType.AutoInjectorUp] = pictureImageMap[FocusPictureType.AutoInjector];
			pictureImageMap[FocusPictureType.AutoInjectorDown] = pictureImageMap[FocusPictureType.AutoInjector];
			pictureImageMap[FocusPictureType.AutoInjectorBottom] = pictureImageMap[FocusPictureType.AutoInjector];

            pictureImageMap[FocusPictureType.IVDrip] = Translator.drugImageTranslate("RouteIVDripButton");
            pictureImageMap[FocusPictureType.Nebulized] = Translator.drugImageTranslate("RouteNebulizedButton");
			pictureImageMap[FocusPictureType.Oral] = Translator.drugImageTranslate("RouteOralButton");
            pictureImageMap[FocusPictureType.Drink] = Translator.drugImageTranslate("RouteDrinkButton");
			pictureImageMap[FocusPictureType.DrinkCut] = pictureImageMap[FocusPictureType.Drink];
			pictureImageMap[FocusPictureType.Rectal] = Translator.drugImageTranslate("RouteRectalButton");
			pictureImageMap[FocusPictureType.Spray] = Translator.drugImageTranslate("RouteSprayButton");
            pictureImageMap[FocusPictureType.Subcutaneous] = Translator.drugImageTranslate("RouteSubcutaneousButton");
			pictureImageMap[FocusPictureType.Tracheal] = Translator.drugImageTranslate("RouteTrachealButton");
			pictureImageMap[FocusPictureType.Inhaler] = Translator.drugImageTranslate("RouteInhalerButton");
			pictureImageMap[FocusPictureType.Gastric] = Translator.drugImageTranslate("RouteGastricButton");
			pictureImageMap[FocusPictureType.DermalPaste] = Translator.drugImageTranslate("RouteDermalPaste");
			pictureImageMap[FocusPictureType.DermalPatch] = Translator.drugImageTranslate("RouteDermalPatch");

            selectedButtonBackground = Translator.drugImageTranslate("SelectedButtonBackground");
            normalButtonBackground = Translator.drugImageTranslate("NormalButtonBackground");

			pictureNameMap = new Dictionary<FocusPictureType, string>();            
			// Names come from the AdminType enum member names passed through the translator, keyed
			// by picture type.
			pictureNameMap[FocusPictureType.IVBolus] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.IVBOL));
			pictureNameMap[FocusPictureType.IMuscular] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.IMUSC));
			pictureNameMap[FocusPictureType.IMuscularUp] = pictureNameMap[FocusPictureType.IMuscular];
            
			pictureNameMap[FocusPictureType.AutoInjector] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.AUTOJET));
			pictureNameMap[FocusPictureType.AutoInjectorTop] = pictureNameMap[FocusPictureType.AutoInjector];
			pictureNameMap[FocusPictureType.AutoInjectorUp] = pictureNameMap[FocusPictureType.AutoInjector];
			pictureNameMap[FocusPictureType.AutoInjectorDown] = pictureNameMap[FocusPictureType.AutoInjector];
			pictureNameMap[FocusPictureType.AutoInjectorBottom] = pictureNameMap[FocusPictureType.AutoInjector];
			
			pictureNameMap[FocusPictureType.IVDrip] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.IVDRIP));
			pictureNameMap[FocusPictureType.Nebulized] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.NEBULIZED));
			pictureNameMap[FocusPictureType.Oral] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.ORAL));
			// Drink has no admin type of its own here and is labelled with the oral route name.
			pictureNameMap[FocusPictureType.Drink] = pictureNameMap[FocusPictureType.Oral];
			pictureNameMap[FocusPictureType.DrinkCut] = pictureNameMap[FocusPictureType.Drink];
			pictureNameMap[FocusPictureType.Rectal] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.RECTAL));
			pictureNameMap[FocusPictureType.Spray] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.SPRAY));
			pictureNameMap[FocusPictureType.Subcutaneous] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.SUBCUT));
			pictureNameMap[FocusPictureType.Tracheal] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.TRACHEAL));
			// Inhaler is translated from a literal key rather than from an AdminType member name.
			pictureNameMap[FocusPictureType.Inhaler] = Translator.drugAdminTypeTranslate("INHALER");
			pictureNameMap[FocusPictureType.Gastric] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.GASTRIC));
			// Both dermal picture types are labelled with the TOPICAL admin type name.
			pictureNameMap[FocusPictureType.DermalPaste] = Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), AdminType.TOPICAL));
			pictureNameMap[FocusPictureType.DermalPatch] = pictureNameMap[FocusPictureType.DermalPaste];

            // Button i in this list is filled by the i-th matching route in buttonOrder.
            routeButtons = new List<RadioButton>();
            routeButtons.Add(routeButton1);
            routeButtons.Add(routeButton2);
            routeButtons.Add(routeButton3);
            routeButtons.Add(routeButton4);
            routeButtons.Add(routeButton5);
            routeButtons.Add(routeButton6);
            routeButtons.Add(routeButton7);
			routeButtons.Add(routeButton8);

            routeLabels = new List<Label>();
            routeLabels.Add(routeLabel1);
            routeLabels.Add(routeLabel2);
            routeLabels.Add(routeLabel3);
            routeLabels.Add(routeLabel4);
            routeLabels.Add(routeLabel5);
            routeLabels.Add(routeLabel6);
            routeLabels.Add(routeLabel7);
			routeLabels.Add(routeLabel8);
            
            populateListTypes();
            loadAllDrugs();
            initAutoCompleteCollection();

            // All eight route buttons start disabled and empty until a drug is picked.
            clearButtons(0);
            
            anyDoseSelected = false;
			// Index 0 is the condition for which conditionUpDown_SelectedItemChanged enables the
			// tolerance box; the label update it raises returns at once because no drug is
			// selected yet.
			conditionUpDown.SelectedIndex = 0;
            
            // Return in the search box is handled in searchBox_PreviewKeyDown, which commits the
            // typed name.
            this.searchBox.PreviewKeyDown += new PreviewKeyDownEventHandler(searchBox_PreviewKeyDown);

			// Translate form components
			categoryLabel.Text = myResources.SelectCategoryText;
			// Static texts are replaced with localized resources after InitializeComponent has
			// applied the designer texts.
			orLabel.Text = myResources.OrText;
			selectDrugLabel.Text = myResources.SelectDrugText;
			selectAdmLabel.Text = myResources.SelectAdmText;
			toleranceLabel.Text = myResources.ToleranceText;
			doseSummaryLabel.Text = myResources.SummaryText;
			infusionLabel.Text  = myResources.InfusionText;
			infusionStartRadioButton.Text = myResources.infusionStartText;
			infusionStopRadioButton.Text = myResources.infusionStopText;
			anyRouteCheckbox.Text = myResources.UseAnyRouteText;
			selectAmountLabel.Text = myResources.AmountLabelText;
			performEventText.Text = myResources.PerformEventText;
			
			this.Text = myResources.drugInput;  // Title of the display

			// Index 0 ("1") is read by anyDoseUpDown_SelectedItemChanged as a request to go back
			// to a numeric dose, and index 1 is the any-dose text; the box stays hidden until a
			// zero dose is entered.
			anyDoseUpDown.Items.Add("1");
			anyDoseUpDown.Items.Add(myResources.AnyDoseText);
			anyDoseUpDown.SelectedIndex = 1;
			anyDoseUpDown.Visible = false;


			// Run after all texts are set, since the client size is derived from
			// selectedDrugLabel's final bounds.
			AdjustLayout();
		}

		/// <summary>
		/// Moves the base class timing controls into this dialog's panel in editor mode, sizes the
		/// client area around the summary label, centres the OK/Cancel panel and, if the form is
		/// taller than the screen's working area, compacts it.
		/// </summary>
		protected override void AdjustLayout()
		{
			base.AdjustLayout();

			// Reparent the occurs buttons to the user action covered area (occurs buttons have never applied to infusions)
			if(!RuntimeModeController.IsScenarioMode())  // Only relevant for editor mode
			{
				// Adding a control to another parent removes it from its previous container, so
				// these controls now live inside performActionWhenPanel.
				this.performActionWhenPanel.Controls.Add(this.occursButton);  // The occurs buttons are defined in the base class
				this.performActionWhenPanel.Controls.Add(this.notOccursButton);
				this.performActionWhenPanel.Controls.Add(this.neverOccursButton);
				this.performActionWhenPanel.Controls.Add(this.minuteUpDown);
				this.performActionWhenPanel.Controls.Add(this.minuteLabel);
				this.performActionWhenPanel.Controls.Add(this.secondUpDown);
				this.performActionWhenPanel.Controls.Add(this.secondLabel);

				// When moving into the Infusion panel we can avoid moving the event occurs/not occurs/when started/stopped labels, because they are inside the panels:
				occursButton.Location = infusionStartRadioButton.Location;
				notOccursButton.Location = infusionStopRadioButton.Location;
				// Places the third button one row step below the second. For example, occurs at Y
				// 10 and not-occurs at Y 30 put never-occurs at Y 50.
				neverOccursButton.Location = new Point(notOccursButton.Location.X, notOccursButton.Location.Y + (notOccursButton.Location.Y - occursButton.Location.Y));
				minuteUpDown.Location = new Point(notOccursButton.Bounds.Right, notOccursButton.Location.Y);
				minuteLabel.Location = new Point(minuteUpDown.Bounds.Right, minuteUpDown.Location.Y);
				// Keeps secondUpDown's X and only aligns its row with minuteUpDown.
				secondUpDown.Location = new Point(secondUpDown.Location.X, minuteUpDown.Location.Y);
				secondLabel.Location =  new Point(secondUpDown.Bounds.Right, secondUpDown.Location.Y);

				this.performWhenPanel.Visible = false;  // No point in having a separate area, when there's just a check box for releasing when ending

				// Fix the height of the bottom panel to be able to use it for backgrounding the OKCancelPanel and ensure that the two scenario settings checkboxes line up. 
				this.bottomPanel.Height = this.OKCancelPanel.Height + bottomPanel.DockPadding.Bottom + bottomPanel.DockPadding.Top;
			}
			else  // Player mode
			{
				// In player mode the timing panel and its caption are hidden instead of
				// rearranged.
				this.performActionWhenPanel.Visible = false;
				this.performEventText.Visible = false;
			}

			// Height leaves 36 pixels plus one OK-button height below the summary label; width
			// adds the label's left offset to its right edge for equal margins. For example, a
			// label from X 12 to 412 ending at Y 400 with a 23-pixel button gives a client size of
			// 424 x 459.
			int dY = selectedDrugLabel.Bounds.Bottom + 36 + OKButton.Height;
			int dX = selectedDrugLabel.Bounds.Right + selectedDrugLabel.Bounds.Left;
            this.ClientSize = new Size(dX, dY);

			// reposition ok and cancel buttons
			Size size =  OKCancelPanel.Size;
            Point location = OKCancelPanel.Location;
			// Size and location are read before undocking and then set again, so clearing Dock
			// does not leave the panel at a different position or size.
			OKCancelPanel.Dock = DockStyle.None;
			OKCancelPanel.Size = size; 
			OKCancelPanel.Location = location;
			// Panel width is four fifths of the client width and X is one tenth, which centres it.
			// With a 500-pixel client the panel is 400 wide at X 50 and each button is 133 wide.
			OKCancelPanel.Width = this.ClientSize.Width - (this.ClientSize.Width / 5);
			OKCancelPanel.Location = new Point(this.ClientSize.Width/10, OKCancelPanel.Location.Y);
			OKButton.Width = theCancelButton.Width = OKCancelPanel.Width / 3;
            // OK stays disabled until a drug is selected in drugsListBox_SelectedIndexChanged.
            OKButton.Enabled = false;

            // Compact layout when the dialog does not fit on the screen
            Screen scr = Screen.FromControl(this);
            // Compares the outer form height with the screen's working area and passes the excess
            // plus 10 pixels.
            if (Size.Height > scr.WorkingArea.Size.Height)
            {
                // Just fix the dialog some pixels
                DoCompactLayout(Size.Height - scr.WorkingArea.Size.Height + 10);
            }
		}

        /// <summary>
        /// Shortens the drug list by dY, moves every control below it up by the same amount, then
        /// runs AdjustLayout again. That recomputes the client size from the moved summary label
        /// and can call this method again if the form still does not fit.
        /// </summary>
        private void DoCompactLayout(int dY)
        {
            drugsListBox.Height = drugsListBox.Height - dY;

            MoveControlVertically(this.selectAdmLabel, dY);
            MoveControlVertically(this.panel1, dY);
            MoveControlVertically(this.selectAmountLabel, dY);
            MoveControlVertically(this.amountPanel, dY);
            MoveControlVertically(this.infusionLabel, dY);
			MoveControlVertically(this.performEventText, dY);
            MoveControlVertically(this.infusionPanel, dY);
			MoveControlVertically(this.performWhenPanel, dY);
            MoveControlVertically(this.doseSummaryLabel, dY);
            MoveControlVertically(this.selectedDrugLabel, dY);
            AdjustLayout();
        }

        /// <summary>
        /// A positive dY moves the control up.
        /// </summary>
        private void MoveControlVertically(Control c, int dY)
        {
            c.Location = new Point(c.Location.X, c.Location.Y - dY);
        }

        /// <summary>
        /// Resets slots fromIndex through maxRoutes-1 to an unchecked, disabled, blank state with
        /// no Tag; enableAnyRoutes and disableAnyRoutes later recognise unused slots by their null
        /// Image.
        /// </summary>
        private void clearButtons(int fromIndex)
        {
            for (int i = fromIndex; i < maxRoutes; i++)
            {
                routeButtons[i].Checked = false;
                routeButtons[i].Enabled = false;
                routeButtons[i].Image = null;
                routeButtons[i].BackgroundImage = null;
                routeButtons[i].Tag = null;
                routeLabels[i].Text = "";
            }
        }

		private void populateListTypes() {
		}

        /// <summary>
        /// Prevents the same string being added twice when a translated name equals the English
        /// name.
        /// </summary>
        private void AutoCompleteCollectionAdd(string name)
        {
            if(!autoCompleteCollection.Contains(name))
                autoCompleteCollection.Add(name);
        }
        
		/// <summary>
		/// Fills the search suggestions with the translated name, the English name, and one packed
		/// alias-plus-translated-name entry per alias; commitSearchBox unpacks that form back into
		/// a drug name.
		/// </summary>
		private void initAutoCompleteCollection()
		{
			ArrayList allDrugsArray = allDrugs.getDrugs();
			foreach(Drug drug in allDrugsArray) 
			{
				AutoCompleteCollectionAdd(drug.getTranslatedName());       //adds all valid translated drug names.
				AutoCompleteCollectionAdd(drug.getName());		           //adds all valid drug names in english.

				// Also add each alias packed together with the drug name
				foreach(string alias in drug.AliasNames)
				{
					autoCompleteCollection.Add(Drug.PackAliasAndDrugName(drug.getTranslatedName(), alias));
				}
			}
			searchBox.AutoCompleteCustomSource = autoCompleteCollection;
		}

		/// <summary>
		/// Resets the search text to the quick-search hint, reloads the list for the chosen
		/// category, then disables the route and amount parts because any previous drug choice no
		/// longer applies.
		/// </summary>
		private void listTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string selectedCategory = listTypeComboBox.SelectedItem as string;

            // The separator and empty entries leave the search text as it is.
            if (selectedCategory != separatorString && selectedCategory != "")
                searchBox.Text = Params.resTranslate("QuickSearch");
            
            // Index 1 lists every drug; the separator keeps the current list; any other entry is
            // looked up as a category by its display text.
            if (listTypeComboBox.SelectedIndex == 1) {
                loadAllDrugs();
            } else  if (selectedCategory == separatorString) {
                
            } else {
                DrugLib.DrugCategory category = allDrugs.nameToCategory(selectedCategory);
                loadDrugsByCategory(category);
            }
            
            noDrugSelected();
        }

		/// <summary>
		/// Replaces the list contents with every drug in the catalogue, in catalogue order.
		/// </summary>
		private void loadAllDrugs()
		{
			drugsListBox.Items.Clear();
			ArrayList allDrugsArray = allDrugs.getDrugs();
			foreach (Drug drug in allDrugsArray) 
			{
				drugsListBox.Items.Add(drug);
			}
		}

		/// <summary>
		/// Replaces the list contents with the drugs of one category; an empty category leaves the
		/// list empty, which noDrugSelected then disables.
		/// </summary>
		private void loadDrugsByCategory(DrugLib.DrugCategory category)
		{
			drugsListBox.Items.Clear();
			ArrayList drugs = allDrugs.getDrugsByCategory(category);
			foreach (Drug drug in drugs)
			{
				drugsListBox.Items.Add(drug);
			}			
		}

        // ! Not used - except for testing ! //
        void loadProbableDrugs()
        {
            // Reads one drug name per line from a file in the working directory. The first unknown
            // name throws, and the catch writes the message to the console, so the list keeps only
            // the drugs read before that line.
            drugsListBox.Items.Clear();
            try
            {
                using (StreamReader sr = new StreamReader("ProbableDrugs.txt"))
                {
                    String line;
                    // Read and display lines from the file until the end of 
                    // the file is reached.
                    while ((line = sr.ReadLine()) != null)
                    {
                        Drug d = allDrugs.getDrugFromDrugName(line);
                        if (d == null)
                        {
                            throw new Exception("drug not found: " + line);
                        }
                        else
                        {
                            drugsListBox.Items.Add(d);
                        }
                        Console.WriteLine(line);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
        }

		private void searchBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		// searchbox Enter_KeyPressed event 
		private void commitSearchBox()
		{
            // Unpacks the alias form produced by initAutoCompleteCollection and looks up the drug
            // name. An unknown name returns without changing anything; otherwise the list is
            // reduced to that one drug and selected, which raises
            // drugsListBox_SelectedIndexChanged and loads its routes.
            string aliasName;
            string drugName;

            Drug.UnpackAliasAndDrugName(searchBox.Text, out drugName, out aliasName);
            Drug drug = allDrugs.getDrugFromDrugName(drugName);
            
			if (drug == null)
				return;

			// Changing the category first raises listTypeComboBox_SelectedIndexChanged, so the
			// single search result must be added after that handler has rebuilt the list.
			listTypeComboBox.SelectedIndex = 0; // like "All Drugs"
			drugsListBox.Items.Clear();
			int searchedDrugIndex = drugsListBox.Items.Add(drug);
			drugsListBox.SetSelected(searchedDrugIndex, true);
        }

		// This ensures matching of all tabs. 
		void searchBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Only Return is acted on; other keys reach the text box unchanged.
			if(e.KeyData == Keys.Return)
			{
				commitSearchBox();
				dontExit = true; // when the RegisterDrugDialog is called as a drugInput control, this prevents the DrugInput from exiting, ensuring the ListTypeCombobox and searchbox controls remains intact and so on.
				searchBox.Visible = false; // This is a nice way of ensuring that the content of the searchBox remains. Trying to refresh the draw operation did not work.
				searchBox.Visible = true;
				// Focus returns to the box with its text selected, so the next search can be typed
				// straight over it.
				searchBox.Focus();
				searchBox.SelectAll();
			}
		}

		private void searchBox_Enter(object sender, System.EventArgs e)
		{
			// Selecting all on enter and on click lets a new search replace the previous text.
			searchBox.SelectAll();
		}

		private void searchBox_Click(object sender, System.EventArgs e)
		{
			searchBox.SelectAll();
		}

		private void listTypeComboBox_TextChanged(object sender, System.EventArgs e)
		{
		}

		// Disable labels and fields
		private void noDrugSelected()
		{
			// The list and its caption are enabled only when the list has entries, so an empty
			// category greys both out.
			selectDrugLabel.Enabled = drugsListBox.Items.Count > 0;
			drugsListBox.Enabled = drugsListBox.Items.Count > 0;

			noAdmRouteSelected();
		}
        
		/// <summary>
		/// Disables everything that depends on a route: route caption, buttons, amount panel,
		/// infusion panel and any-route box, and clears the summary text.
		/// </summary>
		private void noAdmRouteSelected()
		{
            selectAdmLabel.Enabled = false;
            clearButtons(0);

			selectAmountLabel.Enabled = false;
			amountPanel.Enabled = false;

            doseSummaryLabel.Enabled = false;

            selectedDrugLabel.Text = "";

			infusionPanel.Enabled = false;

			anyRouteCheckbox.Enabled = false;
		}

		// Not used in this version
		private void dumpDrugsAndRoutes()
		{
			// Writes every drug with its translated route names, via pictureNameMap, to an
			// indented XML file in the user's temp folder.
			XmlTextWriter writer = new XmlTextWriter(Path.GetTempPath() + "\\SapsDrugsAndRoutes.xml", null ); 
			writer.Formatting = System.Xml.Formatting.Indented; 
			writer.WriteStartDocument();
			writer.WriteWhitespace("\n");
			writer.WriteComment("SimMan3G Drugs and routes, " + DateTime.Today.ToShortDateString());
            writer.WriteWhitespace("\n");

			writer.WriteStartElement("Drugs");

			ArrayList drugs = allDrugs.getDrugs();
			string r;

			// Write all drugs and routes
			foreach(Drug drug in drugs) 
			{	
				writer.WriteStartElement("Drug");
				writer.WriteStartElement("DrugName");
				writer.WriteString(drug.getName());
				writer.WriteEndElement();

				foreach(FocusPictureType pic in drug.getRoutePictures())
				{
					r = pictureNameMap[pic];
					writer.WriteStartElement("Route");
					writer.WriteString(r);
					writer.WriteEndElement();  
				}

				writer.WriteEndElement();  		//End drug
			}
		
			writer.WriteEndElement();  			// End all
			writer.WriteEndDocument();
            writer.Close();
		}
		
		/// <summary>
		/// When a drug is picked, enables the route, summary and OK controls, clears any-route,
		/// builds the route buttons and refreshes the summary; if the selected item is not a Drug
		/// it shows an error and stops.
		/// </summary>
		private void drugsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            Drug drug;

			setConditionUpDownBox();

			// Setup lists
			drug = drugsListBox.SelectedItem as Drug;
			if(drug == null){
				MessageBox.Show(myResources.ErrorFoundNoDrugWithThatName);
				return;
			}

			selectedDrug = drug;

			// Enable/disable
			selectDrugLabel.Enabled = true;
			drugsListBox.Enabled = true;
			selectAdmLabel.Enabled = true;
			doseSummaryLabel.Enabled = true;
			anyRouteCheckbox.Enabled = true;
			// If the box was checked, unchecking it raises anyRouteCheckbox_CheckedChanged, which
			// re-enables the route buttons for the previous drug before they are rebuilt below.
			anyRouteCheckbox.Checked = false;  // Resets any route selection
			OKButton.Enabled = true;

            // Also checks and clicks the drug's default route when it has a button, which fills
            // the amount or infusion controls.
            setAdminRoutesForDrug(drug);

			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Fills route buttons in buttonOrder order with the drug's matching route pictures, then
		/// clears the unused slots. For example, pictures {Oral, IVBolus, IVDrip} give button 0
		/// IVBolus, button 1 IVDrip and button 2 Oral; buttons 3 to 7 are cleared.
		/// </summary>
		private void setAdminRoutesForDrug(Drug drug)
		{
			if(drug == null)
				return;

			ArrayList pictures = drug.getRoutePictures();
			FocusPictureType defaultPicture = drug.getDefaultRoutePicture();
            int routeButtonIndex = 0;
            int indexOfDefaultRoute = -1;
			
            foreach (FocusPictureType index in buttonOrder)
            {
                // Stops once all eight slots are used; routes later in buttonOrder get no button.
                if (routeButtonIndex >= maxRoutes)
                    break;
                foreach (FocusPictureType element in pictures)
                {
                    if (element == index)
                    {
                        routeButtons[routeButtonIndex].Image = pictureImageMap[element];
                        routeButtons[routeButtonIndex].BackgroundImage = normalButtonBackground;
                        routeButtons[routeButtonIndex].Tag = element;
                        routeButtons[routeButtonIndex].Checked = false;
                        routeButtons[routeButtonIndex].Enabled = true;

                        routeLabels[routeButtonIndex].Text = pictureNameMap[element];
						// A caption wider than 110% of its button that contains a space is split
						// at its last space onto two lines.
						if (this.routeLabels[routeButtonIndex].Size.Width > 1.1f * this.routeButtons[routeButtonIndex].Size.Width
							&& routeLabels[routeButtonIndex].Text.Contains(" "))
						{
							int indexOfSpace = this.routeLabels[routeButtonIndex].Text.LastIndexOf(" ");
							string txt = this.routeLabels[routeButtonIndex].Text;
							this.routeLabels[routeButtonIndex].Text = txt.Substring(0, indexOfSpace) + System.Environment.NewLine +
								txt.Substring(indexOfSpace + 1);
						}
						// Center the labels below the route buttons
						int buttonHorzCenter = this.routeButtons[routeButtonIndex].Location.X + this.routeButtons[routeButtonIndex].Size.Width/2;
						this.routeLabels[routeButtonIndex].Location = 
							new Point(buttonHorzCenter - this.routeLabels[routeButtonIndex].Size.Width/2, this.routeLabels[routeButtonIndex].Location.Y); 

                        if (element == defaultPicture)
                        {
                            indexOfDefaultRoute = routeButtonIndex;
                        }
                        
                        routeButtonIndex++;
                        // Each buttonOrder type fills at most one slot, even if the drug lists
                        // that picture more than once.
                        break;
                    }
                }
            }

            this.clearButtons(routeButtonIndex);

            // The default route is checked only if it received a button; checking it raises
            // routeButton_CheckedChanged for that button.
            if (indexOfDefaultRoute >= 0) {
                routeButtons[indexOfDefaultRoute].Checked = true;
                routeButtons[indexOfDefaultRoute].PerformClick(); 
            }
        }

        /// <summary>
        /// Returns the first button whose Tag equals the picture, or null if none does.
        /// </summary>
        private RadioButton getRouteButton(FocusPictureType picture)
        {
			for (int i = 0; i < maxRoutes; i++)
            {
			    if ((FocusPictureType)routeButtons[i].Tag == picture)
                {
				    return routeButtons[i];
			    }
            }

			return null;
		}

		/// <summary>
		/// Runs for both the button being unchecked and the one being checked; the unchecked one
		/// only gets its normal background back.
		/// </summary>
		private void routeButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!((RadioButton) sender).Checked)
            {
            	((RadioButton) sender).BackgroundImage = normalButtonBackground;
				return;
			}

            ((RadioButton) sender).BackgroundImage = selectedButtonBackground;
			
			FocusPictureType type = (FocusPictureType) (((RadioButton) sender).Tag);
			selectedRoutePicture = type;

			// IV drip enables the infusion start/stop panel; every other route enables the amount
			// panel.
			bool isInfusion = (selectedRoutePicture == FocusPictureType.IVDrip);

			selectAmountLabel.Enabled = !isInfusion;
			amountPanel.Enabled = !isInfusion;
			infusionPanel.Enabled = isInfusion;
			infusionLabel.Enabled = isInfusion;

			// Takes the first concentration whose route picture matches the checked button.
			foreach (Concentration conc in selectedDrug.getConcentrations())
			{
				if(conc.getRoutePicture() == selectedRoutePicture)
				{
					selectedRouteConcentration = conc;
					break;
				}
			}

			// Shows the icon for whether this route's dose is a weight, a mole amount or a unit
			// count.
			weightPictureBox.Visible = selectedRouteConcentration.doseIsWeight();
			molPictureBox.Visible = selectedRouteConcentration.doseIsMol();
			unitPictureBox.Visible = selectedRouteConcentration.doseIsUnit();

			updateValues();

			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Sets increment, maximum, decimals and default dose from the current concentration. For
		/// example, increment 0.5, 1 decimal and default 2 give tolerance maximum 20, tolerance 0.5
		/// and dose 2.0.
		/// </summary>
		private void updateValues() {
			doseNumericUpDown.Increment = (Decimal) (selectedRouteConcentration.getDoseIncrement());
			toleranceUpDown.Increment = (Decimal) (selectedRouteConcentration.getDoseIncrement());

            doseNumericUpDown.Maximum = (Decimal)(selectedRouteConcentration.getMaxDose());
			doseNumericUpDown.DecimalPlaces = selectedRouteConcentration.getDoseDecimals();
			toleranceUpDown.DecimalPlaces = doseNumericUpDown.DecimalPlaces;
			// Tolerance may go up to ten times the default dose.
			toleranceUpDown.Maximum = Convert.ToDecimal(selectedRouteConcentration.getDefaultDose()*10);
			// Tolerance starts at one increment, before the increment may be raised to 1 below.
			toleranceUpDown.Value =  toleranceUpDown.Increment;

			// An increment below 1 cannot be shown with no decimal places, so both boxes step by
			// 1.
			if(doseNumericUpDown.DecimalPlaces == 0 && doseNumericUpDown.Increment < 1)
				doseNumericUpDown.Increment = toleranceUpDown.Increment = 1;

			// Set after Maximum so the default fits, since NumericUpDown throws
			// ArgumentOutOfRangeException for a value above Maximum; a default of 0 makes
			// doseNumericUpDown_ValueChanged switch to the any-dose box.
			doseNumericUpDown.Value = Convert.ToDecimal(selectedRouteConcentration.getDefaultDose());

			fillWeightUpDownBox();
		}

		/// <summary>
		/// Fills the unit box with the current route's units or, with any route checked, the union
		/// of units from every concentration except NOADMIN and IVDRIP in first-seen order; then
		/// selects the preferred unit, falling back to the first entry.
		/// </summary>
		private void fillWeightUpDownBox()
		{
			// No selection before the clearing: Mono's Clear keeps the old index, and setting -1 on it then throws.
			unitUpDown.SelectedIndex = -1;
			unitUpDown.Items.Clear();

			Object[] strings = selectedRouteConcentration.getDrugUnits();
			if(anyRoute())
			{
				ArrayList allStrings = new ArrayList();
				foreach(Concentration concentration in selectedDrug.getConcentrations())
				{
					if((concentration.getRoute() != AdminType.NOADMIN) &&
						(concentration.getRoute() != AdminType.IVDRIP))
					{
						foreach(string s in concentration.getDrugUnits()) 
						{
							if(!allStrings.Contains(s))
								allStrings.Add(s);
						}
					}
				}
				strings = allStrings.ToArray();
			}

            // for translation
            foreach (string s in strings)
            {
                // Every string, including units gathered from other routes, is converted through
                // the current route's concentration.
                Unit u = selectedRouteConcentration.getUnitFromString(s);
                unitUpDown.Items.Add(u);
            }

			// find selected string for copy
			Unit selectedUnit = selectedRouteConcentration.getRateUnit();
			bool selectedRouteIsWeight = false;
			// With any route checked, the default concentration's rate unit is preferred; if that
			// concentration is an IV drip or has no route, "mg" is selected instead.
			if(anyRoute() && selectedDrug.getDefaultConcentration() != null)
			{
				if(selectedDrug.getDefaultConcentration().getRoute() == AdminType.IVDRIP ||
					selectedDrug.getDefaultConcentration().getRoute() == AdminType.NOADMIN)
				{
					selectedRouteIsWeight = true;
				}
				selectedUnit = selectedDrug.getDefaultConcentration().getRateUnit();
			}
			
			string unitString = selectedUnit.ToString();

			if(selectedRouteIsWeight)
				unitString = "mg";

			// There is no break, so if two units print the same, the later one ends up selected.
			foreach(Unit u in unitUpDown.Items) 
			{
				if(u.ToString() == unitString)
				{
					unitUpDown.SelectedIndex = unitUpDown.Items.IndexOf(u);
				}
			}

			// Falls back to the first unit when no preferred unit matched; an empty list stays
			// unselected.
			if(unitUpDown.SelectedIndex == -1 && unitUpDown.Items.Count>0)
				unitUpDown.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Each new drug selection starts from the first condition, which re-enables tolerance
		/// through the change handler.
		/// </summary>
		private void setConditionUpDownBox()
		{
            conditionUpDown.SelectedIndex = 0;
		}
        
		/// <summary>
		/// Builds "name dose, route" from whichever panel is enabled. For example, condition "=",
		/// dose 5, unit mg and tolerance 0.5 give "Name = 5 mg +/-0.5 mg, Route".
		/// </summary>
		private void updateSelectedDrugLabel()
		{
			if(selectedDrug == null)
				return;

			string drugName = selectedDrug.getTranslatedName();
			string admRoute = pictureNameMap[selectedRoutePicture];
			string dose = string.Empty;
			if(amountPanel.Enabled)
			{
				// Refreshes selectedDose from the numeric box even when any dose is shown.
				selectedDose = Convert.ToDouble(doseNumericUpDown.Value);
				if(anyDoseSelected)
				{
					dose = anyDoseUpDown.Text;
				}
				else
				{
					dose = conditionUpDown.SelectedItem.ToString() + " " + selectedDose.ToString() + " " + unitUpDown.Text;
					// Tolerance is added only while its box is enabled: the first condition and
					// not any dose.
					if(toleranceUpDown.Enabled)
						dose = dose + " +/-" + toleranceUpDown.Value.ToString() + " " + unitUpDown.Text;
				}
				// The route name is replaced by the any-route text only in the amount branch.
				if(anyRouteCheckbox.Checked)
				{
					admRoute = Params.resTranslate("anyRouteText");
				}
			}
			else if(infusionPanel.Enabled)
			{
				// For infusions the summary shows only the start or stop button text in place of a
				// dose.
				if(infusionStartRadioButton.Checked)
				{
					dose = infusionStartRadioButton.Text;
				}
				else
				{
					dose = infusionStopRadioButton.Text;
				}
			}
			else
			{
				// Reached when neither panel is enabled. If the dose changes, setting it to 0
				// raises doseNumericUpDown_ValueChanged, which shows the any-dose box and
				// re-enters this method once.
				doseNumericUpDown.Value = 0;
				//Switch rate between weight and volume:
				Unit rateUnit = selectedRouteConcentration.getRateUnit();
				DrugLib.UnitValue drugValue = new UnitValue(selectedRate, rateUnit);

				string volRate;
				string weightRate;

				// Shows the rate in both volume and weight form using the concentration;
				// selectedDose receives the volume figure in either branch.
				if(drugValue.unit.unitIsVolume())
				{
					volRate = drugValue.value.ToString() + " " + drugValue.unit.ToString();

					// Convert the volume rate to a weight rate using the concentration
					UnitValue weightRateUnitValue =  selectedRouteConcentration.GetWeightRateFromVolRate(drugValue);

					weightRate = weightRateUnitValue.value.ToString() + " " + weightRateUnitValue.unit.ToString();
					selectedDose = drugValue.value;
				}
				else
				{
					weightRate = drugValue.value.ToString() + " " + drugValue.unit.ToString();

					UnitValue weightRateUnitValue =  selectedRouteConcentration.GetVolRateFromWeightRate(drugValue);

					volRate = weightRateUnitValue.value.ToString() + " " + weightRateUnitValue.unit.ToString();
					selectedDose = weightRateUnitValue.value;
				}
                dose = volRate + " = " + weightRate;
			}
			selectedDrugLabel.Text = drugName + " " + dose + ", " + admRoute;
		}

		private void RegisterDrugDialog_Paint(object sender, PaintEventArgs e)
		{
		}
		/// <summary>
		/// Mirrors the chosen unit into the caption beside the dose and refreshes the summary.
		/// </summary>
		private void weightVolumeUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			weightVolumeLabel.Text = this.unitUpDown.Text;
			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Toggles between any-route mode and the chosen route, then refills the units, because
		/// any-route uses the union across routes.
		/// </summary>
		private void anyRouteCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(anyRouteCheckbox.Checked)
			{
				enableAnyRoutes();
			}
			else
			{
				disableAnyRoutes();
			}
			fillWeightUpDownBox();
			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Switches to an amount entry that is not tied to one route, even if an IV drip was
		/// checked, and disables only the buttons that hold a route image.
		/// </summary>
		private void enableAnyRoutes()
		{
			// Enable the proper amount box
			selectAdmLabel.Enabled = false;
			selectAmountLabel.Enabled = true;
			amountPanel.Enabled = true;

			// Disable infusion units
			infusionPanel.Enabled = false;
			infusionLabel.Enabled = false;

			// Disable route buttons
			foreach (RadioButton rb in routeButtons)
			{
				if(rb.Image != null)
					rb.Enabled = false;
			}
			
			// An IV drip route needs its units refilled, since its own unit list does not apply to
			// a non-infusion amount.
			if(selectedRoutePicture == FocusPictureType.IVDrip)
				fillWeightUpDownBox();
		}

		/// <summary>
		/// Restores the panels for the checked route and re-enables only the buttons that hold a
		/// route image; cleared slots stay disabled.
		/// </summary>
		private void disableAnyRoutes()
		{

			// Enable route label
			selectAdmLabel.Enabled = true;

			// Enable/disable the proper amount box
			bool isInfusion = (selectedRoutePicture == FocusPictureType.IVDrip);

			selectAmountLabel.Enabled = !isInfusion;
			amountPanel.Enabled = !isInfusion;
			
			infusionPanel.Enabled = isInfusion;
			infusionLabel.Enabled = isInfusion;

			// Enable route buttons
			foreach (RadioButton rb in routeButtons)
			{
				if (rb.Image != null)
				{
					rb.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Tolerance is meaningful only for the first condition (an exact amount), so the other
		/// conditions disable it.
		/// </summary>
		private void conditionUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			toleranceUpDown.Enabled = (conditionUpDown.SelectedIndex == 0);
			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Shared by both infusion radio buttons; only the summary depends on the choice.
		/// </summary>
		private void infusionStartRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			updateSelectedDrugLabel();
		}

		private void toleranceUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			updateSelectedDrugLabel();
		}

		private void doseNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// DrugsLib allows 0 doses, but the regular RegisterDrugInput dialog does not
			if (doseNumericUpDown.Value == 0)
			{
				// The dose value stays 0 behind the any-dose box; getAttributes writes "AD"
				// instead of the value.
				enableAnyDose(true);
			}
			else if (!doseNumericUpDown.Visible)
			{
				enableAnyDose(false);
			}
			updateSelectedDrugLabel();
		}

		/// <summary>
		/// Choosing index 0 ("1") raises the dose by one increment and returns to the numeric box.
		/// If that would pass Maximum, the selection snaps back to any dose. For example, value 0,
		/// increment 0.5 and maximum 100 give a dose of 0.5.
		/// </summary>
		private void anyDoseUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			if(anyDoseUpDown.SelectedIndex == 0)
			{
				if(doseNumericUpDown.Maximum >= doseNumericUpDown.Value + doseNumericUpDown.Increment)
				{	
					// Setting a non-zero value while the numeric box is hidden also calls
					// enableAnyDose(false) through doseNumericUpDown_ValueChanged.
					doseNumericUpDown.Value = doseNumericUpDown.Value + doseNumericUpDown.Increment;
					enableAnyDose(false);
				}
				else
				{
					anyDoseUpDown.SelectedIndex = 1;
				}
			}
		}

		/// <summary>
		/// Overlays anyDoseUpDown at the numeric box's position and size, or hides it again, and
		/// enables or disables the unit and tolerance boxes to match.
		/// </summary>
		private void enableAnyDose(bool enable)
		{
			if(enable)
			{
				// Index 1 is the any-dose entry, so the change handler takes no action for it.
				anyDoseUpDown.SelectedIndex = 1;
				anyDoseUpDown.Location = doseNumericUpDown.Location;
				anyDoseUpDown.Size = doseNumericUpDown.Size;

				anyDoseUpDown.Visible = true;
				anyDoseSelected = true;
				doseNumericUpDown.Visible = false;
				unitUpDown.Enabled = false;
				toleranceUpDown.Enabled = false;
			}
			else
			{
				anyDoseUpDown.Visible = false;
				anyDoseSelected = false;
				doseNumericUpDown.Visible = true;
				unitUpDown.Enabled = true;
				toleranceUpDown.Enabled = true;

			}
		}

		// command:comparedrug
		public bool drugIsUnique(DrugInputs drugInputToCompare)
		{
			// names
			if(selectedDrug.getName() != drugInputToCompare.getSelectedDrug().getName())
				return true;
			
			// any route
			if((!(anyRouteCheckbox.Checked || drugInputToCompare.anyRoute())))
			{

				// if routes
				if(selectedRouteConcentration.getRoute() != drugInputToCompare.getSelectedRoute())
					return true;
			}

            // Reaching this point means the same drug and either matching routes or any route on
            // one side. Two infusions differ only in start versus stop; an infusion compared with
            // a non-infusion goes on to the dose checks.
            if (selectedRouteIsInfusion() && drugInputToCompare.selectedRouteIsInfusion())
            {
                // if IVDrips are set	
                if (startInfusionIsSelected() == drugInputToCompare.startInfusionIsSelected())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }		

			// any dose
			if(anyDoseSelected || drugInputToCompare.anyDoseIsSelected())
			{
				// Always compare equal to any dose
				return false;
			}

			{
				//Amounts	
				UnitValue uv = new UnitValue(getSelectedUnitValue());
				// Each dose becomes an interval of total width equal to its tolerance, centred on
				// the dose: 5 with tolerance 1 spans 4.5 to 5.5. The other side's values are
				// converted into this side's unit before comparing.
				UnitValue uvp = new UnitValue(uv.value + getTolerance()/2, uv.unit);
				UnitValue uvm = new UnitValue(uv.value - getTolerance()/2, uv.unit);

				UnitValue oui = new UnitValue(drugInputToCompare.getSelectedUnitValue());			
				UnitValue oui_p = new UnitValue(oui.value + drugInputToCompare.getTolerance()/2, oui.unit);
				UnitValue oui_m = new UnitValue(oui.value - drugInputToCompare.getTolerance()/2, oui.unit);

				oui = oui.convertTo(uv.unit);
				oui_p = oui_p.convertTo(uv.unit);
				oui_m = oui_m.convertTo(uv.unit);

				// Returns true only when the two conditions cannot be met by one amount. For
				// example, "=" 5±1 (4.5–5.5) against "=" 7±1 (6.5–7.5): 5.5 < 6.5, so the pair is
				// unique.
				if(conditionUpDown.SelectedItem.ToString() == "=")
				{
					if(drugInputToCompare.getSelectedCondition() == "=")
					{
						if((uvm.value > oui_p.value ) || (uvp.value < oui_m.value))
							return true;
					}
					else if(drugInputToCompare.getSelectedCondition() == "<")
					{
						if(uvm.value > oui.value )
							return true;
					}
					else if(drugInputToCompare.getSelectedCondition() == ">")
					{
						if(uvp.value < oui.value)
							return true;
					}
				}
				else if(conditionUpDown.SelectedItem.ToString() == "<")
				{
					if(drugInputToCompare.getSelectedCondition() == "=")
					{
						// Example: "< 5" against "= 7±1": the other interval starts at 6.5, above
						// 5, so they cannot overlap.
						if(oui_m.value > uv.value)
							return true;
					}
					else if(drugInputToCompare.getSelectedCondition() == ">")
					{
						// Example: "< 3" against "> 5" cannot both hold, so the pair is unique.
						if(uv.value < oui.value)
							return true;
					}
				}
				else if(conditionUpDown.SelectedItem.ToString() == ">")
				{
					if(drugInputToCompare.getSelectedCondition() == "=")
					{
						if(oui_p.value < uv.value)
							return true;
					}
					else if(drugInputToCompare.getSelectedCondition() == "<")
					{
						if(uv.value > oui.value)
							return true;
					}
				}
			}
			// Pairs not separated above, including two "<" or two ">" conditions, count as
			// overlapping.
			return false;
		}
        
        

		// Accessors
		public Drug getSelectedDrug()
		{
			// Null until a drug has been selected or unpacked.
			return selectedDrug;
		}

		public bool anyRoute()
		{
			return anyRouteCheckbox.Checked;
		}

		public AdminType getSelectedRoute()
		{
			// Route of the chosen concentration, regardless of the any-route box.
			return selectedRouteConcentration.getRoute();
		}

        public bool selectedRouteIsInfusion()
        {
            // Based on the checked button, not on whether the infusion panel is enabled.
            return selectedRoutePicture == FocusPictureType.IVDrip;
        }

		public bool startInfusionIsSelected()
		{
			return infusionStartRadioButton.Checked;
		}
        
		public bool anyDoseIsSelected()
		{							
			return anyDoseSelected;
		}
		
		public UnitValue getSelectedUnitValue()
		{
			// Combines the cached selectedDose with the unit object selected in unitUpDown.
			return new UnitValue(selectedDose, (Unit)unitUpDown.SelectedItem);
		}

		public double getTolerance()
		{
			// Returned as the full tolerance width; drugIsUnique halves it on each side.
			return(double) toleranceUpDown.Value;
		}
		
		public string getSelectedCondition()
		{
			// The displayed condition text, which drugIsUnique compares against "=", "<" and ">".
			return conditionUpDown.SelectedItem.ToString();
		}

		public override bool isEventType()
		{
			// Marks this element as an event condition.
			return true;
		}
        
		public override void UnPackAttributes(string attributes)
		{	
			//selectedDrug;id,admRouteId;value,unit;tolerance;start/stop;conditionId

			if(attributes == null)
				attributes = "";

            // Tokens in order are: drug, route or "AR", dose or "AD", unit, tolerance, start/stop,
            // condition index. Each is applied only if present, so a short string leaves later
            // settings unchanged, and null is read as empty.
            SupportClass.Tokenizer indexer = new SupportClass.Tokenizer(attributes, ";");

            if (indexer.HasMoreTokens())
            {
                selectedDrug = allDrugs.getDrugFromDrugEnumString(indexer.NextToken());
                // Selecting the drug raises drugsListBox_SelectedIndexChanged, which builds the
                // buttons and applies the default route before the route token overrides it.
                drugsListBox.SelectedItem = selectedDrug;
            }

            if (indexer.HasMoreTokens())
            {
                string admTypeString = indexer.NextToken();
                if (admTypeString == "AR")
                {
                    // Checking the box raises anyRouteCheckbox_CheckedChanged, which switches to a
                    // route-independent amount.
                    anyRouteCheckbox.Checked = true;
                }
                else
                {
                    foreach (Concentration concentration in selectedDrug.getConcentrations())
                    {
                        // The route token is compared as an integer with the AdminType value;
                        // int.Parse throws FormatException for any token that is neither "AR" nor
                        // numeric.
                        if (((int)(concentration.getRoute())) == int.Parse(admTypeString))
                        {
							// Checking the button runs routeButton_CheckedChanged, and
							// updateValues resets the limits and the default dose before the
							// stored dose is applied.
							this.getRouteButton(concentration.getRoutePicture()).Checked = true;
							this.updateValues();
                            break;
                        }
                    }
                }
            }

            if (indexer.HasMoreTokens())
            {
                string valueString = indexer.NextToken();
                if (valueString == "AD")
                {
                    enableAnyDose(true);
                }
                else
                {
                    enableAnyDose(false);
                    // Both '.' and ',' are turned into the current culture's decimal separator, so
                    // "2,5" and "2.5" parse the same in any culture.
                    valueString = valueString.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    valueString = valueString.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    // An IV drip has no stored dose, so the value token is not applied to it.
                    if (selectedRouteConcentration.getRoute() != DrugLib.AdminType.IVDRIP)
                    {
                        decimal val = Convert.ToDecimal(valueString);
                        // Minimum and Maximum are widened to take the stored value so that setting
                        // Value does not throw; a stored 1500 with Maximum 1000 raises Maximum to
                        // 1500.
                        if (this.doseNumericUpDown.Minimum > val)
                        {
                            this.doseNumericUpDown.Minimum = val;
                        }
                        if (this.doseNumericUpDown.Maximum < val)
                        {
                            this.doseNumericUpDown.Maximum = val;
                        }                        
                        this.doseNumericUpDown.Value = val;
                    }
                    
                }                
            }

            if (indexer.HasMoreTokens())
            {
                string unitString = indexer.NextToken();
                // Stored units may use "µ", while the unit list prints "mc"; if nothing matches,
                // the current unit stays selected.
                unitString = unitString.Replace("µ", "mc");
                foreach (Unit unit in unitUpDown.Items)
                {
                    if (unit.ToString() == unitString)
                    {
                        unitUpDown.SelectedIndex = unitUpDown.Items.IndexOf(unit);
                        break;
                    }
                }
            }

            if (indexer.HasMoreTokens())
            {
                string tolString = indexer.NextToken();
                tolString = tolString.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                tolString = tolString.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                try
                {
                    toleranceUpDown.Value = Convert.ToDecimal(tolString);
                }
                catch (Exception)
                {
                    //Calculator would set "NA" as tolerance if it is a <, >
                    //when adding such a drug condition back to calculator, just leave it be.
                }
            }
            if (indexer.HasMoreTokens())
            {
                string startStopString = indexer.NextToken();
                // "1" selects start and "0" selects stop; the "NA" written for non-infusions
                // leaves the radio buttons as they are.
                if (startStopString == "1")
                {
                    infusionStartRadioButton.Checked = true;
                }
                else if (startStopString == "0")
                {
                    infusionStopRadioButton.Checked = true;
                }
            }

            // A missing condition token gives index 0; a non-numeric one shows an error and also
            // gives 0.
            int eventTypeIndex = 0;
            if (indexer.HasMoreTokens())
            {
                string indexString = indexer.NextToken();

                try
                {
                    eventTypeIndex = Convert.ToInt32(indexString);
                }
                catch
                {
                    MessageBox.Show(String.Format(myResources.ErrorUnpackingDrugAttributes, indexString), myResources.Error);
                }
            }
            // Raises conditionUpDown_SelectedItemChanged, which enables tolerance only for index
            // 0.
            conditionUpDown.SelectedIndex = eventTypeIndex;

            updateSelectedDrugLabel();
        }

		public override void setAttributes()
		{			
			// Snapshot restored by onCancel.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes()
		{
			//selectedDrug;id,admIndex;value,unit;tolerance;start/stop;conditionId
			if(drugsListBox.SelectedIndex == -1)
				return "";
			// The drug is written as its numeric id and the route as its numeric AdminType value.
			// A full result looks like "id;route;2,5;mg;0,5;NA;0;", with a trailing separator.
			string attributes = ((int)selectedDrug.getId()).ToString() + ";";
						
			if(anyRouteCheckbox.Checked)
				attributes += "AR";
			else
				attributes += ((int)(selectedRouteConcentration.getRoute())).ToString();
			
			attributes += ";";
			
			if(anyDoseSelected)
				attributes += "AD";
			else
			{
				string value = doseNumericUpDown.Value.ToString();
				// The dose always uses ',' as its decimal mark; UnPackAttributes accepts either
				// mark.
				value = value.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ",");
				attributes += value;
			}
			attributes += ";";
			
			attributes += unitUpDown.Text + ";";
			// Tolerance is written with the current culture's formatting, not normalised like the
			// dose.
			attributes += toleranceUpDown.Value.ToString() + ";";

			// The infusion flag is "1" or "0" only while the infusion panel is enabled; otherwise
			// "NA".
			if(infusionPanel.Enabled)
			{
				if(infusionStartRadioButton.Checked)
					attributes += "1";
				else
					attributes += "0";
			}
			else
				attributes += "NA";

			attributes += ";";
			attributes += (conditionUpDown.SelectedIndex).ToString();
			attributes += ";";

			return attributes;
		}

		public override IConditionType writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ConditionsType conditions)
		{
			// With no drug selected, nothing is added to the conditions and null is returned.
			if(drugsListBox.SelectedIndex ==-1)
				return null;

            AnyConditionType acol = new AnyConditionType();
			
            IConditionType condition;

            // The category name is the enum member name in upper case, passed through the
            // translator.
            string category = Translator.drugCategoryTranslate(Enum.GetName(typeof(DrugCategory), selectedDrug.getCategory()).ToUpper()); 
			
            Concentration selUC;
            // if "any route" was selected we need to use a real anytime condition if "any dose" is selected too
            // otherwise we need to select an route, usually the default or (if unavailable) the first one.
            // NEW DESIGN: We will only allow a unique route without the use of a calculator, so the query dialog
            // will need to offer to select one route if several are available.
            if (this.anyRouteCheckbox.Checked)
            {
                // Any route together with any dose leaves selUC null, which leads to the final
                // branch with no admin info and NaN dose and tolerance.
                if ( anyDoseSelected )
                {
                    selUC = null;
                }
                else
                {
                    // Any route with a specific dose falls back to the default concentration and
                    // logs a conversion note.
                    selUC = this.selectedDrug.getDefaultConcentration();
                    string infoText = "The event condition " + getIdentification(false) + " was replaced with " + getIdentification(true) +
						". You probably want to specify the route as this have great impact on the response time of the drug.";
					Unified.log(Unified.LogCategoryEnum.Conversion, infoText);
                }
            }
            else
            {
                selUC = this.selectedRouteConcentration;
            }

            DrugLib.Unit selectedUnit = ((DrugLib.Unit)this.unitUpDown.SelectedItem);
			// When no unit is selected, the concentration's rate unit is used and the substitution
			// is logged.
			if ((selectedUnit == null) && (selUC != null))
			{
				selectedUnit = selUC.getRateUnit();
				Unified.log(Unified.LogCategoryEnum.Conversion, string.Format("Selected unit for conversion for {0}, was not found, using {1} instead.", (Unified.DRUG_ID_PREFIX + Unified.toUnifiedString(selectedDrug.getId())), selectedUnit.ToString()));
			}
			
			List<Unified.AdminInfo> aILs = new List<Unified.AdminInfo>();
            
            // Infusions are special cases, since they may be weight, volume or weightpr time.
            if (selUC != null)
            {
                // IVDRIP does not have an administration route (rather a transition), as with the scenario files format
                // They may be weight, volume or weightpr time

                if (selUC.getRoute() == AdminType.IVDRIP || selUC.getRoute() == AdminType.NOADMIN)
                {
                    Unified.AdminInfo aI;

                    // A unit for which unitIsPrPt holds is multiplied by a time element with
                    // exponent 1, and the admin info is marked relative to patient weight.
                    if (selectedUnit.unitIsPrPt())
                    {
                        // Volume pr time (if it isn't weight pr time): "ml/h"
						aI =
						    new Unified.AdminInfo
						    {
                                concentration = selUC,
                                unit = selectedUnit.mul(new Unit(new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.PREFIX_NONE, 1)))
						    };
						aI.relativePatientWeight = true;
                    }
                    else
                    {
						aI =
						    new Unified.AdminInfo
						    {
                                concentration = selUC,
                                unit = selectedUnit
						    };
					}
                    aILs.Add(aI);
                    
					// For infusions the flag passed is "not started"; WhenStarted is then set
					// explicitly on the returned infusion condition.
					acol =
						Unified.getDrugCondition(
                            this.selectedDrug,
							aILs,
							anyDoseSelected ? double.NaN : (double)doseNumericUpDown.Value,
							(double)toleranceUpDown.Value,
							category,
							!infusionStartRadioButton.Checked,
							out condition);

                    acol.DrugInfusionCondition.WhenStarted = infusionStartRadioButton.Checked;
                }
                else
                {
                    Unified.AdminInfo aI = 
                        new Unified.AdminInfo
                        {
                            concentration = selUC,
                            unit = selectedUnit
                        }; 
                    
                    aILs.Add(aI);
                    
                    acol =
						Unified.getDrugCondition(
                            this.selectedDrug,
							aILs,
							anyDoseSelected ? double.NaN : (double)doseNumericUpDown.Value,
							(double)toleranceUpDown.Value,
							category,
							false,
							out condition);

					// The operator is set from the condition text only when the amount part
					// exists; any other text leaves the operator getDrugCondition produced.
					if (acol.DrugAmountCondition.Amount != null)
					{
						// do we have some constraints on the operator compared to the drug condition.
						// if we have an OR drugcondition then replace the constraint on the amount (the value part):
						if (conditionUpDown.SelectedItem.ToString() == "=")
						{
							acol.DrugAmountCondition.Amount.TestOperator = ConditionOperatorEnum.EQUAL;
						}
						else if (conditionUpDown.SelectedItem.ToString() == "<")
						{
							acol.DrugAmountCondition.Amount.TestOperator = ConditionOperatorEnum.LESS;
						}
						else if (conditionUpDown.SelectedItem.ToString() == ">")
						{
							acol.DrugAmountCondition.Amount.TestOperator = ConditionOperatorEnum.GREATER;
						}
					}
                }
            }
            
            // Any route, any dose
			else
			{
				acol =
					Unified.getDrugCondition(
                        this.selectedDrug,
						aILs,
						double.NaN,
						double.NaN,
						category,
						false,
						out condition);
			}
							
			// Every path sets the transition to AFTER on the condition that getDrugCondition
			// returned through its out parameter.
			condition.Transition = TransitionEnum.AFTER;

            // Get the modified acol:							
            conditions.ConditionCol.Add(acol);
			// The collection receives the wrapper acol, while the caller gets the inner condition.
			return condition;
		}

		// Only for old type files
		public override string getAssociatedCode()
		{
			// Gives the generator's empty code result.
			return TCLCodeGenerator.TCLNothing();
		}
		public override string getIdentification()
		{
            // The editor's unified-format setting decides whether any route is described as the
            // default route.
            return getIdentification(ScenEdit.Get().ConvertToUnifiedFormat);
        }

        /// <summary>
        /// Builds the readable description of this condition, used in logs and by callers. An
        /// infusion gives "Name Start, Route"; an amount gives "Name = 5 mg +/- 0.5 mg, Route".
        /// </summary>
        private string getIdentification(bool forceBolusRouteWhenAny)
        {
            string admRoute;
            string actionToPerform;
			string identification ="";
        
			if(infusionPanel.Enabled)
			{
				if(infusionStartRadioButton.Checked)
					actionToPerform = " " + this.infusionStartRadioButton.Text;
				else
					actionToPerform = " " + this.infusionStopRadioButton.Text;

				// The route name comes from the concentration even when the any-route box is
				// checked.
				identification = selectedDrug.getTranslatedName() + actionToPerform + ", " + allDrugs.getRouteName(selectedRouteConcentration.getRoute());
			}
			else
			{
				string actionString;
				actionToPerform = "";
				if(anyRouteCheckbox.Checked)
                {
                    if (forceBolusRouteWhenAny)
                    {
                        // When converting, any route is described as the default route, matching
                        // the default concentration that writeToUnifiedFormat uses.
                        admRoute = "default route";
                    }
                    else
                    {
                        admRoute = Params.resNoTranslate("UseAnyRouteText");
                    }
                }
				else
                {
					admRoute = allDrugs.getRouteName(selectedRouteConcentration.getRoute());
				}
				if(anyDoseSelected)
                {
					actionString = Params.resNoTranslate("AnyDoseText");
                }
				else
                {
					actionString = this.conditionUpDown.Text;
					actionString = actionString + " " + doseNumericUpDown.Value.ToString();
					actionString = actionString + " " + unitUpDown.Text;
					// Tolerance is added only for the first condition.
					if(conditionUpDown.SelectedIndex == 0)
						actionString = actionString + " +/- " + toleranceUpDown.Value.ToString() + " " + unitUpDown.Text;
				}
                identification = selectedDrug.getTranslatedName() + " " + actionString + ", " + admRoute;
			} 
            return identification;
        }

		public override void onExit()
		{
				// Skips exactly one exit after Return was pressed in the search box, then lets
				// later exits through.
				if(dontExit == true)
				{
					dontExit = false;
					return;
				}
			base.onExit();
		}
        
        
		protected override void onCancel()
		{
			// Restores the state captured by setAttributes; a null snapshot is read as empty, so
			// only the condition is reset to index 0.
			UnPackAttributes(theCancelAttributes);
		}

		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, before the base class
			// cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates the controls and applies localized layout from resources. All eight route
		/// buttons share routeButton_CheckedChanged, both infusion buttons share one handler, and
		/// the start button begins checked.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrugInputs));
            this.categoryLabel = new System.Windows.Forms.Label();
            this.listTypeComboBox = new System.Windows.Forms.ComboBox();
            this.orLabel = new System.Windows.Forms.Label();
            this.searchBox = new System.Windows.Forms.TextBox();
            this.drugsListBox = new System.Windows.Forms.ListBox();
            this.selectAdmLabel = new System.Windows.Forms.Label();
            this.selectAmountLabel = new System.Windows.Forms.Label();
            this.amountPanel = new System.Windows.Forms.Panel();
            this.conditionUpDown = new System.Windows.Forms.DomainUpDown();
            this.toleranceUpDown = new System.Windows.Forms.NumericUpDown();
            this.anyDoseUpDown = new System.Windows.Forms.DomainUpDown();
            this.unitUpDown = new System.Windows.Forms.DomainUpDown();
            this.weightPictureBox = new System.Windows.Forms.PictureBox();
            this.doseNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.unitPictureBox = new System.Windows.Forms.PictureBox();
            this.molPictureBox = new System.Windows.Forms.PictureBox();
            this.weightVolumeLabel = new System.Windows.Forms.Label();
            this.toleranceLabel = new System.Windows.Forms.Label();
            this.selectedDrugLabel = new System.Windows.Forms.Label();
            this.doseSummaryLabel = new System.Windows.Forms.Label();
            this.selectDrugLabel = new System.Windows.Forms.Label();
            this.routeButton2 = new System.Windows.Forms.RadioButton();
            this.routeButton3 = new System.Windows.Forms.RadioButton();
            this.routeButton4 = new System.Windows.Forms.RadioButton();
            this.routeButton5 = new System.Windows.Forms.RadioButton();
            this.routeButton6 = new System.Windows.Forms.RadioButton();
            this.routeButton7 = new System.Windows.Forms.RadioButton();
            this.routeLabel1 = new System.Windows.Forms.Label();
            this.routeLabel2 = new System.Windows.Forms.Label();
            this.routeLabel4 = new System.Windows.Forms.Label();
            this.routeLabel3 = new System.Windows.Forms.Label();
            this.routeLabel5 = new System.Windows.Forms.Label();
            this.routeLabel6 = new System.Windows.Forms.Label();
            this.routeLabel7 = new System.Windows.Forms.Label();
            this.routeButton1 = new System.Windows.Forms.RadioButton();
            this.infusionLabel = new System.Windows.Forms.Label();
            this.infusionPanel = new System.Windows.Forms.Panel();
            this.infusionStopRadioButton = new System.Windows.Forms.RadioButton();
            this.infusionStartRadioButton = new System.Windows.Forms.RadioButton();
            this.anyRouteCheckbox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.routeLabel8 = new System.Windows.Forms.Label();
            this.routeButton8 = new System.Windows.Forms.RadioButton();
            this.performActionWhenPanel = new System.Windows.Forms.Panel();
            this.performEventText = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.amountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toleranceUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.weightPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doseNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.molPictureBox)).BeginInit();
            this.infusionPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.panel1);
            this.contentPanel.Controls.Add(this.performEventText);
            this.contentPanel.Controls.Add(this.infusionLabel);
            this.contentPanel.Controls.Add(this.searchBox);
            this.contentPanel.Controls.Add(this.selectDrugLabel);
            this.contentPanel.Controls.Add(this.orLabel);
            this.contentPanel.Controls.Add(this.categoryLabel);
            this.contentPanel.Controls.Add(this.listTypeComboBox);
            this.contentPanel.Controls.Add(this.drugsListBox);
            this.contentPanel.Controls.Add(this.selectAdmLabel);
            this.contentPanel.Controls.Add(this.selectAmountLabel);
            this.contentPanel.Controls.Add(this.doseSummaryLabel);
            this.contentPanel.Controls.Add(this.selectedDrugLabel);
            this.contentPanel.Controls.Add(this.performActionWhenPanel);
            this.contentPanel.Controls.Add(this.infusionPanel);
            this.contentPanel.Controls.Add(this.amountPanel);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            resources.ApplyResources(this.performWhenPanel, "performWhenPanel");
            resources.ApplyResources(this.grpPerformWhen, "grpPerformWhen");
            resources.ApplyResources(this.testButton, "testButton");
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            resources.ApplyResources(this.OKButton, "OKButton");
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // categoryLabel
            // 
            resources.ApplyResources(this.categoryLabel, "categoryLabel");
            this.categoryLabel.BackColor = System.Drawing.Color.Transparent;
            this.categoryLabel.Name = "categoryLabel";
            // 
            // listTypeComboBox
            // 
            this.listTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.listTypeComboBox, "listTypeComboBox");
            this.listTypeComboBox.FormattingEnabled = true;
            this.listTypeComboBox.Name = "listTypeComboBox";
            this.listTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.listTypeComboBox_SelectedIndexChanged);
            this.listTypeComboBox.TextChanged += new System.EventHandler(this.listTypeComboBox_TextChanged);
            // 
            // orLabel
            // 
            resources.ApplyResources(this.orLabel, "orLabel");
            this.orLabel.BackColor = System.Drawing.Color.Transparent;
            this.orLabel.Name = "orLabel";
            // 
            // searchBox
            // 
            this.searchBox.AllowDrop = true;
            this.searchBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.searchBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.searchBox, "searchBox");
            this.searchBox.Name = "searchBox";
            this.searchBox.Click += new System.EventHandler(this.searchBox_Click);
            this.searchBox.Enter += new System.EventHandler(this.searchBox_Enter);
            this.searchBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchBox_KeyUp);
            // 
            // drugsListBox
            // 
            this.drugsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.drugsListBox, "drugsListBox");
            this.drugsListBox.FormattingEnabled = true;
            this.drugsListBox.Name = "drugsListBox";
            this.drugsListBox.SelectedIndexChanged += new System.EventHandler(this.drugsListBox_SelectedIndexChanged);
            // 
            // selectAdmLabel
            // 
            resources.ApplyResources(this.selectAdmLabel, "selectAdmLabel");
            this.selectAdmLabel.BackColor = System.Drawing.Color.Transparent;
            this.selectAdmLabel.Name = "selectAdmLabel";
            // 
            // selectAmountLabel
            // 
            resources.ApplyResources(this.selectAmountLabel, "selectAmountLabel");
            this.selectAmountLabel.BackColor = System.Drawing.Color.Transparent;
            this.selectAmountLabel.Name = "selectAmountLabel";
            // 
            // amountPanel
            // 
            this.amountPanel.BackColor = System.Drawing.Color.Transparent;
            this.amountPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.amountPanel.Controls.Add(this.conditionUpDown);
            this.amountPanel.Controls.Add(this.toleranceUpDown);
            this.amountPanel.Controls.Add(this.anyDoseUpDown);
            this.amountPanel.Controls.Add(this.unitUpDown);
            this.amountPanel.Controls.Add(this.weightPictureBox);
            this.amountPanel.Controls.Add(this.doseNumericUpDown);
            this.amountPanel.Controls.Add(this.unitPictureBox);
            this.amountPanel.Controls.Add(this.molPictureBox);
            this.amountPanel.Controls.Add(this.weightVolumeLabel);
            this.amountPanel.Controls.Add(this.toleranceLabel);
            resources.ApplyResources(this.amountPanel, "amountPanel");
            this.amountPanel.Name = "amountPanel";
            this.amountPanel.TabStop = true;
            // 
            // conditionUpDown
            // 
            this.conditionUpDown.BackColor = System.Drawing.Color.White;
            this.conditionUpDown.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.conditionUpDown, "conditionUpDown");
            this.conditionUpDown.Items.Add(resources.GetString("conditionUpDown.Items"));
            this.conditionUpDown.Items.Add(resources.GetString("conditionUpDown.Items1"));
            this.conditionUpDown.Items.Add(resources.GetString("conditionUpDown.Items2"));
            this.conditionUpDown.Name = "conditionUpDown";
            this.conditionUpDown.ReadOnly = true;
            this.conditionUpDown.SelectedItemChanged += new System.EventHandler(this.conditionUpDown_SelectedItemChanged);
            // 
            // toleranceUpDown
            // 
            this.toleranceUpDown.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.toleranceUpDown, "toleranceUpDown");
            this.toleranceUpDown.Name = "toleranceUpDown";
            this.toleranceUpDown.ValueChanged += new System.EventHandler(this.toleranceUpDown_ValueChanged);
            // 
            // anyDoseUpDown
            // 
            this.anyDoseUpDown.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.anyDoseUpDown, "anyDoseUpDown");
            this.anyDoseUpDown.Name = "anyDoseUpDown";
            this.anyDoseUpDown.SelectedItemChanged += new System.EventHandler(this.anyDoseUpDown_SelectedItemChanged);
            // 
            // unitUpDown
            // 
            this.unitUpDown.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.unitUpDown, "unitUpDown");
            this.unitUpDown.Name = "unitUpDown";
            this.unitUpDown.ReadOnly = true;
            this.unitUpDown.SelectedItemChanged += new System.EventHandler(this.weightVolumeUpDown_SelectedItemChanged);
            // 
            // weightPictureBox
            // 
            resources.ApplyResources(this.weightPictureBox, "weightPictureBox");
            this.weightPictureBox.Name = "weightPictureBox";
            this.weightPictureBox.TabStop = false;
            // 
            // doseNumericUpDown
            // 
            this.doseNumericUpDown.BackColor = System.Drawing.Color.White;
            this.doseNumericUpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.doseNumericUpDown, "doseNumericUpDown");
            this.doseNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.doseNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.doseNumericUpDown.Name = "doseNumericUpDown";
            this.doseNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.doseNumericUpDown.ValueChanged += new System.EventHandler(this.doseNumericUpDown_ValueChanged);
            // 
            // unitPictureBox
            // 
            resources.ApplyResources(this.unitPictureBox, "unitPictureBox");
            this.unitPictureBox.Name = "unitPictureBox";
            this.unitPictureBox.TabStop = false;
            // 
            // molPictureBox
            // 
            resources.ApplyResources(this.molPictureBox, "molPictureBox");
            this.molPictureBox.Name = "molPictureBox";
            this.molPictureBox.TabStop = false;
            // 
            // weightVolumeLabel
            // 
            resources.ApplyResources(this.weightVolumeLabel, "weightVolumeLabel");
            this.weightVolumeLabel.BackColor = System.Drawing.Color.Transparent;
            this.weightVolumeLabel.Name = "weightVolumeLabel";
            // 
            // toleranceLabel
            // 
            resources.ApplyResources(this.toleranceLabel, "toleranceLabel");
            this.toleranceLabel.BackColor = System.Drawing.Color.Transparent;
            this.toleranceLabel.Name = "toleranceLabel";
            // 
            // selectedDrugLabel
            // 
            this.selectedDrugLabel.BackColor = System.Drawing.Color.Transparent;
            this.selectedDrugLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.selectedDrugLabel, "selectedDrugLabel");
            this.selectedDrugLabel.Name = "selectedDrugLabel";
            // 
            // doseSummaryLabel
            // 
            resources.ApplyResources(this.doseSummaryLabel, "doseSummaryLabel");
            this.doseSummaryLabel.BackColor = System.Drawing.Color.Transparent;
            this.doseSummaryLabel.Name = "doseSummaryLabel";
            // 
            // selectDrugLabel
            // 
            resources.ApplyResources(this.selectDrugLabel, "selectDrugLabel");
            this.selectDrugLabel.BackColor = System.Drawing.Color.Transparent;
            this.selectDrugLabel.Name = "selectDrugLabel";
            // 
            // routeButton2
            // 
            resources.ApplyResources(this.routeButton2, "routeButton2");
            this.routeButton2.Name = "routeButton2";
            this.routeButton2.TabStop = true;
            this.routeButton2.UseVisualStyleBackColor = true;
            this.routeButton2.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeButton3
            // 
            resources.ApplyResources(this.routeButton3, "routeButton3");
            this.routeButton3.Name = "routeButton3";
            this.routeButton3.TabStop = true;
            this.routeButton3.UseVisualStyleBackColor = true;
            this.routeButton3.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeButton4
            // 
            resources.ApplyResources(this.routeButton4, "routeButton4");
            this.routeButton4.Name = "routeButton4";
            this.routeButton4.TabStop = true;
            this.routeButton4.UseVisualStyleBackColor = true;
            this.routeButton4.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeButton5
            // 
            resources.ApplyResources(this.routeButton5, "routeButton5");
            this.routeButton5.Name = "routeButton5";
            this.routeButton5.TabStop = true;
            this.routeButton5.UseVisualStyleBackColor = true;
            this.routeButton5.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeButton6
            // 
            resources.ApplyResources(this.routeButton6, "routeButton6");
            this.routeButton6.Name = "routeButton6";
            this.routeButton6.TabStop = true;
            this.routeButton6.UseVisualStyleBackColor = true;
            this.routeButton6.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeButton7
            // 
            resources.ApplyResources(this.routeButton7, "routeButton7");
            this.routeButton7.Name = "routeButton7";
            this.routeButton7.TabStop = true;
            this.routeButton7.UseVisualStyleBackColor = true;
            this.routeButton7.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // routeLabel1
            // 
            resources.ApplyResources(this.routeLabel1, "routeLabel1");
            this.routeLabel1.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel1.Name = "routeLabel1";
            // 
            // routeLabel2
            // 
            resources.ApplyResources(this.routeLabel2, "routeLabel2");
            this.routeLabel2.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel2.Name = "routeLabel2";
            // 
            // routeLabel4
            // 
            resources.ApplyResources(this.routeLabel4, "routeLabel4");
            this.routeLabel4.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel4.Name = "routeLabel4";
            // 
            // routeLabel3
            // 
            resources.ApplyResources(this.routeLabel3, "routeLabel3");
            this.routeLabel3.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel3.Name = "routeLabel3";
            // 
            // routeLabel5
            // 
            resources.ApplyResources(this.routeLabel5, "routeLabel5");
            this.routeLabel5.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel5.Name = "routeLabel5";
            // 
            // routeLabel6
            // 
            resources.ApplyResources(this.routeLabel6, "routeLabel6");
            this.routeLabel6.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel6.Name = "routeLabel6";
            // 
            // routeLabel7
            // 
            resources.ApplyResources(this.routeLabel7, "routeLabel7");
            this.routeLabel7.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel7.Name = "routeLabel7";
            // 
            // routeButton1
            // 
            resources.ApplyResources(this.routeButton1, "routeButton1");
            this.routeButton1.Name = "routeButton1";
            this.routeButton1.TabStop = true;
            this.routeButton1.UseVisualStyleBackColor = true;
            this.routeButton1.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // infusionLabel
            // 
            resources.ApplyResources(this.infusionLabel, "infusionLabel");
            this.infusionLabel.BackColor = System.Drawing.Color.Transparent;
            this.infusionLabel.Name = "infusionLabel";
            // 
            // infusionPanel
            // 
            this.infusionPanel.BackColor = System.Drawing.Color.Transparent;
            this.infusionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.infusionPanel.Controls.Add(this.infusionStopRadioButton);
            this.infusionPanel.Controls.Add(this.infusionStartRadioButton);
            resources.ApplyResources(this.infusionPanel, "infusionPanel");
            this.infusionPanel.Name = "infusionPanel";
            this.infusionPanel.TabStop = true;
            // 
            // infusionStopRadioButton
            // 
            resources.ApplyResources(this.infusionStopRadioButton, "infusionStopRadioButton");
            this.infusionStopRadioButton.Name = "infusionStopRadioButton";
            this.infusionStopRadioButton.UseVisualStyleBackColor = true;
            this.infusionStopRadioButton.CheckedChanged += new System.EventHandler(this.infusionStartRadioButton_CheckedChanged);
            // 
            // infusionStartRadioButton
            // 
            resources.ApplyResources(this.infusionStartRadioButton, "infusionStartRadioButton");
            this.infusionStartRadioButton.Checked = true;
            this.infusionStartRadioButton.Name = "infusionStartRadioButton";
            this.infusionStartRadioButton.TabStop = true;
            this.infusionStartRadioButton.UseVisualStyleBackColor = true;
            this.infusionStartRadioButton.CheckedChanged += new System.EventHandler(this.infusionStartRadioButton_CheckedChanged);
            // 
            // anyRouteCheckbox
            // 
            resources.ApplyResources(this.anyRouteCheckbox, "anyRouteCheckbox");
            this.anyRouteCheckbox.Name = "anyRouteCheckbox";
            this.anyRouteCheckbox.UseVisualStyleBackColor = true;
            this.anyRouteCheckbox.CheckedChanged += new System.EventHandler(this.anyRouteCheckbox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.routeLabel8);
            this.panel1.Controls.Add(this.routeButton8);
            this.panel1.Controls.Add(this.routeButton1);
            this.panel1.Controls.Add(this.anyRouteCheckbox);
            this.panel1.Controls.Add(this.routeLabel2);
            this.panel1.Controls.Add(this.routeLabel1);
            this.panel1.Controls.Add(this.routeLabel3);
            this.panel1.Controls.Add(this.routeLabel4);
            this.panel1.Controls.Add(this.routeLabel5);
            this.panel1.Controls.Add(this.routeButton7);
            this.panel1.Controls.Add(this.routeButton2);
            this.panel1.Controls.Add(this.routeLabel6);
            this.panel1.Controls.Add(this.routeButton3);
            this.panel1.Controls.Add(this.routeButton4);
            this.panel1.Controls.Add(this.routeLabel7);
            this.panel1.Controls.Add(this.routeButton5);
            this.panel1.Controls.Add(this.routeButton6);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // routeLabel8
            // 
            resources.ApplyResources(this.routeLabel8, "routeLabel8");
            this.routeLabel8.BackColor = System.Drawing.Color.Transparent;
            this.routeLabel8.Name = "routeLabel8";
            // 
            // routeButton8
            // 
            resources.ApplyResources(this.routeButton8, "routeButton8");
            this.routeButton8.Name = "routeButton8";
            this.routeButton8.TabStop = true;
            this.routeButton8.UseVisualStyleBackColor = true;
            this.routeButton8.CheckedChanged += new System.EventHandler(this.routeButton_CheckedChanged);
            // 
            // performActionWhenPanel
            // 
            this.performActionWhenPanel.BackColor = System.Drawing.Color.Transparent;
            this.performActionWhenPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.performActionWhenPanel, "performActionWhenPanel");
            this.performActionWhenPanel.Name = "performActionWhenPanel";
            this.performActionWhenPanel.TabStop = true;
            // 
            // performEventText
            // 
            resources.ApplyResources(this.performEventText, "performEventText");
            this.performEventText.BackColor = System.Drawing.Color.Transparent;
            this.performEventText.Name = "performEventText";
            // 
            // DrugInputs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DrugInputs";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.amountPanel.ResumeLayout(false);
            this.amountPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toleranceUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.weightPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doseNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.molPictureBox)).EndInit();
            this.infusionPanel.ResumeLayout(false);
            this.infusionPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
