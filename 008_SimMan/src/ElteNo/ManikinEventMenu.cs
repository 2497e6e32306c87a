/*
 * Shows a clickable picture of a manikin and turns clicks on its body regions into context menus,
 * whose item clicks are passed on through the ItemClicked event. The constructor registers one
 * polygon per body region on the image map. The Load handler calls doLoad, which builds every menu
 * with SapsMenuSerialization and wires each one to MenuItemClicked. A region click picks a menu by
 * the region's key and shows it just above the cursor. Callers open the AutoMenu and
 * GeneralActionsMenu, which no region click shows, through showAutoMenu and
 * showGeneralActionsMenu. Every menu is kept in components, which GetMenuItems and
 * getMenuItemFromParameterName search and Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SimMan;
using SimMan.midero_common_scenario_files;
using SAPSMenuItemsLib;
using static SAPSMenuItemsLib.SAPSHeadingMenuItem;
using static SAPSMenuItemsLib.SAPSPopupMenuItem;

namespace ElteNo
{
    /// <summary>
    /// Summary description for ManikinEventMenu.
    /// </summary>
    public class ManikinEventMenu : System.Windows.Forms.UserControl
    {
        private const int checkMargin = 20;
        private const int imageMargin = 39;
        /// <summary>
        /// Pixel size of a menu's image column as set by prepareMenu, used both for
        /// ImageScalingSize and for the blank bitmap put on the menu's first item.
        /// </summary>
        private const int imageScalingWidth = 59;
        private const int imageScalingHeight = 16;

        /// <summary>
        /// Both images are captured on the first set of Enabled and reused afterwards, so each
        /// later toggle puts one of these two cached images back on ManikinImageMap.
        /// </summary>
        private Image enabledImage;
        private Image disabledImage;
        /// <summary>
        /// Backing value of the Enabled property below; it starts true, matching a control that has
        /// not been disabled.
        /// </summary>
        private bool enabled = true;

        #region Designer Declarations

        /// <summary>
        /// These menus stay null until doLoad runs on Load, so region clicks, showAutoMenu and
        /// showGeneralActionsMenu need the control to have loaded first.
        /// </summary>
        public ContextMenuStrip HeadMenu;
        public ContextMenuStrip NeckMenu;
        public ContextMenuStrip MouthMenu;
        public ContextMenuStrip ArmMenu;
        public ContextMenuStrip TorsoMenu;
        public ContextMenuStrip BowelMenu;
        public ContextMenuStrip PelvisMenu;
        public ContextMenuStrip ThighMenu;
        public ContextMenuStrip AutoMenu;
        public ContextMenuStrip GeneralActionsMenu;
        private System.ComponentModel.IContainer components;
        protected DotNetOpenSource.Controls.ImageMap ManikinImageMap;

        #endregion

        public ManikinEventMenu()
        {
            // InitializeComponent must run first because it creates ManikinImageMap, which the
            // AddPolygon calls below need.
            InitializeComponent();

            // Each polygon is a flat list of x,y pixel pairs in the space of the 281 by 561
            // manikin image, registered under the translated region name.
            ManikinImageMap.AddPolygon(Params.resTranslate("Torso"), pointsFromString("109,99,95,104,88,106,91,115,95,132,95,145,93,157,90,163,89,166,91,177,94,191,97,200,99,212,99,215,101,217,106,213,108,213,118,207,125,201,131,199,134,199,143,199,150,199,155,202,163,207,170,213,176,216,178,216,181,208,184,198,186,187,188,177,190,166,186,160,184,150,183,135,185,125,187,113,189,108,189,106,179,103,171,99,166,106,157,112,146,116,135,116,124,113,116,107,109,103,107,101"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Right arm"), pointsFromString("79,112,72,118,67,130,65,141,62,150,58,159,56,177,52,184,42,201,35,241,32,262,27,268,16,279,12,289,10,296,12,296,16,289,18,286,19,288,20,296,18,306,19,319,22,321,24,326,26,324,30,323,33,322,35,304,36,302,38,302,38,316,40,318,43,317,43,298,45,280,44,272,48,257,63,221,66,208,67,196,73,181,79,169,85,158,87,154,89,142,86,120,81,112,80,112"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Left arm"), pointsFromString("199,110,191,126,190,141,190,151,194,160,206,180,210,194,212,203,213,214,226,247,233,265,236,270,234,279,234,289,236,301,237,315,239,316,239,304,241,300,244,304,245,319,247,323,250,323,253,326,255,323,255,320,258,319,260,319,261,297,259,292,257,286,261,286,263,289,265,294,267,297,268,296,267,289,263,281,253,270,247,260,238,209,233,192,227,183,225,180,221,159,218,148,215,144,213,130,209,120,202,113,201,111,199,110"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Neck"), pointsFromString("121,78,121,83,119,88,115,94,114,97,118,102,124,107,131,110,137,111,144,111,150,110,157,108,161,104,165,100,167,97,163,92,159,86,156,80,152,76,149,72,143,71,138,70,133,70,121,70"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Mouth and nose"), pointsFromString("170,48,166,50,161,53,158,56,155,61,152,66,152,68,156,74,159,77,163,81,170,85,177,88,186,87,191,85,196,80,200,73,202,65,201,59,198,55,193,53,188,51,182,49,178,49,175,47,174,46"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Head"), pointsFromString("129,6,117,9,109,15,105,22,101,29,100,40,101,48,103,54,107,59,112,62,118,64,128,64,139,65,146,66,149,66,150,60,155,54,160,50,167,45,172,43,172,35,172,29,167,23,161,16,151,10,146,7,139,7,131,6"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Bowel"), pointsFromString("98,223,99,233,99,239,94,254,96,256,116,263,127,262,136,262,145,262,161,263,175,259,186,256,181,241,180,223,171,221,154,209,146,207,130,206,118,212,108,221,100,222"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Pelvis"), pointsFromString("94,260,91,265,87,314,89,317,106,315,134,318,135,312,135,302,139,302,142,301,143,302,144,317,148,318,160,316,169,316,188,317,190,316,191,289,187,260,175,263,165,268,139,267,119,268,118,268,100,262,95,261"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Right leg"), pointsFromString("89,321,97,366,99,377,96,402,97,418,106,467,106,475,101,504,95,525,97,538,102,545,104,543,107,539,110,542,109,548,112,548,118,544,125,527,124,504,124,498,130,486,131,482,128,471,126,464,125,456,128,431,130,416,130,405,128,392,128,384,130,378,133,339,135,322,111,320,99,320,92,320,91,321"));
            ManikinImageMap.AddPolygon(Params.resTranslate("Left leg"), pointsFromString("145,323,148,362,150,382,151,388,150,403,148,415,152,440,152,456,153,465,149,478,148,485,152,496,155,502,154,523,156,530,162,546,167,549,170,546,169,539,170,538,174,543,176,543,182,536,185,526,181,514,176,491,172,477,172,469,176,447,183,410,182,390,181,377,184,355,188,331,189,321,176,320,163,320,152,321,147,322"));
        }

        /// <summary>
        /// Forwards the control's Load event to doLoad, which is where every menu is built.
        /// </summary>
        private void ManikinEventMenu_Load(object sender, EventArgs e)
        {
            doLoad();
        }

        /// <summary>
        /// Builds all menus in a fixed order. Nine menus are deserialized by name, then the General
        /// actions submenus are wired, then AutoMenu is assembled from nine auto menu lists.
        /// Headings are inserted at the top of the last two menus.
        /// </summary>
        public void doLoad()
        {
            // Three separate checks keep menu loading out of the Windows Forms designer: the
            // DesignMode flag, a designer host service reachable through the site, and the license
            // manager usage mode. If any of them reports design time, no menus are built.
            if (this.DesignMode)
                return;
            if (GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null)
                return;
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                return;

            SapsMenuSerialization simManMenuSerializer = new SapsMenuSerialization();
            // Any exception ends the build silently. Menus created before the failing step stay
            // wired, and the ones after it stay null.
            try
            {
                // The menu is passed by ref, so deserializeMenu may hand back a different
                // instance. That is why the ItemClicked subscription comes after the call, on
                // whatever instance the call leaves.
                HeadMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref HeadMenu, "HeadMenu", true);
                HeadMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                NeckMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref NeckMenu, "NeckMenu", true);
                NeckMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                MouthMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref MouthMenu, "MouthMenu", true);
                MouthMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                ArmMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref ArmMenu, "ArmMenu", true);
                ArmMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                TorsoMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref TorsoMenu, "TorsoMenu", true);
                TorsoMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                PelvisMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref PelvisMenu, "PelvisMenu", true);
                PelvisMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                BowelMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref BowelMenu, "BowelMenu", true);
                BowelMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                ThighMenu = new ContextMenuStrip(components);
                simManMenuSerializer.deserializeMenu(ref ThighMenu, "ThighMenu", true);
                ThighMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                GeneralActionsMenu = new ContextMenuStrip(components);
                // The General actions menu is read under the serialized name OtherEventsMenu, not
                // under its field name.
                simManMenuSerializer.deserializeMenu(ref GeneralActionsMenu, "OtherEventsMenu", true);
                GeneralActionsMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);
                // Mono's ContextMenuStrip(IContainer) leaves the container empty; .NET has added them already (a no-op then).
                foreach (ContextMenuStrip menu in new[] { HeadMenu, NeckMenu, MouthMenu, ArmMenu, TorsoMenu, PelvisMenu, BowelMenu, ThighMenu, GeneralActionsMenu })
                    components.Add(menu);

                // Only the top-level items of GeneralActionsMenu are inspected, so a submenu
                // nested inside a submenu gets no click handler here.
                List<ContextMenuStrip> dropDowns = GetDropDowns(GeneralActionsMenu);
                foreach (ContextMenuStrip d in dropDowns)
                {
                    SAPSToolStripMenuItemBase itemWithDropDown = d.OwnerItem as SAPSToolStripMenuItemBase;
                    if (itemWithDropDown != null)
                    {
                        if (itemWithDropDown.Category != ItemCategory.CPR) // CPR heading not needed, therefore not created.
                        {
                            d.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);
                            // Container is read from the site that the components.Add loop above
                            // gave GeneralActionsMenu, so that loop must run first. Adding the
                            // submenu here lets GetMenuItems and getMenuItemFromParameterName see
                            // it.
                            GeneralActionsMenu.Container.Add(d);
                        }
                    }
                }

                SAPSHeadingMenuItem generalActionsHeadingMenuItem = new SAPSHeadingMenuItem();
                generalActionsHeadingMenuItem.Text = Params.resTranslate("General actions");
                // Borrowing the font from ThighMenu's first item needs ThighMenu to hold at least
                // one item. With none, the indexer throws, the catch swallows the exception and
                // AutoMenu is never built.
                generalActionsHeadingMenuItem.Font = ThighMenu.Items[0].Font;
                GeneralActionsMenu.Items.Insert(0, generalActionsHeadingMenuItem);

                // Items from the nine auto menus are collected in this order into one list, from
                // which CreateDeserializedAutoMenu builds the single AutoMenu.
                List<MenuItemMemento> mementoList = new List<MenuItemMemento>();
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "HeadAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "MouthAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "NeckAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "ArmAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "TorsoAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "BowelAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "PelvisAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "ThighAutoMenu");
                simManMenuSerializer.appendDeserializedAutoMenu(ref mementoList, "OtherEventsAutoMenu");
                AutoMenu = new ContextMenuStrip(components);
                // AutoMenu is added to components here because it is created after the loop that
                // adds the other menus.
                components.Add(AutoMenu);
                simManMenuSerializer.CreateDeserializedAutoMenu(ref AutoMenu, mementoList);
                AutoMenu.ItemClicked += new ToolStripItemClickedEventHandler(MenuItemClicked);

                SAPSHeadingMenuItem automaticActionsHeadingMenuItem = new SAPSHeadingMenuItem();
                automaticActionsHeadingMenuItem.Text = Params.resTranslate("Automatic actions");
                automaticActionsHeadingMenuItem.Font = ThighMenu.Items[0].Font;
                AutoMenu.Items.Insert(0, automaticActionsHeadingMenuItem);
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Hides submenu arrows through a renderer with ArrowHeight 0 and gives the first item a
        /// blank 59 by 16 image, matching ImageScalingSize. The menu must have at least one item,
        /// otherwise Items[0] throws.
        /// </summary>
        private void prepareMenu(ContextMenuStrip menu)
        {
            SAPSMenuRenderer rend = new SAPSMenuRenderer();
            rend.ArrowHeight = 0;
            menu.Renderer = rend;
            menu.ImageScalingSize = new Size(imageScalingWidth, imageScalingHeight);
            Bitmap bmp = new Bitmap(imageScalingWidth, imageScalingHeight);
            menu.Items[0].Image = bmp;
        }

        /// <summary>
        /// Returns, in item order, the drop-downs of the menu's direct items that are
        /// SAPSToolStripMenuItemBase and whose DropDown is a ContextMenuStrip. A menu with no such
        /// items yields an empty list.
        /// </summary>
        private List<ContextMenuStrip> GetDropDowns(ContextMenuStrip parentMenu)
        {
            List<ContextMenuStrip> cmsList = new List<ContextMenuStrip>();
            foreach (ToolStripItem item in parentMenu.Items)
            {
                SAPSToolStripMenuItemBase aItem = item as SAPSToolStripMenuItemBase;
                if (aItem != null)
                {
                    ContextMenuStrip subMenu = aItem.DropDown as ContextMenuStrip;
                    if (subMenu != null)
                    {
                        cmsList.Add(subMenu);
                    }
                }
            }
            return cmsList;
        }

        /// <summary>
        /// Parses comma-separated numbers into points two at a time, so "10,20,30,40" gives (10,20)
        /// and (30,40). With an odd count the last number is dropped: "1,2,3" has Length 3, giving
        /// one point and one loop pass. An empty string gives no points, and a non-numeric entry
        /// makes int.Parse throw.
        /// </summary>
        private Point[] pointsFromString(string mapString)
        {
            string[] stsPoints = mapString.Split(',');
            Point[] result = new Point[stsPoints.Length / 2];

            for (int i = 0; i < (stsPoints.Length - 1); i = i + 2)
            {
                int x = int.Parse(stsPoints[i]);
                int y = int.Parse(stsPoints[i + 1]);
                Point p = new Point(x, y);
                result[i / 2] = p;
            }
            return result;
        }



        #region Normal methods
        /// <summary>
        /// Hides the inherited Enabled and switches only the image map: it turns the map's Enabled
        /// on or off and swaps in a grey copy of the picture made by
        /// ToolStripRenderer.CreateDisabledImage. The first set, whatever its value, caches the
        /// current image as the enabled one, so it must happen while the normal picture is shown.
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                if (enabledImage == null)
                    enabledImage = ManikinImageMap.Image;
                if (disabledImage == null)
                    disabledImage = ToolStripRenderer.CreateDisabledImage(enabledImage);

                enabled = value;
                ManikinImageMap.Enabled = enabled;
                if (enabled)
                    ManikinImageMap.Image = enabledImage;
                else
                    ManikinImageMap.Image = disabledImage;
            }
        }

        #endregion

        private void ManikinImageMap_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Centres the menu vertically on the given screen point: with a Height of 200 and
        /// position.Y of 500, the menu's top goes to 400. position is a struct copy, so the
        /// caller's Point is unchanged.
        /// </summary>
        public void showAutoMenu(Point position)
        {
            int halfOfMenuHeight = AutoMenu.Height / 2;
            position.Y = position.Y - halfOfMenuHeight;
            AutoMenu.Show(position);
        }

        public void showGeneralActionsMenu(Point position)
        {
            int halfOfMenuHeight = GeneralActionsMenu.Height / 2;
            position.Y = position.Y - halfOfMenuHeight;
            GeneralActionsMenu.Show(position);
        }

        /// <summary>
        /// Places the menu's bottom edge at the cursor so it opens upward: a 150-pixel menu with
        /// the cursor at Y 400 is shown from Y 250.
        /// </summary>
        private void showMenu(ContextMenuStrip menu)
        {
            Point pos = Cursor.Position;
            pos.Y = pos.Y - menu.Height;
            menu.Show(pos);
        }

        /// <summary>
        /// Both arm regions share ArmMenu and both leg regions share ThighMenu. A key that matches
        /// none of the checks shows no menu.
        /// </summary>
        private void ManikinImageMap_RegionClick(int index, string key)
        {
            if (key == myResources.Head)
            {
                showMenu(HeadMenu);
                return;
            }
            if (key == Params.resTranslate("Mouth and nose"))
            {
                showMenu(MouthMenu);
                return;
            }
            if (key == myResources.Neck)
            {
                showMenu(NeckMenu);
                return;
            }
            if (key == Params.resTranslate("Right arm"))
            {
                showMenu(ArmMenu);
                return;
            }
            if (key == Params.resTranslate("Left arm"))
            {
                showMenu(ArmMenu);
                return;
            }

            if (key == myResources.Torso)
            {
                showMenu(TorsoMenu);
                return;
            }
            if (key == myResources.Bowel)
            {
                showMenu(BowelMenu);
                return;
            }
            if (key == myResources.Pelvis)
            {
                showMenu(PelvisMenu);
                return;
            }

            if (key == Params.resTranslate("Right leg"))
            {
                showMenu(ThighMenu);
                return;
            }
            if (key == Params.resTranslate("Left leg"))
            {
                showMenu(ThighMenu);
                return;
            }

        }

        /// <summary>
        /// Clicks on items with a non-empty drop-down only open that drop-down and are not passed
        /// on. Every other click, including clicks on items that are not SAPSToolStripMenuItemBase,
        /// is raised through ItemClicked with the originating menu as sender, and is dropped when
        /// nothing is subscribed.
        /// </summary>
        private void MenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SAPSToolStripMenuItemBase aItem = e.ClickedItem as SAPSToolStripMenuItemBase;
            if (aItem != null)
            {
                if ((aItem.DropDown != null) && (aItem.DropDown.Items.Count > 0))
                {
                    return;
                }
            }

            if (ItemClicked != null)
            {
                ItemClicked(sender, e);
            }
        }

        /// <summary>
        /// Subscribers receive leaf item clicks from every menu wired to MenuItemClicked, including
        /// AutoMenu and the General actions submenus.
        /// </summary>
        [Description("Issued when a menuitem is clicked")]
        [Category("Action")]
        public event ToolStripItemClickedEventHandler ItemClicked;


        private void toolStripSeparator8_Click(object sender, EventArgs e)
        {

        }
        private void ArmMenu_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Lists every ContextMenuStrip held in components, in the container's order: the menus
        /// built in doLoad, AutoMenu and the General actions submenus added there. Before doLoad
        /// has run, the list is empty.
        /// </summary>
        public List<ContextMenuStrip> GetMenuItems()
        {
            List<ContextMenuStrip> aList = new List<ContextMenuStrip>();
            foreach (Component c in components.Components)
            {
                if (c is ContextMenuStrip)
                {
                    aList.Add((ContextMenuStrip)c);
                }
            }

            return aList;
        }


        private void chestCompressionsOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Searches only the direct items of each menu from GetMenuItems and returns the first
        /// whose ParameterName equals paramName, following the container's order. Items of the
        /// General actions submenus are found because doLoad adds those submenus to components.
        /// null means no match.
        /// </summary>
        public SAPSToolStripMenuItemBase getMenuItemFromParameterName(string paramName)
        {
            foreach (ContextMenuStrip menu in GetMenuItems())
            {
                foreach (ToolStripItem item in menu.Items)
                {
                    if (item is SAPSToolStripMenuItemBase)
                    {
                        SAPSToolStripMenuItemBase menuItem = (SAPSToolStripMenuItemBase)item;
                        if (menuItem.ParameterName == paramName)
                        {
                            return menuItem;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Disposing components also disposes every menu that doLoad added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {


                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManikinEventMenu));
            this.ManikinImageMap = new DotNetOpenSource.Controls.ImageMap();
            ((System.ComponentModel.ISupportInitialize)(this.ManikinImageMap)).BeginInit();
            this.SuspendLayout();
            // 
            // ManikinImageMap
            // 
            this.ManikinImageMap.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ManikinImageMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManikinImageMap.Image = ((System.Drawing.Image)(resources.GetObject("ManikinImageMap.Image")));
            this.ManikinImageMap.Location = new System.Drawing.Point(0, 0);
            this.ManikinImageMap.Name = "ManikinImageMap";
            this.ManikinImageMap.Size = new System.Drawing.Size(281, 561);
            this.ManikinImageMap.TabIndex = 3;
            this.ManikinImageMap.Load += new System.EventHandler(this.ManikinImageMap_Load);
            this.ManikinImageMap.RegionClick += new DotNetOpenSource.Controls.ImageMap.RegionClickDelegate(this.ManikinImageMap_RegionClick);
            // 
            // ManikinEventMenu
            // 
            this.Controls.Add(this.ManikinImageMap);
            this.Name = "ManikinEventMenu";
            this.Size = new System.Drawing.Size(281, 561);
            this.Load += new System.EventHandler(this.ManikinEventMenu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ManikinImageMap)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


    }

    /// <summary>
    /// A menu item type whose only addition is a designer component container of its own; its menu
    /// behaviour comes from SAPSToolStripMenuItemBase.
    /// </summary>
    public class SAPSToolStripMenuItem : SAPSToolStripMenuItemBase
    {
        /// <summary> 
        /// Required designer variable container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public SAPSToolStripMenuItem()
        {
            // This call is required by the Component.Window Form Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated methods

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
