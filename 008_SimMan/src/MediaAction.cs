/*
 * Edits one scenario media action: three list views (radiology, other media, labs) each hold files
 * with a file name, a display name and a delay column, and at most one item across all lists may
 * be marked for immediate display. Data comes in through UnPackAttributes as a semicolon-separated
 * string and goes out either in the same format through getAttributes or as media response
 * objects, with the delay in seconds, through writeToUnifiedFormat. Per-item state that the text
 * columns do not carry lives in a TagWrapper stored in each item's Tag. Every button and radio
 * handler acts on the list chosen by currentTab, and immediateAction with immediateExist records
 * the single immediate item. Files are registered with ExternalFileManager as soon as they are
 * added, and the Cancel and OK handlers unregister them again from the two pending lists.
 */
namespace SimMan
{
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml.Serialization;
/// <summary>
/// Summary description for MediaAction.
/// </summary>
public class MediaAction : ScenarioElement
{
	private System.Windows.Forms.OpenFileDialog openDialog;
	private System.Windows.Forms.Button removeButton;
	private System.Windows.Forms.Button previewButton;
	private System.Windows.Forms.TabControl MediaFilesTabControl;
	private System.Windows.Forms.TabPage tabPage1;
	private System.Windows.Forms.TabPage tabPage2;
	private System.Windows.Forms.TabPage tabPage3;
	private System.Windows.Forms.Button addMediaButton;
	private System.Windows.Forms.Button editNameButton;
	private System.Windows.Forms.RadioButton immediateDisplayButton;
	private System.Windows.Forms.RadioButton pickupDisplayButton;
	private System.Windows.Forms.Label timDelayLabel;
	private System.Windows.Forms.GroupBox groupBoxMonitorDisplay;
	/// <summary>
	/// This is the visual class responsible for showing the Media dialog.
	/// </summary>
	private previewMediaAV previewMediaAVDialog;
	/// <summary>
	/// Document preview window, created lazily by viewSelectedFile and created again once it
	/// reports that it was disposed.
	/// </summary>
	private previewMediaDocuments previewMediaDocumentsDialog;
	/// <summary>
	/// This one sets our parent form from outsie.
	/// </summary>
	private System.Windows.Forms.Form myParent;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
    private ListView otherfilesListView;
    private ListView radiologyListView;
    private ListView labsListView;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader otherfilesColumnHeader1;
    private ColumnHeader otherfilesColumnHeader2;
    private ColumnHeader otherfilesColumnHeader3;
    private ColumnHeader labsColumnHeader1;
    private ColumnHeader labsColumnHeader2;
    private ColumnHeader labsColumnHeader3;
    private ComboBox timeDelayComboBox;
	/// <summary>
	/// Kept so that the one handler wired to the pick-up radio button can be referred to after it
	/// is attached.
	/// </summary>
	private System.EventHandler checkedHandler;

	/// <summary>
	/// Extensions with a leading dot in lower case; getMediaCategory lower-cases the file's
	/// extension and compares it exactly against this list and then against documentMedia.
	/// </summary>
	private string[] audioVideoMedia = {".mp3",".wma",".wmv",".mpg",".mpeg",".wav",".avi",".264"};
	private string[] documentMedia = {".txt",".pdf",".gif",".jpeg",".jpg",".bmp",".ico",".htm",".html",".rtf",".png"};
	/// <summary>
	/// Mirrors the selected tab index, which equals one of the three category constants below
	/// because the tab pages are added in the order radiology, other, labs.
	/// </summary>
	private int currentTab;
	private const int _RADIOLOGY = 0;
	private const int _OTHER = 1;
	private const int _LABS = 2;
	/// <summary>
	/// Column indices into ListViewItem.SubItems: file name, display name, delay text.
	/// </summary>
	private const int _FILENAME = 0;
	private const int _DISPLAYNAME = 1;
	private const int _WAITTIME = 2;
	/// <summary>
	/// True while some item in any list is marked immediate; together with immediateAction it
	/// enforces the rule of one immediate item.
	/// </summary>
	private bool immediateExist = false;
	/// <summary>
	/// Indexed by _TAB, _ITEM and _TIMEDELAYINDEX: the tab holding the immediate item, its index in
	/// that list, and the combo index the item had before it became immediate; -1 in all three
	/// means none is recorded.
	/// </summary>
	private int[] immediateAction = {-1,-1,-1}; // Holds the chosen immediate action
	private const int _TAB = 0;
	private const int _ITEM = 1;
	private const int _TIMEDELAYINDEX = 2;
	/// <summary>
	/// While true, immediateDisplayButton_Clicked returns without doing anything; OnRemoveMediaFile
	/// sets it around the removal of an item.
	/// </summary>
	private bool ignoreAction = false;
	/// <summary>
	/// Makes only the first negative-delay item met during loading the immediate one; later ones
	/// are loaded with a zero delay.
	/// </summary>
	private bool foundImmediateAtStartup = false;
	/// <summary>
	/// Placeholder display name written by UnPackAttributes for old-format records;
	/// setListViewsFromArrays swaps it for a generated unique name.
	/// </summary>
	private const string defaultTempName = "_s_sdfr_impossible_string_uy_";

	private string minuteString;
	private string immediateString;
	private string immediateExistsQuestion1;
	private string immediateExistsQuestion2;
	private string immediateExistsQuestionTitel;
	private string displayString;
	private string delayString;
	private string radiologyDisplayNameDefault = string.Empty;
	private string mediaDisplayNameDefault = string.Empty;
	private string labsDisplayNameDefault = string.Empty;

	/// <summary>
	/// File names registered with ExternalFileManager during this session that no list held yet;
	/// theCancelButton_Click unregisters them.
	/// </summary>
	private System.Collections.ArrayList toBeRemovedUponCancel = new System.Collections.ArrayList();
	/// <summary>
	/// File names whose last list entry was removed; OKButton_Click unregisters those that are not
	/// also in the cancel list.
	/// </summary>
	private System.Collections.ArrayList toBeRemovedUponOk = new System.Collections.ArrayList();

    public MediaAction()
    {
		// The steps below must run in this order: controls exist after InitializeComponent,
		// TranslateGUIstrings fills the immediate and minute words that item text is built and
		// parsed from, and CloneColumns copies the radiology headers only after they carry their
		// translated titles.
		currentTab = _RADIOLOGY;
		InitializeComponent();
		InitializeEventHandlers();
		InitializeCustomLayout();
		TranslateGUIstrings();
		CloneColumns();
		AdjustLayout();
		// With no parent given, the dialog stands in as its own parent, so the TopMost
		// save-and-restore in the handlers still has a form to act on.
		myParent = this;
    }
	/// <summary>
	/// When we open our dialog, we hope to get a reference to our parent form.
	/// </summary>
 	public MediaAction(System.Windows.Forms.Form parent)
	{
		// The parent's TopMost flag is raised while child dialogs are shown and put back
		// afterwards.
		myParent = parent;
		currentTab = _RADIOLOGY;
		InitializeComponent();
		InitializeEventHandlers();
		InitializeCustomLayout();
		TranslateGUIstrings();
		CloneColumns();
		AdjustLayout();
	}
	/// <summary>
	/// This method is called by the Form Designer
	/// </summary>
	private void InitializeComponent()
	{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MediaAction));
            this.openDialog = new OpenFileDialog();
            this.addMediaButton = new Button();
            this.removeButton = new Button();
            this.previewButton = new Button();
            this.MediaFilesTabControl = new TabControl();
            this.tabPage1 = new TabPage();
            this.radiologyListView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.tabPage2 = new TabPage();
            this.otherfilesListView = new ListView();
            this.tabPage3 = new TabPage();
            this.labsListView = new ListView();
            this.editNameButton = new Button();
            this.immediateDisplayButton = new RadioButton();
            this.pickupDisplayButton = new RadioButton();
            this.timDelayLabel = new Label();
            this.groupBoxMonitorDisplay = new GroupBox();
            this.timeDelayComboBox = new ComboBox();
            this.contentPanel.SuspendLayout();
            this.MediaFilesTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBoxMonitorDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.groupBoxMonitorDisplay);
            this.contentPanel.Controls.Add(this.editNameButton);
            this.contentPanel.Controls.Add(this.MediaFilesTabControl);
            this.contentPanel.Controls.Add(this.previewButton);
            this.contentPanel.Controls.Add(this.removeButton);
            this.contentPanel.Controls.Add(this.addMediaButton);
            this.contentPanel.DockPadding.All = 8;
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
            // 
            // bottomPanel
            // 
            this.bottomPanel.DockPadding.Bottom = 8;
            this.bottomPanel.DockPadding.Left = 8;
            this.bottomPanel.DockPadding.Right = 8;
            this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
            // 
            // testButton
            // 
            this.testButton.Location = ((System.Drawing.Point)(resources.GetObject("testButton.Location")));
            this.testButton.Name = "testButton";
            // 
            // OKButton
            // 
            this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
            this.OKButton.Text = resources.GetString("OKButton.Text");
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Text = resources.GetString("theCancelButton.Text");
            this.theCancelButton.Click += new System.EventHandler(this.theCancelButton_Click);
            // 
            // openDialog
            // 
            this.openDialog.Filter = resources.GetString("openDialog.Filter");
            this.openDialog.Multiselect = true;
            this.openDialog.Title = resources.GetString("openDialog.Title");
            // 
            // addMediaButton
            // 
            this.addMediaButton.AccessibleDescription = resources.GetString("addMediaButton.AccessibleDescription");
            this.addMediaButton.AccessibleName = resources.GetString("addMediaButton.AccessibleName");
            this.addMediaButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("addMediaButton.Anchor")));
            this.addMediaButton.BackColor = System.Drawing.SystemColors.Control;
            this.addMediaButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("addMediaButton.BackgroundImage")));
            this.addMediaButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("addMediaButton.Dock")));
            this.addMediaButton.Enabled = ((bool)(resources.GetObject("addMediaButton.Enabled")));
            this.addMediaButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("addMediaButton.FlatStyle")));
            this.addMediaButton.Font = ((System.Drawing.Font)(resources.GetObject("addMediaButton.Font")));
            this.addMediaButton.Image = ((System.Drawing.Image)(resources.GetObject("addMediaButton.Image")));
            this.addMediaButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addMediaButton.ImageAlign")));
            this.addMediaButton.ImageIndex = ((int)(resources.GetObject("addMediaButton.ImageIndex")));
            this.addMediaButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("addMediaButton.ImeMode")));
            this.addMediaButton.Location = ((System.Drawing.Point)(resources.GetObject("addMediaButton.Location")));
            this.addMediaButton.Name = "addMediaButton";
            this.addMediaButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("addMediaButton.RightToLeft")));
            this.addMediaButton.Size = ((System.Drawing.Size)(resources.GetObject("addMediaButton.Size")));
            this.addMediaButton.TabIndex = ((int)(resources.GetObject("addMediaButton.TabIndex")));
            this.addMediaButton.Text = resources.GetString("addMediaButton.Text");
            this.addMediaButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("addMediaButton.TextAlign")));
            this.addMediaButton.Visible = ((bool)(resources.GetObject("addMediaButton.Visible")));
            this.addMediaButton.Click += new System.EventHandler(this.OnAddMediaFile);
            // 
            // removeButton
            // 
            this.removeButton.AccessibleDescription = resources.GetString("removeButton.AccessibleDescription");
            this.removeButton.AccessibleName = resources.GetString("removeButton.AccessibleName");
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("removeButton.Anchor")));
            this.removeButton.BackColor = System.Drawing.SystemColors.Control;
            this.removeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("removeButton.BackgroundImage")));
            this.removeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("removeButton.Dock")));
            this.removeButton.Enabled = ((bool)(resources.GetObject("removeButton.Enabled")));
            this.removeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("removeButton.FlatStyle")));
            this.removeButton.Font = ((System.Drawing.Font)(resources.GetObject("removeButton.Font")));
            this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("removeButton.Image")));
            this.removeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("removeButton.ImageAlign")));
            this.removeButton.ImageIndex = ((int)(resources.GetObject("removeButton.ImageIndex")));
            this.removeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("removeButton.ImeMode")));
            this.removeButton.Location = ((System.Drawing.Point)(resources.GetObject("removeButton.Location")));
            this.removeButton.Name = "removeButton";
            this.removeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("removeButton.RightToLeft")));
            this.removeButton.Size = ((System.Drawing.Size)(resources.GetObject("removeButton.Size")));
            this.removeButton.TabIndex = ((int)(resources.GetObject("removeButton.TabIndex")));
            this.removeButton.Text = resources.GetString("removeButton.Text");
            this.removeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("removeButton.TextAlign")));
            this.removeButton.Visible = ((bool)(resources.GetObject("removeButton.Visible")));
            this.removeButton.Click += new System.EventHandler(this.OnRemoveMediaFile);
            // 
            // previewButton
            // 
            this.previewButton.AccessibleDescription = resources.GetString("previewButton.AccessibleDescription");
            this.previewButton.AccessibleName = resources.GetString("previewButton.AccessibleName");
            this.previewButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("previewButton.Anchor")));
            this.previewButton.BackColor = System.Drawing.SystemColors.Control;
            this.previewButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("previewButton.BackgroundImage")));
            this.previewButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("previewButton.Dock")));
            this.previewButton.Enabled = ((bool)(resources.GetObject("previewButton.Enabled")));
            this.previewButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("previewButton.FlatStyle")));
            this.previewButton.Font = ((System.Drawing.Font)(resources.GetObject("previewButton.Font")));
            this.previewButton.Image = ((System.Drawing.Image)(resources.GetObject("previewButton.Image")));
            this.previewButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("previewButton.ImageAlign")));
            this.previewButton.ImageIndex = ((int)(resources.GetObject("previewButton.ImageIndex")));
            this.previewButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("previewButton.ImeMode")));
            this.previewButton.Location = ((System.Drawing.Point)(resources.GetObject("previewButton.Location")));
            this.previewButton.Name = "previewButton";
            this.previewButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("previewButton.RightToLeft")));
            this.previewButton.Size = ((System.Drawing.Size)(resources.GetObject("previewButton.Size")));
            this.previewButton.TabIndex = ((int)(resources.GetObject("previewButton.TabIndex")));
            this.previewButton.Text = resources.GetString("previewButton.Text");
            this.previewButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("previewButton.TextAlign")));
            this.previewButton.Visible = ((bool)(resources.GetObject("previewButton.Visible")));
            this.previewButton.Click += new System.EventHandler(this.OnPreviewClick);
            // 
            // MediaFilesTabControl
            // 
            this.MediaFilesTabControl.AccessibleDescription = resources.GetString("MediaFilesTabControl.AccessibleDescription");
            this.MediaFilesTabControl.AccessibleName = resources.GetString("MediaFilesTabControl.AccessibleName");
            this.MediaFilesTabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("MediaFilesTabControl.Alignment")));
            this.MediaFilesTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MediaFilesTabControl.Anchor")));
            this.MediaFilesTabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("MediaFilesTabControl.Appearance")));
            this.MediaFilesTabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MediaFilesTabControl.BackgroundImage")));
            this.MediaFilesTabControl.Controls.Add(this.tabPage1);
            this.MediaFilesTabControl.Controls.Add(this.tabPage2);
            this.MediaFilesTabControl.Controls.Add(this.tabPage3);
            this.MediaFilesTabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MediaFilesTabControl.Dock")));
            this.MediaFilesTabControl.Enabled = ((bool)(resources.GetObject("MediaFilesTabControl.Enabled")));
            this.MediaFilesTabControl.Font = ((System.Drawing.Font)(resources.GetObject("MediaFilesTabControl.Font")));
            this.MediaFilesTabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MediaFilesTabControl.ImeMode")));
            this.MediaFilesTabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("MediaFilesTabControl.ItemSize")));
            this.MediaFilesTabControl.Location = ((System.Drawing.Point)(resources.GetObject("MediaFilesTabControl.Location")));
            this.MediaFilesTabControl.Name = "MediaFilesTabControl";
            this.MediaFilesTabControl.Padding = ((System.Drawing.Point)(resources.GetObject("MediaFilesTabControl.Padding")));
            this.MediaFilesTabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MediaFilesTabControl.RightToLeft")));
            this.MediaFilesTabControl.SelectedIndex = 0;
            this.MediaFilesTabControl.ShowToolTips = ((bool)(resources.GetObject("MediaFilesTabControl.ShowToolTips")));
            this.MediaFilesTabControl.Size = ((System.Drawing.Size)(resources.GetObject("MediaFilesTabControl.Size")));
            this.MediaFilesTabControl.TabIndex = ((int)(resources.GetObject("MediaFilesTabControl.TabIndex")));
            this.MediaFilesTabControl.Text = resources.GetString("MediaFilesTabControl.Text");
            this.MediaFilesTabControl.Visible = ((bool)(resources.GetObject("MediaFilesTabControl.Visible")));
            this.MediaFilesTabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabControlSelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = resources.GetString("tabPage1.AccessibleDescription");
            this.tabPage1.AccessibleName = resources.GetString("tabPage1.AccessibleName");
            this.tabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage1.Anchor")));
            this.tabPage1.AutoScroll = ((bool)(resources.GetObject("tabPage1.AutoScroll")));
            this.tabPage1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMargin")));
            this.tabPage1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage1.AutoScrollMinSize")));
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage1.BackgroundImage")));
            this.tabPage1.Controls.Add(this.radiologyListView);
            this.tabPage1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage1.Dock")));
            this.tabPage1.Enabled = ((bool)(resources.GetObject("tabPage1.Enabled")));
            this.tabPage1.Font = ((System.Drawing.Font)(resources.GetObject("tabPage1.Font")));
            this.tabPage1.ImageIndex = ((int)(resources.GetObject("tabPage1.ImageIndex")));
            this.tabPage1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage1.ImeMode")));
            this.tabPage1.Location = ((System.Drawing.Point)(resources.GetObject("tabPage1.Location")));
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage1.RightToLeft")));
            this.tabPage1.Size = ((System.Drawing.Size)(resources.GetObject("tabPage1.Size")));
            this.tabPage1.TabIndex = ((int)(resources.GetObject("tabPage1.TabIndex")));
            this.tabPage1.Text = resources.GetString("tabPage1.Text");
            this.tabPage1.ToolTipText = resources.GetString("tabPage1.ToolTipText");
            this.tabPage1.Visible = ((bool)(resources.GetObject("tabPage1.Visible")));
            // 
            // radiologyListView
            // 
            this.radiologyListView.AccessibleDescription = resources.GetString("radiologyListView.AccessibleDescription");
            this.radiologyListView.AccessibleName = resources.GetString("radiologyListView.AccessibleName");
            this.radiologyListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("radiologyListView.Alignment")));
            this.radiologyListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radiologyListView.Anchor")));
            this.radiologyListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radiologyListView.BackgroundImage")));
            this.radiologyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.radiologyListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radiologyListView.Dock")));
            this.radiologyListView.Enabled = ((bool)(resources.GetObject("radiologyListView.Enabled")));
            this.radiologyListView.Font = ((System.Drawing.Font)(resources.GetObject("radiologyListView.Font")));
            this.radiologyListView.FullRowSelect = true;
            this.radiologyListView.HideSelection = false;
            this.radiologyListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radiologyListView.ImeMode")));
            this.radiologyListView.LabelWrap = ((bool)(resources.GetObject("radiologyListView.LabelWrap")));
            this.radiologyListView.Location = ((System.Drawing.Point)(resources.GetObject("radiologyListView.Location")));
            this.radiologyListView.MultiSelect = false;
            this.radiologyListView.Name = "radiologyListView";
            this.radiologyListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radiologyListView.RightToLeft")));
            this.radiologyListView.Size = ((System.Drawing.Size)(resources.GetObject("radiologyListView.Size")));
            this.radiologyListView.TabIndex = ((int)(resources.GetObject("radiologyListView.TabIndex")));
            this.radiologyListView.Text = resources.GetString("radiologyListView.Text");
            this.radiologyListView.Visible = ((bool)(resources.GetObject("radiologyListView.Visible")));
            this.radiologyListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRadiologyListBoxKeyDown);
            this.radiologyListView.DoubleClick += new System.EventHandler(this.OnRadiologyListViewDblClick);
            this.radiologyListView.SelectedIndexChanged += new System.EventHandler(this.radiologyListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
            this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
            this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = resources.GetString("columnHeader2.Text");
            this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
            this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = resources.GetString("columnHeader3.Text");
            this.columnHeader3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader3.TextAlign")));
            this.columnHeader3.Width = ((int)(resources.GetObject("columnHeader3.Width")));
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = resources.GetString("tabPage2.AccessibleDescription");
            this.tabPage2.AccessibleName = resources.GetString("tabPage2.AccessibleName");
            this.tabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage2.Anchor")));
            this.tabPage2.AutoScroll = ((bool)(resources.GetObject("tabPage2.AutoScroll")));
            this.tabPage2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage2.AutoScrollMargin")));
            this.tabPage2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage2.AutoScrollMinSize")));
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage2.BackgroundImage")));
            this.tabPage2.Controls.Add(this.otherfilesListView);
            this.tabPage2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage2.Dock")));
            this.tabPage2.Enabled = ((bool)(resources.GetObject("tabPage2.Enabled")));
            this.tabPage2.Font = ((System.Drawing.Font)(resources.GetObject("tabPage2.Font")));
            this.tabPage2.ImageIndex = ((int)(resources.GetObject("tabPage2.ImageIndex")));
            this.tabPage2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage2.ImeMode")));
            this.tabPage2.Location = ((System.Drawing.Point)(resources.GetObject("tabPage2.Location")));
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage2.RightToLeft")));
            this.tabPage2.Size = ((System.Drawing.Size)(resources.GetObject("tabPage2.Size")));
            this.tabPage2.TabIndex = ((int)(resources.GetObject("tabPage2.TabIndex")));
            this.tabPage2.Text = resources.GetString("tabPage2.Text");
            this.tabPage2.ToolTipText = resources.GetString("tabPage2.ToolTipText");
            this.tabPage2.Visible = ((bool)(resources.GetObject("tabPage2.Visible")));
            // 
            // otherfilesListView
            // 
            this.otherfilesListView.AccessibleDescription = resources.GetString("otherfilesListView.AccessibleDescription");
            this.otherfilesListView.AccessibleName = resources.GetString("otherfilesListView.AccessibleName");
            this.otherfilesListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("otherfilesListView.Alignment")));
            this.otherfilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("otherfilesListView.Anchor")));
            this.otherfilesListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("otherfilesListView.BackgroundImage")));
            this.otherfilesListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("otherfilesListView.Dock")));
            this.otherfilesListView.Enabled = ((bool)(resources.GetObject("otherfilesListView.Enabled")));
            this.otherfilesListView.Font = ((System.Drawing.Font)(resources.GetObject("otherfilesListView.Font")));
            this.otherfilesListView.FullRowSelect = true;
            this.otherfilesListView.HideSelection = false;
            this.otherfilesListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("otherfilesListView.ImeMode")));
            this.otherfilesListView.LabelWrap = ((bool)(resources.GetObject("otherfilesListView.LabelWrap")));
            this.otherfilesListView.Location = ((System.Drawing.Point)(resources.GetObject("otherfilesListView.Location")));
            this.otherfilesListView.MultiSelect = false;
            this.otherfilesListView.Name = "otherfilesListView";
            this.otherfilesListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("otherfilesListView.RightToLeft")));
            this.otherfilesListView.Size = ((System.Drawing.Size)(resources.GetObject("otherfilesListView.Size")));
            this.otherfilesListView.TabIndex = ((int)(resources.GetObject("otherfilesListView.TabIndex")));
            this.otherfilesListView.Text = resources.GetString("otherfilesListView.Text");
            this.otherfilesListView.Visible = ((bool)(resources.GetObject("otherfilesListView.Visible")));
            this.otherfilesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnOtherfilesListBoxKeyDown);
            this.otherfilesListView.DoubleClick += new System.EventHandler(this.OnOtherfilesListViewDblClick);
            this.otherfilesListView.SelectedIndexChanged += new System.EventHandler(this.otherfilesListView_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.AccessibleDescription = resources.GetString("tabPage3.AccessibleDescription");
            this.tabPage3.AccessibleName = resources.GetString("tabPage3.AccessibleName");
            this.tabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPage3.Anchor")));
            this.tabPage3.AutoScroll = ((bool)(resources.GetObject("tabPage3.AutoScroll")));
            this.tabPage3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPage3.AutoScrollMargin")));
            this.tabPage3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPage3.AutoScrollMinSize")));
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage3.BackgroundImage")));
            this.tabPage3.Controls.Add(this.labsListView);
            this.tabPage3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPage3.Dock")));
            this.tabPage3.Enabled = ((bool)(resources.GetObject("tabPage3.Enabled")));
            this.tabPage3.Font = ((System.Drawing.Font)(resources.GetObject("tabPage3.Font")));
            this.tabPage3.ImageIndex = ((int)(resources.GetObject("tabPage3.ImageIndex")));
            this.tabPage3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPage3.ImeMode")));
            this.tabPage3.Location = ((System.Drawing.Point)(resources.GetObject("tabPage3.Location")));
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPage3.RightToLeft")));
            this.tabPage3.Size = ((System.Drawing.Size)(resources.GetObject("tabPage3.Size")));
            this.tabPage3.TabIndex = ((int)(resources.GetObject("tabPage3.TabIndex")));
            this.tabPage3.Text = resources.GetString("tabPage3.Text");
            this.tabPage3.ToolTipText = resources.GetString("tabPage3.ToolTipText");
            this.tabPage3.Visible = ((bool)(resources.GetObject("tabPage3.Visible")));
            // 
            // labsListView
            // 
            this.labsListView.AccessibleDescription = resources.GetString("labsListView.AccessibleDescription");
            this.labsListView.AccessibleName = resources.GetString("labsListView.AccessibleName");
            this.labsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("labsListView.Alignment")));
            this.labsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labsListView.Anchor")));
            this.labsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("labsListView.BackgroundImage")));
            this.labsListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labsListView.Dock")));
            this.labsListView.Enabled = ((bool)(resources.GetObject("labsListView.Enabled")));
            this.labsListView.Font = ((System.Drawing.Font)(resources.GetObject("labsListView.Font")));
            this.labsListView.FullRowSelect = true;
            this.labsListView.HideSelection = false;
            this.labsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labsListView.ImeMode")));
            this.labsListView.LabelWrap = ((bool)(resources.GetObject("labsListView.LabelWrap")));
            this.labsListView.Location = ((System.Drawing.Point)(resources.GetObject("labsListView.Location")));
            this.labsListView.MultiSelect = false;
            this.labsListView.Name = "labsListView";
            this.labsListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labsListView.RightToLeft")));
            this.labsListView.Size = ((System.Drawing.Size)(resources.GetObject("labsListView.Size")));
            this.labsListView.TabIndex = ((int)(resources.GetObject("labsListView.TabIndex")));
            this.labsListView.Text = resources.GetString("labsListView.Text");
            this.labsListView.Visible = ((bool)(resources.GetObject("labsListView.Visible")));
            this.labsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnLabsListBoxKeyDown);
            this.labsListView.DoubleClick += new System.EventHandler(this.OnLabsListViewDblClick);
            this.labsListView.SelectedIndexChanged += new System.EventHandler(this.labsListView_SelectedIndexChanged);
            // 
            // editNameButton
            // 
            this.editNameButton.AccessibleDescription = resources.GetString("editNameButton.AccessibleDescription");
            this.editNameButton.AccessibleName = resources.GetString("editNameButton.AccessibleName");
            this.editNameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editNameButton.Anchor")));
            this.editNameButton.BackColor = System.Drawing.SystemColors.Control;
            this.editNameButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editNameButton.BackgroundImage")));
            this.editNameButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editNameButton.Dock")));
            this.editNameButton.Enabled = ((bool)(resources.GetObject("editNameButton.Enabled")));
            this.editNameButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("editNameButton.FlatStyle")));
            this.editNameButton.Font = ((System.Drawing.Font)(resources.GetObject("editNameButton.Font")));
            this.editNameButton.Image = ((System.Drawing.Image)(resources.GetObject("editNameButton.Image")));
            this.editNameButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editNameButton.ImageAlign")));
            this.editNameButton.ImageIndex = ((int)(resources.GetObject("editNameButton.ImageIndex")));
            this.editNameButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editNameButton.ImeMode")));
            this.editNameButton.Location = ((System.Drawing.Point)(resources.GetObject("editNameButton.Location")));
            this.editNameButton.Name = "editNameButton";
            this.editNameButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editNameButton.RightToLeft")));
            this.editNameButton.Size = ((System.Drawing.Size)(resources.GetObject("editNameButton.Size")));
            this.editNameButton.TabIndex = ((int)(resources.GetObject("editNameButton.TabIndex")));
            this.editNameButton.Text = resources.GetString("editNameButton.Text");
            this.editNameButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editNameButton.TextAlign")));
            this.editNameButton.Visible = ((bool)(resources.GetObject("editNameButton.Visible")));
            this.editNameButton.Click += new System.EventHandler(this.OnEditDisplayName);
            // 
            // immediateDisplayButton
            // 
            this.immediateDisplayButton.AccessibleDescription = resources.GetString("immediateDisplayButton.AccessibleDescription");
            this.immediateDisplayButton.AccessibleName = resources.GetString("immediateDisplayButton.AccessibleName");
            this.immediateDisplayButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("immediateDisplayButton.Anchor")));
            this.immediateDisplayButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("immediateDisplayButton.Appearance")));
            this.immediateDisplayButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("immediateDisplayButton.BackgroundImage")));
            this.immediateDisplayButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("immediateDisplayButton.CheckAlign")));
            this.immediateDisplayButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("immediateDisplayButton.Dock")));
            this.immediateDisplayButton.Enabled = ((bool)(resources.GetObject("immediateDisplayButton.Enabled")));
            this.immediateDisplayButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("immediateDisplayButton.FlatStyle")));
            this.immediateDisplayButton.Font = ((System.Drawing.Font)(resources.GetObject("immediateDisplayButton.Font")));
            this.immediateDisplayButton.Image = ((System.Drawing.Image)(resources.GetObject("immediateDisplayButton.Image")));
            this.immediateDisplayButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("immediateDisplayButton.ImageAlign")));
            this.immediateDisplayButton.ImageIndex = ((int)(resources.GetObject("immediateDisplayButton.ImageIndex")));
            this.immediateDisplayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("immediateDisplayButton.ImeMode")));
            this.immediateDisplayButton.Location = ((System.Drawing.Point)(resources.GetObject("immediateDisplayButton.Location")));
            this.immediateDisplayButton.Name = "immediateDisplayButton";
            this.immediateDisplayButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("immediateDisplayButton.RightToLeft")));
            this.immediateDisplayButton.Size = ((System.Drawing.Size)(resources.GetObject("immediateDisplayButton.Size")));
            this.immediateDisplayButton.TabIndex = ((int)(resources.GetObject("immediateDisplayButton.TabIndex")));
            this.immediateDisplayButton.Text = resources.GetString("immediateDisplayButton.Text");
            this.immediateDisplayButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("immediateDisplayButton.TextAlign")));
            this.immediateDisplayButton.Visible = ((bool)(resources.GetObject("immediateDisplayButton.Visible")));
            this.immediateDisplayButton.Click += new System.EventHandler(this.immediateDisplayButton_Clicked);
            // 
            // pickupDisplayButton
            // 
            this.pickupDisplayButton.AccessibleDescription = resources.GetString("pickupDisplayButton.AccessibleDescription");
            this.pickupDisplayButton.AccessibleName = resources.GetString("pickupDisplayButton.AccessibleName");
            this.pickupDisplayButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pickupDisplayButton.Anchor")));
            this.pickupDisplayButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("pickupDisplayButton.Appearance")));
            this.pickupDisplayButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pickupDisplayButton.BackgroundImage")));
            this.pickupDisplayButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pickupDisplayButton.CheckAlign")));
            this.pickupDisplayButton.Checked = true;
            this.pickupDisplayButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pickupDisplayButton.Dock")));
            this.pickupDisplayButton.Enabled = ((bool)(resources.GetObject("pickupDisplayButton.Enabled")));
            this.pickupDisplayButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("pickupDisplayButton.FlatStyle")));
            this.pickupDisplayButton.Font = ((System.Drawing.Font)(resources.GetObject("pickupDisplayButton.Font")));
            this.pickupDisplayButton.Image = ((System.Drawing.Image)(resources.GetObject("pickupDisplayButton.Image")));
            this.pickupDisplayButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pickupDisplayButton.ImageAlign")));
            this.pickupDisplayButton.ImageIndex = ((int)(resources.GetObject("pickupDisplayButton.ImageIndex")));
            this.pickupDisplayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pickupDisplayButton.ImeMode")));
            this.pickupDisplayButton.Location = ((System.Drawing.Point)(resources.GetObject("pickupDisplayButton.Location")));
            this.pickupDisplayButton.Name = "pickupDisplayButton";
            this.pickupDisplayButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pickupDisplayButton.RightToLeft")));
            this.pickupDisplayButton.Size = ((System.Drawing.Size)(resources.GetObject("pickupDisplayButton.Size")));
            this.pickupDisplayButton.TabIndex = ((int)(resources.GetObject("pickupDisplayButton.TabIndex")));
            this.pickupDisplayButton.TabStop = true;
            this.pickupDisplayButton.Text = resources.GetString("pickupDisplayButton.Text");
            this.pickupDisplayButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("pickupDisplayButton.TextAlign")));
            this.pickupDisplayButton.Visible = ((bool)(resources.GetObject("pickupDisplayButton.Visible")));
            this.pickupDisplayButton.Click += new System.EventHandler(this.pickupDisplayButton_Clicked);
            // 
            // timDelayLabel
            // 
            this.timDelayLabel.AccessibleDescription = resources.GetString("timDelayLabel.AccessibleDescription");
            this.timDelayLabel.AccessibleName = resources.GetString("timDelayLabel.AccessibleName");
            this.timDelayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timDelayLabel.Anchor")));
            this.timDelayLabel.AutoSize = ((bool)(resources.GetObject("timDelayLabel.AutoSize")));
            this.timDelayLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timDelayLabel.Dock")));
            this.timDelayLabel.Enabled = ((bool)(resources.GetObject("timDelayLabel.Enabled")));
            this.timDelayLabel.Font = ((System.Drawing.Font)(resources.GetObject("timDelayLabel.Font")));
            this.timDelayLabel.Image = ((System.Drawing.Image)(resources.GetObject("timDelayLabel.Image")));
            this.timDelayLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timDelayLabel.ImageAlign")));
            this.timDelayLabel.ImageIndex = ((int)(resources.GetObject("timDelayLabel.ImageIndex")));
            this.timDelayLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timDelayLabel.ImeMode")));
            this.timDelayLabel.Location = ((System.Drawing.Point)(resources.GetObject("timDelayLabel.Location")));
            this.timDelayLabel.Name = "timDelayLabel";
            this.timDelayLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timDelayLabel.RightToLeft")));
            this.timDelayLabel.Size = ((System.Drawing.Size)(resources.GetObject("timDelayLabel.Size")));
            this.timDelayLabel.TabIndex = ((int)(resources.GetObject("timDelayLabel.TabIndex")));
            this.timDelayLabel.Text = resources.GetString("timDelayLabel.Text");
            this.timDelayLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timDelayLabel.TextAlign")));
            this.timDelayLabel.Visible = ((bool)(resources.GetObject("timDelayLabel.Visible")));
            // 
            // groupBoxMonitorDisplay
            // 
            this.groupBoxMonitorDisplay.AccessibleDescription = resources.GetString("groupBoxMonitorDisplay.AccessibleDescription");
            this.groupBoxMonitorDisplay.AccessibleName = resources.GetString("groupBoxMonitorDisplay.AccessibleName");
            this.groupBoxMonitorDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxMonitorDisplay.Anchor")));
            this.groupBoxMonitorDisplay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxMonitorDisplay.BackgroundImage")));
            this.groupBoxMonitorDisplay.Controls.Add(this.timeDelayComboBox);
            this.groupBoxMonitorDisplay.Controls.Add(this.immediateDisplayButton);
            this.groupBoxMonitorDisplay.Controls.Add(this.pickupDisplayButton);
            this.groupBoxMonitorDisplay.Controls.Add(this.timDelayLabel);
            this.groupBoxMonitorDisplay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxMonitorDisplay.Dock")));
            this.groupBoxMonitorDisplay.Enabled = ((bool)(resources.GetObject("groupBoxMonitorDisplay.Enabled")));
            this.groupBoxMonitorDisplay.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxMonitorDisplay.Font")));
            this.groupBoxMonitorDisplay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxMonitorDisplay.ImeMode")));
            this.groupBoxMonitorDisplay.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxMonitorDisplay.Location")));
            this.groupBoxMonitorDisplay.Name = "groupBoxMonitorDisplay";
            this.groupBoxMonitorDisplay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxMonitorDisplay.RightToLeft")));
            this.groupBoxMonitorDisplay.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxMonitorDisplay.Size")));
            this.groupBoxMonitorDisplay.TabIndex = ((int)(resources.GetObject("groupBoxMonitorDisplay.TabIndex")));
            this.groupBoxMonitorDisplay.TabStop = false;
            this.groupBoxMonitorDisplay.Text = resources.GetString("groupBoxMonitorDisplay.Text");
            this.groupBoxMonitorDisplay.Visible = ((bool)(resources.GetObject("groupBoxMonitorDisplay.Visible")));
            // 
            // timeDelayComboBox
            // 
            this.timeDelayComboBox.AccessibleDescription = resources.GetString("timeDelayComboBox.AccessibleDescription");
            this.timeDelayComboBox.AccessibleName = resources.GetString("timeDelayComboBox.AccessibleName");
            this.timeDelayComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeDelayComboBox.Anchor")));
            this.timeDelayComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timeDelayComboBox.BackgroundImage")));
            this.timeDelayComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeDelayComboBox.Dock")));
            this.timeDelayComboBox.Enabled = ((bool)(resources.GetObject("timeDelayComboBox.Enabled")));
            this.timeDelayComboBox.Font = ((System.Drawing.Font)(resources.GetObject("timeDelayComboBox.Font")));
            this.timeDelayComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeDelayComboBox.ImeMode")));
            this.timeDelayComboBox.IntegralHeight = ((bool)(resources.GetObject("timeDelayComboBox.IntegralHeight")));
            this.timeDelayComboBox.ItemHeight = ((int)(resources.GetObject("timeDelayComboBox.ItemHeight")));
            this.timeDelayComboBox.Items.AddRange(new object[] {
            resources.GetString("timeDelayComboBox.Items"),
            resources.GetString("timeDelayComboBox.Items1"),
            resources.GetString("timeDelayComboBox.Items2"),
            resources.GetString("timeDelayComboBox.Items3"),
            resources.GetString("timeDelayComboBox.Items4"),
            resources.GetString("timeDelayComboBox.Items5"),
            resources.GetString("timeDelayComboBox.Items6"),
            resources.GetString("timeDelayComboBox.Items7"),
            resources.GetString("timeDelayComboBox.Items8")});
            this.timeDelayComboBox.Location = ((System.Drawing.Point)(resources.GetObject("timeDelayComboBox.Location")));
            this.timeDelayComboBox.MaxDropDownItems = ((int)(resources.GetObject("timeDelayComboBox.MaxDropDownItems")));
            this.timeDelayComboBox.MaxLength = ((int)(resources.GetObject("timeDelayComboBox.MaxLength")));
            this.timeDelayComboBox.Name = "timeDelayComboBox";
            this.timeDelayComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeDelayComboBox.RightToLeft")));
            this.timeDelayComboBox.Size = ((System.Drawing.Size)(resources.GetObject("timeDelayComboBox.Size")));
            this.timeDelayComboBox.TabIndex = ((int)(resources.GetObject("timeDelayComboBox.TabIndex")));
            this.timeDelayComboBox.Text = resources.GetString("timeDelayComboBox.Text");
            this.timeDelayComboBox.Visible = ((bool)(resources.GetObject("timeDelayComboBox.Visible")));
            this.timeDelayComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTimeDelayIndexChanged);
            // 
            // MediaAction
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "MediaAction";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.contentPanel.ResumeLayout(false);
            this.MediaFilesTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBoxMonitorDisplay.ResumeLayout(false);
            this.ResumeLayout(false);

	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Only managed components are released when called from Dispose; the base class runs in
		// both cases.
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeCustomLayout()
	{
		// Details view is needed for the three columns to show.
		radiologyListView.View = View.Details;
		otherfilesListView.View = View.Details;
		labsListView.View = View.Details;
		// Starts the delay selector on its first entry; with no selected items at this point, the
		// index-changed handler finds nothing to update.
		timeDelayComboBox.SelectedIndex = 0;
	}

 	public override Boolean isEventType()
	{
		// Reports to the caller that this element is an action, not an event.
		return false;
	}

	/// <summary>
	/// Recieved a string from the parent. Seperate the different
	/// addtributes and set the right values.et
	/// </summary>
	/// <param name="attributes">A semicolon seperated string.</param>
	public override void UnPackAttributes(string attributes)
    {
		// True selects the old record layout, in which a record is only a file name with no
		// category, display name or delay.
		bool version4_4 = false;     
		if (attributes == null) 
		{
			// A null input is treated as empty, which yields no records and so no items.
			attributes = string.Empty;
		}
		// For example a scenario version of 3.2 uses the old layout, while 3.5 or 4.0 use the
		// four-field layout.
		if ( (RuntimeModeController.CurrentScenarioVersionMajor() <= 3) && (RuntimeModeController.CurrentScenarioVersionMinor() <= 4) )
			version4_4 = true;

		loadSaveObject loadObject = new loadSaveObject();
		bool fileExists = false;
		// getAttributes ends its output with one path plus "*" per item, so a trailing "*" means
		// the last token is the path section rather than a record.
		if (attributes.EndsWith("*")) fileExists = true;
		SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes,";");
		while(tok.HasMoreTokens()) 
		{
			string token = tok.NextToken();
			// Path section, e.g. "d/a.jpg*d/b.pdf*", split on "*" into one path per item, in the
			// same order as the records.
			if(!tok.HasMoreTokens() && fileExists)
			{
				SupportClass.Tokenizer secondlevel = new SupportClass.Tokenizer(token,"*");
				while(secondlevel.HasMoreTokens())
				{
					loadObject.paths.Add(secondlevel.NextToken());
				}
			} 
			else
			{
				// The token read here starts a record; in the current layout the next three tokens
				// are the category, display name and delay, e.g. "a.jpg;0;Radiology 1;5" gives
				// category 0, name "Radiology 1", delay 5.
				loadObject.filenames.Add(token);
				if (!version4_4) 
				{
					loadObject.category.Add(tok.NextToken());
					loadObject.displayNames.Add(tok.NextToken());
					loadObject.timeInformation.Add(tok.NextToken());
				} 	
				else 
				{
					// Old records all go to the radiology list with the placeholder name and a
					// delay of zero.
					loadObject.category.Add((_RADIOLOGY).ToString());
					loadObject.displayNames.Add(defaultTempName);
					loadObject.timeInformation.Add("0");
				}
			}
		}
		// The parsed values are collected first in parallel lists and only then turned into list
		// view items.
		setListViewsFromArrays(loadObject);
	}

	private void setListViewsFromArrays(loadSaveObject arrays)
	{
		// When pasting, each record needs its own path to re-register the file, so a count
		// mismatch is logged, the process exit code is set to -1 and nothing is loaded.
		if (Params.isPasting && (arrays.filenames.Count != arrays.paths.Count) )
		{
			Unified.log(Unified.LogCategoryEnum.Conversion,"A Media file is missing. \nRemove the Media Action from the frame\nand add a new Media Action might\nsolve the problem.");
			System.Environment.ExitCode = -1;
			return;
		}  
		// Each index i reads the i-th entry of every parallel list, so the lists are expected to
		// be equally long.
		for(int i = 0; i < arrays.filenames.Count ; i++)
		{
			// Items are built only when a path section was read; with no paths, no item is added.
			if(arrays.paths.Count > 0)
			{
				string fileName = arrays.filenames[i].ToString();
				if(Params.isPasting) 
				{
					// On paste the file is registered again from its full path, and the name
					// returned by ExternalFileManager replaces the one in the record.
					FileInfo fi = new FileInfo(arrays.paths[i].ToString());
					string tempPath = fi.FullName;
					fileName = ExternalFileManager.get().AddUsedMediaFile(tempPath);
				}
				// A name that ExternalFileManager cannot resolve to a path is logged and sets the
				// exit code to -1, but the item is still added.
				if (ExternalFileManager.get().GetMediaFilePath(fileName) == null || ExternalFileManager.get().GetMediaFilePath(fileName).Length == 0)
				{
					Unified.log(Unified.LogCategoryEnum.Conversion,string.Format("The Media file '{0}' is missing. \nRemove the Media Action from the frame\nand add a new Media Action might\nsolve the problem.",fileName));
					System.Environment.ExitCode = -1;
				}

				//Define listitems
				ListViewItem item;
				item = new ListViewItem(fileName,0);
				string displayName = arrays.displayNames[i].ToString();
				// The placeholder is replaced with the first free radiology default name, which
				// suits old records since they all land in the radiology list.
				if (displayName == defaultTempName)
				{
					displayName = returnUniqueDisplayName(_RADIOLOGY);
				}
				item.SubItems.Add(displayName);
				// A delay of -1 is how getAttributes writes an immediate item; a non-numeric value
				// makes Convert.ToInt32 throw.
				int itemTimeInformationAsInt = Convert.ToInt32(arrays.timeInformation[i]);
				if (itemTimeInformationAsInt < 0)
				{
					// We have found an media-action with the negative delay ("Immediate: Show when present in scenario") 
					if (    !foundImmediateAtStartup )
					{
						// its the first one - then we need to record some info in the histroy
						item.SubItems.Add(immediateString);
						item.Tag = new TagWrapper(item.Tag, true, 0);
						foundImmediateAtStartup = true;
						immediateExist = true;
						// The item's future index equals the current count of its target list,
						// because it is appended to that list further down; e.g. with two
						// radiology items already loaded, the immediate one is recorded as index
						// 2.
						int tabNumber = Convert.ToInt32(arrays.category[i]);
						int items;
						switch(tabNumber)
						{
							case _RADIOLOGY:
								items = radiologyListView.Items.Count;
								break;
							case _OTHER:
								items = otherfilesListView.Items.Count;
								break;
							case _LABS:
								items = labsListView.Items.Count;
								break;
							default:
								items = 0;
								break;
						}
						immediateAction[_TAB] = tabNumber;
						immediateAction[_ITEM] = items;
						// No earlier delay is known for a loaded immediate item, so restoring it
						// later falls back to the first combo entry.
						immediateAction[_TIMEDELAYINDEX] = 0;
					}
					else
					{
						// This negative dela detected in media-delay is because... its an ex-version
						// Lets define to 0
						item.SubItems.Add("0 " + minuteString);
						// A second negative delay cannot stay immediate, so it is shown and stored
						// as zero minutes.
						item.Tag = new TagWrapper(item.Tag, false, 0);
					}
				}
				else
				{
					// The data-field is somekind of integer - then we have an existing delay-field(delay)
					// - ok - convert indexnumber - seach for indexnumber and return
					int delayIndex = getIndexFromValue(itemTimeInformationAsInt);
					// The delay is kept only if some combo entry reads exactly that number;
					// otherwise the item falls back to index 0 and a shown delay of zero.
					if (delayIndex != -1)
					{
						item.SubItems.Add(arrays.timeInformation[i].ToString() + " " + minuteString);
					}
					else
					{
						delayIndex = 0;
						item.SubItems.Add("0 " + minuteString);
					}
					item.Tag = new TagWrapper(item.Tag, false, delayIndex);
				}
				
				// A category outside the three known values matches no case, and the item is not
				// added to any list.
				switch(Convert.ToInt32(arrays.category[i]))
				{
					case _RADIOLOGY:
						radiologyListView.Items.Add(item);
						break;
					case _OTHER:
						otherfilesListView.Items.Add(item);
						break;
					case _LABS:
						labsListView.Items.Add(item);
						break;
				}
			}
		}
	}
	/// <summary>
	/// Finds the combo entry whose text equals the number as written by int.ToString, e.g. 5
	/// matches an entry "5"; returns -1 when none matches.
	/// </summary>
	private int getIndexFromValue(int data)
    {
		for (int i = 0; i < timeDelayComboBox.Items.Count; i++)
		{
			if (timeDelayComboBox.Items[i].ToString() == data.ToString())
        	{
				return i;
			}
		}
		return -1;
 	}
 
	/// <summary>
	/// Pack the data inside this element so the parent can
	/// use it when needed.
	/// </summary>
	/// <returns>A semicolon seperated string</returns>
	public override string getAttributes()
    {
		// Builds one record "fileName;category;displayName;delay;" per item, radiology first, then
		// other, then labs, and appends all paths at the end, the inverse of what UnPackAttributes
		// reads.
		string returnString = string.Empty;
		string mediaPaths = string.Empty;
		string temp = string.Empty;
		foreach ( ListViewItem item in radiologyListView.Items)
       	{
			temp = item.SubItems[_WAITTIME].Text;
			// The delay column holds translated text, so immediate items are recognised by the
			// immediate word and written as -1.
			if (temp == immediateString)
			{
				temp = "-1";
			}
			else
			{
				// Keeps the number before the first space, e.g. "10 min" becomes "10"; the text is
				// expected to contain a space, as every delay text built in this class does.
				temp = temp.Substring(0, temp.IndexOf(" "));
			}
			returnString = returnString + item.SubItems[_FILENAME].Text + ";" + _RADIOLOGY.ToString() + ";" + item.SubItems[_DISPLAYNAME].Text + ";" + temp + ";";
			// Each full path is followed by "*", which gives the trailing "*" UnPackAttributes
			// looks for.
			mediaPaths = mediaPaths + ExternalFileManager.get().GetMediaFilePath(item.SubItems[_FILENAME].Text) + "*" ;
		}
		foreach ( ListViewItem item in otherfilesListView.Items)
		{
			temp = item.SubItems[_WAITTIME].Text;
			if (temp == immediateString)
			{
				temp = "-1";
			}
			else
			{
				temp = temp.Substring(0, temp.IndexOf(" "));
			}
			returnString = returnString + item.SubItems[_FILENAME].Text + ";" + _OTHER.ToString() + ";" + item.SubItems[_DISPLAYNAME].Text + ";" + temp + ";";
			mediaPaths = mediaPaths + ExternalFileManager.get().GetMediaFilePath(item.SubItems[_FILENAME].Text) + "*" ;
		}
		foreach ( ListViewItem item in labsListView.Items)
		{
			temp = item.SubItems[_WAITTIME].Text;
			if (temp == immediateString)
			{
				temp = "-1";
			}
			else
			{
				temp = temp.Substring(0, temp.IndexOf(" "));
			}
			returnString = returnString + item.SubItems[_FILENAME].Text + ";" + _LABS.ToString() + ";" +item.SubItems[_DISPLAYNAME].Text + ";" + temp + ";";
			mediaPaths = mediaPaths + ExternalFileManager.get().GetMediaFilePath(item.SubItems[_FILENAME].Text) + "*" ;
		}
		// E.g. one radiology item and one immediate labs item give "a.jpg;0;Radiology
		// 1;5;b.pdf;2;Labs 1;-1;d/a.jpg*d/b.pdf*".
		return returnString + mediaPaths;
	}

	/// <summary>
	/// Splits the list item (file name, display name, delay) into a MediaResponseType
	/// of the Zalrevel schema.
	/// </summary>
	private void addResponse(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup, ListViewItem item, Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum mediaType)
	{
		// Only the bare file name is stored; the directory part is dropped by Path.GetFileName.
		Zalrevel.ScenarioFileLib.MediaResponseType mediaResponse = new Zalrevel.ScenarioFileLib.MediaResponseType();
		// Getting the filename.
		mediaResponse.FileName = Path.GetFileName(item.SubItems[_FILENAME].Text);
		mediaResponse.MediaType = mediaType;
		mediaResponse.DisplayName = Unified.getTranslatableString(item.SubItems[_DISPLAYNAME].Text);
		string waitTime = item.SubItems[_WAITTIME].Text;
		if (waitTime == immediateString)
		{
			// Immediate items set ForceDisplay and get no delay.
			mediaResponse.ForceDisplay = true;
		}
		else
		{
			try
			{
				// Minutes from the delay text are turned into seconds, e.g. "5 min" gives 300; if
				// the text cannot be parsed the exception is swallowed and Delay_Seconds keeps its
				// default.
				mediaResponse.Delay_Seconds = (uint) ((60) * Convert.ToDecimal(waitTime.Substring(0, waitTime.IndexOf(" "))));
			}
			catch (Exception) {}
		}
		responseGroup.Responses.MediaResponses.MediaResponseCol.Add(mediaResponse);
	}
	public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
	{
		// With all three lists empty, the response group is left untouched; otherwise the response
		// containers are created only if absent, so earlier responses in the group are kept.
		if (radiologyListView.Items.Count == 0 && otherfilesListView.Items.Count == 0 && labsListView.Items.Count == 0) return;
			if (responseGroup.Responses == null) responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
			if (responseGroup.Responses.MediaResponses == null) responseGroup.Responses.MediaResponses = new Zalrevel.ScenarioFileLib.MediaResponsesType();
			// Each list maps to its own media type: radiology, other files to MEDIA, labs to LAB.
			foreach (ListViewItem item in radiologyListView.Items)
			{
				this.addResponse(responseGroup, item, Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum.RADIOLOGY);
			}
			foreach (ListViewItem item in otherfilesListView.Items)
			{
				this.addResponse(responseGroup, item, Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum.MEDIA);
			}
			foreach (ListViewItem item in labsListView.Items)
			{
				this.addResponse(responseGroup, item, Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum.LAB);
			}
		}

	public override void setAttributes()
	{
		// Stores the current packed string in the inherited cancel snapshot.
		theCancelAttributes = getAttributes();
	}

	/// <summary>
	/// Media actions generate no TCL code.
	/// </summary>
	/// <returns>a TCL string</returns>
	public override string getAssociatedCode()
	{
		return TCLCodeGenerator.TCLNothing();
	}	

	/// <summary>
	/// Return a string describing the media files of this action.
	/// </summary>
	/// <returns>An identification string.</returns>
	public override string getIdentification()
	{
		// Builds a "§"-separated text: a heading for each non-empty list followed by one "§
		// fileName time" entry per item, where time is the immediate display word or the delay
		// word plus the delay text.
		string identifier = string.Empty;
		string timeData = string.Empty;
		if (radiologyListView.Items.Count > 0)
		{
			identifier += Params.resTranslate("RadiologyAvailText");
		}
		foreach ( ListViewItem item in radiologyListView.Items)
		{
			if (item.SubItems[_WAITTIME].Text == immediateString)
			{
				timeData = displayString;
			}
			else
			{
				timeData = delayString + " " + item.SubItems[_WAITTIME].Text;
			}
			identifier = identifier + "§  " + item.SubItems[_FILENAME].Text + " " + timeData;
		}
		if (otherfilesListView.Items.Count > 0)
		{
			identifier += "§";
			identifier += Params.resTranslate("MediaFilesAvailText");
		}
		foreach ( ListViewItem item in otherfilesListView.Items)
		{
			if (item.SubItems[_WAITTIME].Text == immediateString)
			{
				timeData = displayString;
			}
			else
			{
				timeData = delayString + " " + item.SubItems[_WAITTIME].Text;
			}
			identifier = identifier + "§  " + item.SubItems[_FILENAME].Text + " " + timeData ;
		}
		if (labsListView.Items.Count > 0)
		{
			identifier += "§";
			identifier += Params.resTranslate("LabsAvailText");
		}
		foreach ( ListViewItem item in labsListView.Items)
		{
			if (item.SubItems[_WAITTIME].Text == immediateString)
			{
				timeData = displayString;
			}
			else
			{
				timeData = delayString + " " + item.SubItems[_WAITTIME].Text;
			}
			identifier = identifier + "§  " +  item.SubItems[_FILENAME].Text + " " + timeData;
		}
		return identifier;
	}
	
	public override void onExit()
	{
		// Adds nothing to the base behaviour.
		base.onExit();
	}

	// Setting up our events (to the both radiobuttons in groupbox)
	private void InitializeEventHandlers()
	{
		// Only the pick-up button is wired: both radio buttons sit in the same group box, so
		// checking either one changes the pick-up button's Checked state and this single handler
		// covers both directions.
		checkedHandler = new System.EventHandler(OnCheckStateChanged);
		pickupDisplayButton.CheckedChanged += checkedHandler;
	}

#region Event delegates

	#region Radio buttons immediate / pick up


	/// <summary>
	/// Enables the delay selector for pick-up display, disables it for immediate display,
	/// and updates the selected list items accordingly.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void OnCheckStateChanged(Object sender, System.EventArgs e)
	{
		// Runs for user clicks and also when the list selection handlers set the radios in code,
		// so it rewrites the selected items' delay text from whichever radio is now checked.
		if (pickupDisplayButton.Checked)
		{
			timeDelayComboBox.Enabled = true;
			setTimeDelayAttributes();
		}
		else
		{
			timeDelayComboBox.Enabled = false;
			setImmediateAttributes();
		}
	}

	private void pickupDisplayButton_Clicked(Object sender, System.EventArgs e)
	{
		// Switching the focused item back to pick-up clears the immediate record only if that item
		// is the one recorded, which frees the single immediate slot.
		switch(currentTab)
		{			
			case _RADIOLOGY:
				if ((currentTab == immediateAction[_TAB]) && (radiologyListView.FocusedItem.Index == immediateAction[_ITEM]))
				{
					immediateExist = false;
					immediateAction[_TAB] = immediateAction[_ITEM] = immediateAction[_TIMEDELAYINDEX] = -1;
				}
				break;
			case _OTHER:
				if ((currentTab == immediateAction[_TAB]) && (otherfilesListView.FocusedItem.Index == immediateAction[_ITEM]))
				{
					immediateExist = false;
					immediateAction[_TAB] = immediateAction[_ITEM] = immediateAction[_TIMEDELAYINDEX] = -1;
				}
				break;
			case _LABS:
				if ((currentTab == immediateAction[_TAB]) && (labsListView.FocusedItem.Index == immediateAction[_ITEM]))
				{
					immediateExist = false;
					immediateAction[_TAB] = immediateAction[_ITEM] = immediateAction[_TIMEDELAYINDEX] = -1;
				}
				break;
		
		}
	}

	private void immediateDisplayButton_Clicked(Object sender, System.EventArgs e)
	{
	    // When this Click runs the radio is already checked, so OnCheckStateChanged has already
	    // shown the selected item as immediate; this handler decides whether that may stand.
	    if ((!ignoreAction) && (immediateDisplayButton.Checked))
	    {
			bool continueWithImmidiate = true;
			bool raisedByUser = false;
			// Clicking immediate on the item that already holds the immediate slot changes
			// nothing.
			switch(currentTab)
			{			
				case _RADIOLOGY:
					if ((currentTab == immediateAction[_TAB]) && (radiologyListView.FocusedItem.Index == immediateAction[_ITEM]))
						raisedByUser = true;
					break;
				case _OTHER:
					if ((currentTab == immediateAction[_TAB]) && (otherfilesListView.FocusedItem.Index == immediateAction[_ITEM]))
						raisedByUser = true;
					break;
				case _LABS:
					if ((currentTab == immediateAction[_TAB]) && (labsListView.FocusedItem.Index == immediateAction[_ITEM]))
						raisedByUser = true;
					break;
			}
			if (!raisedByUser)
			{
				// Another item holds the slot, so the user is asked whether to move it; the
				// question names that item's display name.
				if (immediateExist)
				{
					//we can't allow for more than one immediateAction so we'll ask:
					immediateExistsQuestion1 = String.Format(Params.resTranslate("ImmediateDisplayFileExistsString"), getInfoAboutImmediateAction());

					// This form and its parent are raised to TopMost while the message box is up,
					// and the parent's earlier value is put back afterwards.
					this.TopMost = true;
					bool wasTopMostValue = myParent.TopMost;
					myParent.TopMost = true;
					if (MessageBox.Show(this, 
										immediateExistsQuestion1 + " " + immediateExistsQuestion2,
										immediateExistsQuestionTitel, 
										MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
						continueWithImmidiate = false;
                    }
					this.TopMost = false;
					myParent.TopMost = wasTopMostValue;
				}

				if (continueWithImmidiate)
				{	
					if (immediateExist)
					{
						// Moving the slot: the old immediate item gets its earlier delay back
						// before the new item is recorded.
						restoreImmediateAction();
					}
					else
					{
						//Was there no immediate, we must remember that we now have one, ONLY ONE ALLOWED!
						immediateExist = true;
					}
					saveImmediateAction(); // New immediate action
				}
				else
				{
					// The user declined, so the selected item gets the combo delay back and the
					// radios return to pick-up.
					setTimeDelayAttributes();
					immediateDisplayButton.Checked = false;
					pickupDisplayButton.Checked = true;
				}
			}
		}
	}

	private string getInfoAboutImmediateAction()
	{
		// Reads the display name of the recorded immediate item; returns empty when no tab is
		// recorded.
		switch(immediateAction[_TAB])
		{
			case _RADIOLOGY:
				return radiologyListView.Items[immediateAction[_ITEM]].SubItems[_DISPLAYNAME].Text;
			case _OTHER:
				return otherfilesListView.Items[immediateAction[_ITEM]].SubItems[_DISPLAYNAME].Text;
			case _LABS:
				return labsListView.Items[immediateAction[_ITEM]].SubItems[_DISPLAYNAME].Text;
		}
		return string.Empty;
	}

	private void restoreImmediateAction()
	{
		// Rebuilds the old delay text from the saved combo index, e.g. a saved index whose entry
		// reads "10" gives "10" plus the minute word, and clears the item's immediate flag.
		int oldIndex = immediateAction[_TIMEDELAYINDEX];
		string old = timeDelayComboBox.Items[oldIndex].ToString() + " " + minuteString;
		switch(immediateAction[_TAB])
		{
			case _RADIOLOGY:
				radiologyListView.Items[immediateAction[_ITEM]].SubItems[_WAITTIME].Text = old;
				((TagWrapper)radiologyListView.Items[immediateAction[_ITEM]].Tag).delayTimeIndex = oldIndex;
				((TagWrapper)radiologyListView.Items[immediateAction[_ITEM]].Tag).immediateDisplay = false;
				break;
			case _OTHER:
				otherfilesListView.Items[immediateAction[_ITEM]].SubItems[_WAITTIME].Text = old;
				((TagWrapper)otherfilesListView.Items[immediateAction[_ITEM]].Tag).delayTimeIndex = oldIndex;
				((TagWrapper)otherfilesListView.Items[immediateAction[_ITEM]].Tag).immediateDisplay = false;
				break;
			case _LABS:
				labsListView.Items[immediateAction[_ITEM]].SubItems[_WAITTIME].Text = old;
				((TagWrapper)labsListView.Items[immediateAction[_ITEM]].Tag).delayTimeIndex = oldIndex;
				((TagWrapper)labsListView.Items[immediateAction[_ITEM]].Tag).immediateDisplay = false;
				break;
		}	
	}
	
	/// <summary>
	/// The immediate action definition structure Immediate.
	/// The array containes a tabNumber (radiology, media and labs)
	/// .. and a listview item number, like listboxchoises
	/// </summary>
	private void saveImmediateAction()
	{
		// Records the focused item of the current list; the combo index saved with it is the delay
		// that item had before it became immediate, which restoreImmediateAction later puts back.
		switch(currentTab)
		{
			case _RADIOLOGY:
				immediateAction[_ITEM] = radiologyListView.FocusedItem.Index;
				break;
			case _OTHER:
				immediateAction[_ITEM] = otherfilesListView.FocusedItem.Index;
				break;
			case _LABS:
				immediateAction[_ITEM] = labsListView.FocusedItem.Index;
				break;
		}
		immediateAction[_TAB] = currentTab;
		immediateAction[_TIMEDELAYINDEX] = timeDelayComboBox.SelectedIndex;
	}

	/// <summary>
	/// Tries the translated default name for the tab followed by 1, 2, 3 and so on, and returns the
	/// first one no item in that list uses, comparing case-insensitively and also against the name
	/// with one leading or trailing space; e.g. with "Radiology 1" and "radiology 2 " taken,
	/// "Radiology 3" is returned.
	/// </summary>
	private string returnUniqueDisplayName(int tab)
	{
		string returnText = string.Empty;
		int i;
		bool indexRecalled;
		switch(tab)
		{			
			case _RADIOLOGY:
				indexRecalled = false;
				i = 1;
				while(!indexRecalled)
				{
					indexRecalled = true;
					returnText = radiologyDisplayNameDefault + " " + i.ToString();
					for (int j = 0; j < radiologyListView.Items.Count; j++)
					{
						if ( radiologyListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() 
							|| radiologyListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() + " "
							|| radiologyListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == " " + returnText.ToLower()
							)
						{
							indexRecalled = false;
						}
					}
					i = i + 1;
				}
				break;
			case _OTHER:
				indexRecalled = false;
				i = 1;
				while(!indexRecalled)
				{
					indexRecalled = true;
					returnText = mediaDisplayNameDefault + " " + i.ToString();
					for (int j = 0; j < otherfilesListView.Items.Count; j++)
					{
						if ( otherfilesListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() 
							|| otherfilesListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() + " "
							|| otherfilesListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == " " + returnText.ToLower()
							)
						{
							indexRecalled = false;
						}
					}
					i = i + 1;
				}

				break;
			case _LABS:
				indexRecalled = false;
				i = 1;
				while(!indexRecalled)
				{
					indexRecalled = true;
					returnText = labsDisplayNameDefault + " " + i.ToString();
					for (int j = 0; j < labsListView.Items.Count; j++)
					{
						if ( labsListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() 
							|| labsListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == returnText.ToLower() + " "
							|| labsListView.Items[j].SubItems[_DISPLAYNAME].Text.ToLower() == " " + returnText.ToLower()
						)
						{
							indexRecalled = false;
						}
					}
					i = i + 1;
				}

				break;
			default:
				// A tab outside the three categories gets a fixed name without searching.
				returnText = "unknown";
				break;

		}
		return returnText;
	}


	private void OnTimeDelayIndexChanged(Object sender, System.EventArgs e)
	{
		// Writes the chosen delay to every selected item of the current list, both as shown text
		// and as the combo index in its tag; each list allows one selection at most.
		int index = timeDelayComboBox.SelectedIndex;
		string delay = timeDelayComboBox.SelectedItem.ToString() + " " + minuteString;
		switch(currentTab)
		{			
			case _RADIOLOGY:
				for (int i = 0; i < radiologyListView.SelectedItems.Count; i++)
				{
					radiologyListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)radiologyListView.SelectedItems[i].Tag).delayTimeIndex = index;
				}
				break;
			case _OTHER:
				for (int i = 0; i < otherfilesListView.SelectedItems.Count; i++)
				{
					otherfilesListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)otherfilesListView.SelectedItems[i].Tag).delayTimeIndex = index;
				}
				break;
			case _LABS:
				for (int i = 0; i < labsListView.SelectedItems.Count; i++)
				{
					labsListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)labsListView.SelectedItems[i].Tag).delayTimeIndex = index;
				}
				break;
		}	
	}
	// Set the hidden Immediate option on right list item
	private void setImmediateAttributes()
	{
		// Marks the selected items immediate in text and tag; the immediate record itself is kept
		// by immediateDisplayButton_Clicked.
		switch(currentTab)
		{			
			case _RADIOLOGY:
				for (int i = 0; i < radiologyListView.SelectedItems.Count; i++)
				{
					radiologyListView.SelectedItems[i].SubItems[_WAITTIME].Text = immediateString;
					((TagWrapper)radiologyListView.SelectedItems[i].Tag).immediateDisplay = true;
				}
				break;
			case _OTHER:
				for (int i = 0; i < otherfilesListView.SelectedItems.Count; i++)
				{
					otherfilesListView.SelectedItems[i].SubItems[_WAITTIME].Text = immediateString;
					((TagWrapper)otherfilesListView.SelectedItems[i].Tag).immediateDisplay = true;
				}
				break;
			case _LABS:
				for (int i = 0; i < labsListView.SelectedItems.Count; i++)
				{
					labsListView.SelectedItems[i].SubItems[_WAITTIME].Text = immediateString;
					((TagWrapper)labsListView.SelectedItems[i].Tag).immediateDisplay = true;
				}
				break;
		}	
	}
	// Set the visual Timedelay option on right list item
	private void setTimeDelayAttributes()
	{
		// Shows the combo delay and clears the immediate flag; the tag's combo index is left as
		// is, since OnTimeDelayIndexChanged keeps it current.
		string delay = timeDelayComboBox.SelectedItem.ToString() + " " + minuteString;
		switch(currentTab)
		{			
			case _RADIOLOGY:
				for (int i = 0; i < radiologyListView.SelectedItems.Count; i++)
				{
					radiologyListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)radiologyListView.SelectedItems[i].Tag).immediateDisplay = false;
				}
				break;
			case _OTHER:
				for (int i = 0; i < otherfilesListView.SelectedItems.Count; i++)
				{
					otherfilesListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)otherfilesListView.SelectedItems[i].Tag).immediateDisplay = false;
				}
				break;
			case _LABS:
				for (int i = 0; i < labsListView.SelectedItems.Count; i++)
				{
					labsListView.SelectedItems[i].SubItems[_WAITTIME].Text = delay;
					((TagWrapper)labsListView.SelectedItems[i].Tag).immediateDisplay = false;
				}
				break;
		}	
	}
	#endregion
	#region Button click events/handling
	private void OnAddMediaFile(Object sender, System.EventArgs e)
	{
		// currentTab always holds one of the category constants here, so this test always passes.
		if (currentTab >= 0)
		{
			string initDir;
			string initSimManPath = string.Empty;
			string dirName = string.Empty;
			string defaultDirShow = string.Empty;
			string userDirShow = string.Empty;
			System.Drawing.Icon dirIcon = null;
			// Each tab picks its labels, its user and default directories, its icon and its
			// remembered last directory; the last directory is reloaded from the settings each
			// time.
			switch(currentTab)
			{
				case _RADIOLOGY:
					defaultDirShow = Params.resTranslate("Default Radiology Files");
					userDirShow = Params.resTranslate("User Radiology Files");
					dirName = Params.RADIOLOGY_DIR;
					initSimManPath = Params.DEFAULT_RADIOLOGY_DIR;
					dirIcon = Properties.Resources.radiology_files;
					Params.RADIOLOGY_LAST_DIR = Properties.Settings.Default.RadilologyLastDir;
					if (Params.RADIOLOGY_LAST_DIR != string.Empty)
					{
						initDir = Params.RADIOLOGY_LAST_DIR; 
					} 
					else
					{
						initDir = initSimManPath; 
					}
					break;
				case _OTHER:
					defaultDirShow = Params.resTranslate("Default Media Files");
					userDirShow = Params.resTranslate("User Media Files");
					dirName = Params.OTHER_DIR;
					initSimManPath = Params.DEFAULT_OTHER_DIR;
					dirIcon = Properties.Resources.multimedia_files;
					Params.OTHER_LAST_DIR = Properties.Settings.Default.OtherLastDir;
					if (Params.OTHER_LAST_DIR != string.Empty)
					{
						initDir = Params.OTHER_LAST_DIR; 
					} 
					else
					{
						initDir = initSimManPath; 
					}
					break;
				case _LABS:
					defaultDirShow = Params.resTranslate("Default Lab Results Files");
					userDirShow = Params.resTranslate("User Lab Results Files");
					dirName = Params.LABS_DIR;
					initSimManPath = Params.DEFAULT_LABS_DIR;
					dirIcon = Properties.Resources.labresults_files;
					Params.LABS_LAST_DIR = Properties.Settings.Default.LabsLastDir;
					if (Params.LABS_LAST_DIR != string.Empty)
					{
						initDir = Params.LABS_LAST_DIR; 
					} 
					else
					{
						// Unlike the other two tabs, labs falls back to its user directory, not
						// its default directory, when no last directory is stored.
						initDir = dirName; 
					}
					break;
				default:
					initDir = Params.OTHER_DIR;
					break;
			}
			// Relative directories are taken from the executable's folder; a stored last directory
			// is absolute, and Path.Combine then returns it unchanged.
			initDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), initDir);

			openDialog.Reset();
			openDialog.InitialDirectory = initDir;
			openDialog.Filter = Params.resTranslate("mediafilesText") + " |*.jpg;*.jpeg;*.bmp;*.gif;*.txt;*.pdf;*.htm;*.html;*.mpg;*.mpeg;*.mp3;*.wma;*.wmv;*.avi;*.wav;*.264;|" + Params.resTranslate("allfilesText") + "(*.*) |*.*";
			openDialog.Multiselect = true;
			switch(currentTab)
			{			
				case _RADIOLOGY:
					openDialog.Title = Params.resTranslate("RadiologySelectfilesHeaderText");
					break;
				case _OTHER:
					openDialog.Title = Params.resTranslate("OtherfilesSelectfilesHeaderText");
					break;
				case _LABS:
					openDialog.Title = Params.resTranslate("LabsSelectfilesHeaderText");
					break;
				default:
					openDialog.Title = Params.resTranslate("RadiologySelectfilesHeaderText");
					break;
			}

			// we need TopMost to be true for our dialogs to be visible.
			this.TopMost = true;
			bool wasTopMostValue = myParent.TopMost;
			myParent.TopMost = true;
			
            // Two small link forms are shown next to the file dialog, one for the default
            // directory and one for the user directory; both are hidden again on every way out.
            ObsaVex.FavoriteLinks simmanFavLinkForm = null;
			if (initSimManPath != null)
			{
                simmanFavLinkForm = new ObsaVex.FavoriteLinks(defaultDirShow, initSimManPath, dirIcon);
                simmanFavLinkForm.Show();
			}

            ObsaVex.FavoriteLinks userFavLinkForm = null;
			if (dirName != null)
			{
                userFavLinkForm = new ObsaVex.FavoriteLinks(userDirShow, dirName, dirIcon);
                userFavLinkForm.Show();
			}
			
            if (openDialog.ShowDialog(this) == DialogResult.OK)
			{
                // If any chosen path fails the ASCII check, none of the files is added.
                foreach (String weAreGood in openDialog.FileNames)
                {
                    if (!extraUtil.isAscii(new FileInfo(weAreGood).FullName, this, true, true))
                    {
                        if (simmanFavLinkForm != null)
                            simmanFavLinkForm.Hide();
                        if (userFavLinkForm != null)
                            userFavLinkForm.Hide();

                        return;
                    }
                }
                string delay = "0 " + minuteString;
				foreach (String file in openDialog.FileNames)
				{
                    // Registration happens at once; a name not yet in any list is queued so that
                    // Cancel can unregister it again.
                    string fileFound = ExternalFileManager.get().AddUsedMediaFile(file);
					if (!this.fileNameExists(fileFound))
					{
						toBeRemovedUponCancel.Add(fileFound);
					}
					// New items start on pick-up with a zero delay and combo index 0, named with
					// the next free default name for the tab.
					ListViewItem item1 = new ListViewItem(fileFound, 0);
					string displayNameForItem = returnUniqueDisplayName(currentTab);
					item1.SubItems.Add(displayNameForItem);
					item1.SubItems.Add(delay);
					item1.Tag = new TagWrapper(item1.Tag,false,0);
					
					if(currentTab == _RADIOLOGY) radiologyListView.Items.Add(item1);
					if(currentTab == _OTHER) otherfilesListView.Items.Add(item1);
					if(currentTab == _LABS) labsListView.Items.Add(item1);

					// The folder of each added file becomes the tab's last directory and is saved
					// to the settings, so the last file of the batch decides where the next dialog
					// opens.
					switch(currentTab)
					{
						case _RADIOLOGY:
							Params.RADIOLOGY_LAST_DIR = Path.GetDirectoryName(file);
							Properties.Settings.Default.RadilologyLastDir = Params.RADIOLOGY_LAST_DIR;
							break;
						case _OTHER:
							Params.OTHER_LAST_DIR = Path.GetDirectoryName(file);
							Properties.Settings.Default.OtherLastDir = Params.OTHER_LAST_DIR;
							break;
						case _LABS:
							Params.LABS_LAST_DIR = Path.GetDirectoryName(file);
							Properties.Settings.Default.LabsLastDir = Params.LABS_LAST_DIR;
							break;
					}
					Properties.Settings.Default.Save();
				}
			}
			//Always test if the linkforms (formlets) are instanciated.
            if (simmanFavLinkForm != null)
                simmanFavLinkForm.Hide();
            if (userFavLinkForm != null)
                userFavLinkForm.Hide();
			// Reset the Topmost properties.
			myParent.TopMost = wasTopMostValue;
			this.TopMost = false;
		}
	}
	
	private void OnEditDisplayName(Object sender, System.EventArgs e)
	{
		// The focused item's display name is shown for editing; if the dialog is cancelled, the
		// unchanged name is written back.
		string currentMediaName;
		switch(currentTab)
		{			
			case _RADIOLOGY:
				currentMediaName = radiologyListView.FocusedItem.SubItems[_DISPLAYNAME].Text;
				break;
			case _OTHER:
				currentMediaName = otherfilesListView.FocusedItem.SubItems[_DISPLAYNAME].Text;
				break;
			case _LABS:
				currentMediaName = labsListView.FocusedItem.SubItems[_DISPLAYNAME].Text;
				break;
			default:
				currentMediaName = string.Empty;
				break;
		}
		EditMediaNameForm form = new EditMediaNameForm(currentMediaName, this.BackColor);	
		// we need TopMost to be true for our dialogs to be visible.
		this.TopMost = true;
		bool wasTopMostValue = myParent.TopMost;
		myParent.TopMost = true;
		if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
		{
			currentMediaName = form.MediaName;
		}
		myParent.TopMost = wasTopMostValue;
		this.TopMost = false;

		switch(currentTab)
		{			
			case _RADIOLOGY:
				radiologyListView.FocusedItem.SubItems[_DISPLAYNAME].Text = currentMediaName;
				break;
			case _OTHER:
				otherfilesListView.FocusedItem.SubItems[_DISPLAYNAME].Text = currentMediaName;
				break;
			case _LABS:
				labsListView.FocusedItem.SubItems[_DISPLAYNAME].Text = currentMediaName;
				break;
		}		
	}
	private void OnRemoveMediaFile(Object sender, System.EventArgs e)
	{
		// The file name of the focused item is used only in the confirmation text.
		string titText = string.Empty;
		switch(currentTab)
		{			
			case _RADIOLOGY:
				titText = radiologyListView.FocusedItem.SubItems[_FILENAME].Text;
				break;
			case _OTHER:
				titText = otherfilesListView.FocusedItem.SubItems[_FILENAME].Text;
				break;
			case _LABS:
				titText = labsListView.FocusedItem.SubItems[_FILENAME].Text;
				break;
			default:
				titText = "unknown";
				break;
		}		
		string Headline = Params.resTranslate("removeConfirm");
		string Text = Params.resTranslate("removeConfirmMessage1") + " " + titText + " " + Params.resTranslate("removeConfirmMessage2");
		confirmForm form = new confirmForm(this.BackColor, Headline, Text, Params.resTranslate("labelOkText"), Params.resTranslate("labelCancelText") );
		//OK we need the parent to be TopMost to get our dialog above itself - and the childforms
		this.TopMost = true;
		bool wasTopMostValue = myParent.TopMost;
		myParent.TopMost = true;
		if (form.ShowDialog() == DialogResult.OK) 
		{
			// The immediate record must be adjusted before the item leaves the list, while its
			// index and text can still be read.
			if (immediateExist)
				immediateActionCheckAtRemove();

			string fileNameOfRemovedItem = string.Empty;
			switch(currentTab)
			{			
                case _RADIOLOGY:
					fileNameOfRemovedItem = radiologyListView.FocusedItem.SubItems[_FILENAME].Text.ToString();
					// immediateDisplayButton_Clicked does nothing while this is set; after the
					// removal no item is selected, so the edit controls are disabled.
					ignoreAction = true;
					radiologyListView.FocusedItem.Remove();
					enableControls(false);
					break;
				case _OTHER:
					fileNameOfRemovedItem = otherfilesListView.FocusedItem.SubItems[_FILENAME].Text.ToString();
					ignoreAction = true;
					otherfilesListView.FocusedItem.Remove();
					enableControls(false);
					break;
				case _LABS:
					fileNameOfRemovedItem = labsListView.FocusedItem.SubItems[_FILENAME].Text.ToString();
					ignoreAction = true;
					labsListView.FocusedItem.Remove();
					enableControls(false);
					break;
			}
			ignoreAction = false;
			myParent.TopMost = wasTopMostValue;
			this.TopMost = false;
			// The file is unregistered on OK only if no list still holds the same name.
			if (!fileNameExists(fileNameOfRemovedItem))
			{
				toBeRemovedUponOk.Add(fileNameOfRemovedItem);
			}
		}
	}

	private void immediateActionCheckAtRemove()
	{
		// If the removed item is the immediate one the flag is cleared; if it sits before the
		// recorded item in the same list, the recorded index moves down one, e.g. immediate at
		// index 3, removing index 1 leaves it at 2.
		switch( currentTab )
		{
			case _RADIOLOGY:
				if ( radiologyListView.FocusedItem.SubItems[_WAITTIME].Text == immediateString )
				{
					immediateExist = false;
				}
				if (( radiologyListView.FocusedItem.Index < immediateAction[_ITEM] ) && ( immediateAction[_TAB] == _RADIOLOGY) )
				{
					immediateAction[_ITEM] = immediateAction[_ITEM] - 1;
				}
				break; 
			case _OTHER:
				if ( otherfilesListView.FocusedItem.SubItems[_WAITTIME].Text == immediateString )
				{
					immediateExist = false;
				}
				if (( otherfilesListView.FocusedItem.Index < immediateAction[_ITEM] ) && ( immediateAction[_TAB] == _OTHER) )
				{
					immediateAction[_ITEM] = immediateAction[_ITEM] - 1;
				}
				break;
			case _LABS:
				if ( labsListView.FocusedItem.SubItems[_WAITTIME].Text == immediateString )
				{
					immediateExist = false;
				}
				if (( labsListView.FocusedItem.Index < immediateAction[_ITEM] ) && ( immediateAction[_TAB] == _LABS) )
				{
					immediateAction[_ITEM] = immediateAction[_ITEM] - 1;
				}
				break;
		}
		
	}


	private void OnShowFilesClick(Object sender, System.EventArgs e)
	{
	}
	#endregion
	#region helpers
	/// <summary>
	/// Gives access to the caller's own object inside the wrapper; the item's Tag must be a
	/// TagWrapper, otherwise the cast throws.
	/// </summary>
	public static object GetTag(ListViewItem listViewItem)
	{
		return ((TagWrapper)listViewItem.Tag).innerObject;
	}

	public static void SetTag(ListViewItem listViewItem, object tag)
	{
		((TagWrapper)listViewItem.Tag).innerObject = tag;
	}

	/// <summary>
	/// Used to remove elements from the ListBox.
	/// </summary>
	private void OnMediaFileListBoxKeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// Delete removes the focused item after the same confirmation as the Remove button.
		if (e.KeyCode == System.Windows.Forms.Keys.Delete) 
		{
			OnRemoveMediaFile(sender,e);
		}
	}

	#endregion
#endregion
	/// <summary>
	/// Preview behaves exactly like double-clicking the focused item in the active list.
	/// </summary>
	private void OnPreviewClick(object sender, System.EventArgs e)
	{
		// Check what tab MP is active.
		switch (currentTab)
		{
			case _RADIOLOGY:
				OnRadiologyListViewDblClick(sender, e);
				break;
			case _OTHER:
				OnOtherfilesListViewDblClick(sender, e);
				break;
			case _LABS:
				OnLabsListViewDblClick(sender, e);
				break;
		}	
	}
	private void OnTabControlSelectedIndexChanged(Object sender, System.EventArgs e)
	{
		// The new tab's current selection is replayed so the buttons, combo and radios match that
		// list.
		currentTab = MediaFilesTabControl.SelectedIndex;
		switch (currentTab)
		{
			case _RADIOLOGY:
 				radiologyListView_SelectedIndexChanged(sender,e);
				break;
			case _OTHER:
				otherfilesListView_SelectedIndexChanged(sender,e);
				break;
			case _LABS:
				labsListView_SelectedIndexChanged(sender,e);
				break;
		}
	}
	private void radiologyListView_SelectedIndexChanged(System.Object sender, System.EventArgs e)
	{
		// The combo index and radio state are taken from the first selected item's tag; assigning
		// the combo index raises OnTimeDelayIndexChanged when the index changes, which writes that
		// delay back to the selected item.
		if (radiologyListView.SelectedItems.Count > 0)
         {
            enableControls(true);
			bool immediate = ((TagWrapper)radiologyListView.SelectedItems[0].Tag).immediateDisplay;
			int analyzeIndex = ((TagWrapper)radiologyListView.SelectedItems[0].Tag).delayTimeIndex;
			timeDelayComboBox.SelectedIndex = analyzeIndex;
			if (immediate)
			{
				setImmediateControlChecked();
			}
			else
			{
				setPickUpControlChecked();
			}
			}
         else
         {
            // With nothing selected, editing, removing, previewing and the display group are
            // disabled.
            enableControls(false);
         }
	}
	private void otherfilesListView_SelectedIndexChanged(System.Object sender, System.EventArgs e)
	{
		if (otherfilesListView.SelectedItems.Count > 0)
         {
            enableControls(true);
			bool immediate = ((TagWrapper)otherfilesListView.SelectedItems[0].Tag).immediateDisplay;
			int analyzeIndex = ((TagWrapper)otherfilesListView.SelectedItems[0].Tag).delayTimeIndex;
			timeDelayComboBox.SelectedIndex = analyzeIndex;
			if (immediate)
			{
				setImmediateControlChecked();
			}
			else
			{
				setPickUpControlChecked();
			}
		}
		else
		{
            enableControls(false);
		}
	}
	private void labsListView_SelectedIndexChanged(System.Object sender, System.EventArgs e)
	{
		 if (labsListView.SelectedItems.Count > 0)
         {
            enableControls(true);
			bool immediate = ((TagWrapper)labsListView.SelectedItems[0].Tag).immediateDisplay;
			int analyzeIndex = ((TagWrapper)labsListView.SelectedItems[0].Tag).delayTimeIndex;
			timeDelayComboBox.SelectedIndex = analyzeIndex;
				if (immediate)
				{
					setImmediateControlChecked();
				}
				else
				{
					setPickUpControlChecked();
				}
			}
         else
         {
            enableControls(false);
         }

	}

	private void enableControls(bool enable)
	{
		// All four controls are switched together.
		if (enable)
		{
			editNameButton.Enabled = true;
			removeButton.Enabled = true;
			previewButton.Enabled = true;
			groupBoxMonitorDisplay.Enabled = true;
		}
		else
		{
			editNameButton.Enabled = false;
			removeButton.Enabled = false;
			previewButton.Enabled = false;
			groupBoxMonitorDisplay.Enabled = false;
		}
	}

	/// <summary>
	/// Setting both radios lets CheckedChanged on the pick-up button fire whenever its state really
	/// changes.
	/// </summary>
	private void setImmediateControlChecked()
	{
		immediateDisplayButton.Checked = true;
		pickupDisplayButton.Checked = false;
	}
	private void setPickUpControlChecked()
	{
		immediateDisplayButton.Checked = false;
		pickupDisplayButton.Checked = true;
	}

	private void OnRadiologyListBoxKeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == System.Windows.Forms.Keys.Delete) 
		{
			OnRemoveMediaFile(sender,e);
		}
	}
	private void OnOtherfilesListBoxKeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == System.Windows.Forms.Keys.Delete) 
		{
			OnRemoveMediaFile(sender,e);
		}
	}
	private void OnLabsListBoxKeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == System.Windows.Forms.Keys.Delete) 
		{
			OnRemoveMediaFile(sender,e);
		}
	}
	private void OnRadiologyListViewDblClick(object sender, EventArgs e)
	{
		viewSelectedFile();
	}
	private void OnOtherfilesListViewDblClick(object sender, EventArgs e)
	{
		viewSelectedFile();
	}
	private void OnLabsListViewDblClick(object sender, EventArgs e)
	{
		viewSelectedFile();
	}
	private void viewSelectedFile()
	{
		// The document preview window is created before the file type is known, so it exists for
		// every preview.
		if (previewMediaDocumentsDialog == null || previewMediaDocumentsDialog.wasDisposed())
			previewMediaDocumentsDialog = new previewMediaDocuments(this);

		string fullName;
		switch (currentTab)
		{
			case _RADIOLOGY:
				fullName = ExternalFileManager.get().GetMediaFilePath(radiologyListView.FocusedItem.SubItems[_FILENAME].Text);
 				break;
			case _OTHER:
				fullName = ExternalFileManager.get().GetMediaFilePath(otherfilesListView.FocusedItem.SubItems[_FILENAME].Text);
				break;
			case _LABS:
				fullName = ExternalFileManager.get().GetMediaFilePath(labsListView.FocusedItem.SubItems[_FILENAME].Text);
				break;
			default:
				fullName = string.Empty;
				break;
		}
		// The extension decides the viewer; an empty full name has no extension.
		FileInfo fi = new FileInfo(fullName);
		string extension = fi.Extension;
		switch (getMediaCategory(extension))
		{
			// Category 0 (unlisted extension) and 1 (audio/video) both go to the media player
			// window.
			case 0:
			case 1:
				if (previewMediaAVDialog == null || previewMediaAVDialog.IsDisposed)
				{
					previewMediaAVDialog = new previewMediaAV(this);
				}
				previewMediaAVDialog.setFileToPlay(fullName);
				previewMediaAVDialog.Show();
				break;
			case 2:
				try
				{
					// A document that fails to load hides the preview window; an exception is
					// taken to mean no PDF viewer is installed and the user is told so.
					if (previewMediaDocumentsDialog.LoadFile(fullName))
					{
			            previewMediaDocumentsDialog.Show();
					}
					else
					{
						// File was not correct loaded/exists
						previewMediaDocumentsDialog.Hide();
					}
				}
				catch 
				{
					MessageBox.Show(this, Params.resTranslate("noPdfInstalled"), Params.resTranslate("previewCaption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				break;
			default:
				MessageBox.Show(this, "TEXT", "TITEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				break;
		}
	}

	/// <summary>
	/// Returns 1 for audio/video, 2 for documents, 0 otherwise, comparing case-insensitively, e.g.
	/// ".MP3" gives 1, ".JPG" gives 2, ".doc" gives 0.
	/// </summary>
	private int getMediaCategory(string extenstion)
	{
		for (int i = 0; i < audioVideoMedia.Length; i ++)
		{
			if (extenstion.ToLower() == audioVideoMedia[i]) return 1;
		}
		for (int i = 0; i < documentMedia.Length; i ++)
		{
			if (extenstion.ToLower() == documentMedia[i]) return 2;
		}
		return 0;
	}


	/// <summary>
	/// Per-item state kept alongside the text columns: the caller's original tag, whether the item
	/// is immediate, and the combo index of its delay.
	/// </summary>
	private class TagWrapper
	{
		public object innerObject;
		public bool immediateDisplay;
		public int delayTimeIndex;

		public TagWrapper(object tag, bool immediate, int delayTime)
		{
			innerObject = tag;
			immediateDisplay = immediate;
			delayTimeIndex = delayTime;
		}
	}

	private void TranslateGUIstrings()
	{
		// These words also take part in data handling: delay text is built from minuteString, and
		// getAttributes, addResponse and getIdentification recognise immediate items by comparing
		// against immediateString.
		immediateString = Params.resTranslate("immediateText");
		minuteString = Params.resTranslate("minuteText");
		radiologyDisplayNameDefault = Params.resTranslate("RadiologyText");
		mediaDisplayNameDefault = Params.resTranslate("MediaText");
		labsDisplayNameDefault = Params.resTranslate("LabsText");

		immediateExistsQuestion2 = Params.resTranslate("OnlyOneImmediateFileText");
		immediateExistsQuestionTitel = Params.resTranslate("ImmediateDisplayFileExistsHeadline");
		delayString = Params.resTranslate("delayText2");
		displayString = Params.resTranslate("ImmediatedisplayText");

		this.Text = Params.resTranslate("MediaFilesDialogHeaderText");
		this.tabPage1.Text = Params.resTranslate("RadiologyTabText");
		this.tabPage2.Text = Params.resTranslate("OtherFilesTabText");
		this.tabPage3.Text = Params.resTranslate("LabsTabText");
		this.columnHeader1.Text = Params.resTranslate("FileNameColumnText");
		this.columnHeader2.Text = Params.resTranslate("DisplayNameColumnText");
		this.columnHeader3.Text = Params.resTranslate("DisplayDelayColumnText");
		this.addMediaButton.Text = Params.resTranslate("AddMediaFileButtonText");
		this.editNameButton.Text = Params.resTranslate("EditNameButtonText");
		this.removeButton.Text = Params.resTranslate("RemoveText");
		this.previewButton.Text = Params.resTranslate("PreviewDotsText");
		this.groupBoxMonitorDisplay.Text = Params.resTranslate("MonitordisplayText");
		this.immediateDisplayButton.Text = Params.resTranslate("ImmediatedisplayText");
		this.pickupDisplayButton.Text = Params.resTranslate("PickupdisplayText");
		this.timDelayLabel.Text = Params.resTranslate("TimedelayText");
		this.OKButton.Text = Params.resTranslate("labelOkText");
		this.theCancelButton.Text = Params.resTranslate("labelCancelText");
	}

	private void CloneColumns()
	{
		// The other two lists get copies of the radiology columns, with translated titles and
		// widths, so all three lists show the same layout.
		otherfilesColumnHeader1 = (ColumnHeader)columnHeader1.Clone();
		otherfilesColumnHeader2 = (ColumnHeader)columnHeader2.Clone();
		otherfilesColumnHeader3 = (ColumnHeader)columnHeader3.Clone();
		otherfilesListView.Columns.Add(otherfilesColumnHeader1);
		otherfilesListView.Columns.Add(otherfilesColumnHeader2);
		otherfilesListView.Columns.Add(otherfilesColumnHeader3);

		labsColumnHeader1 = (ColumnHeader)columnHeader1.Clone();
		labsColumnHeader2 = (ColumnHeader)columnHeader2.Clone();
		labsColumnHeader3 = (ColumnHeader)columnHeader3.Clone();
		labsListView.Columns.Add(labsColumnHeader1);
		labsListView.Columns.Add(labsColumnHeader2);
		labsListView.Columns.Add(labsColumnHeader3);
	}

	private void theCancelButton_Click(object sender, EventArgs e)
	{
		// Undoes the registration of files first added in this session.
		for (int i = 0; i < toBeRemovedUponCancel.Count; i++)
		{
			ExternalFileManager.get().removeUsedMediaFile(toBeRemovedUponCancel[i].ToString());
		}
	}

	private bool fileNameExists(string fileName)
	{
		// Looks up an exact file name across all three lists; true as soon as any item matches.
		foreach(int index in new int[]{_RADIOLOGY, _OTHER, _LABS})
		{
			switch(index)
			{
				case _RADIOLOGY:
					for (int i = 0; i < radiologyListView.Items.Count; i++)
					{
						if (radiologyListView.Items[i].SubItems[_FILENAME].Text == fileName)
						{
							return true;
						}
					}
					break;
				case _OTHER:
					for (int i = 0; i < otherfilesListView.Items.Count; i++)
					{
						if (otherfilesListView.Items[i].SubItems[_FILENAME].Text == fileName)
						{
							return true;
						}
					}
					break;
				case _LABS:
					for (int i = 0; i < labsListView.Items.Count; i++)
					{
						if (labsListView.Items[i].SubItems[_FILENAME].Text == fileName)
						{
							return true;
						}
					}
					break;
			}
		}
		return false;
	}

	private void OKButton_Click(object sender, EventArgs e)
	{
		// Files both added and removed in this session are skipped here; they are also in the
		// cancel list.
		for (int i = 0; i < toBeRemovedUponOk.Count; i++)
		{
			if (!toBeRemovedUponCancel.Contains(toBeRemovedUponOk[i]))
			{
				ExternalFileManager.get().removeUsedMediaFile(toBeRemovedUponOk[i].ToString());
			}
		}
	}
}
}
