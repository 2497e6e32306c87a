/*
 * Startup helpers for the scenario editor form. Folder paths taken from the executing assembly's
 * location, or passed in, have any file-URI prefix removed and a trailing separator added before
 * they are stored in Params. getCurrentProfile then uses Params.UserDataFolder, Params.CodeBase
 * and Params.UserBase to choose the active profile folder and set the scenario, trend, menu and
 * handler paths. So the path setters are expected to have run before it. The remaining methods
 * translate menu captions, build the editing surface and its context menu, and close the form.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Drawing.Imaging;

using SAPSMenuItemsLib;
using Setup;

using ElteNo;

#endregion

namespace SimMan
{
    /// <summary>
    /// Scenario Editor
    /// </summary>
    ///
    public partial class ScenEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stores the assembly's folder in Params.CodeBase with any URI scheme prefix cut off and a
        /// separator always appended, e.g. "file:\C:\App" takes the first branch, loses 6
        /// characters and becomes "C:\App\".
        /// </summary>
        private void setCodeBase()
        {
            string ss = "";
            ss = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            if (ss.StartsWith("file:\\"))
            {
                ss = ss.Substring(6);
            }
            else if (ss.StartsWith(@"file://"))
            {
                ss = ss.Substring(7);
            }
            else if (ss.StartsWith("file:/"))
            {
                ss = ss.Substring(5);
            }

            ss.Replace('\\', Path.DirectorySeparatorChar);
            ss.Replace('/', Path.DirectorySeparatorChar);

            // Unlike the UserBase and UserDataFolder setters, this appends the separator without
            // checking whether one is already there.
            ss = ss + Path.DirectorySeparatorChar;

            Params.CodeBase = ss;
        }

        /// <summary>
        /// Starts UserBase at the assembly's own folder; getCurrentProfile may later replace it
        /// with a profile folder.
        /// </summary>
        private void setUserBase()
        {
            string ss = "";
            ss = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            setUserBase(ss);
        }

        /// <summary>
        /// Accepts a plain path or a file URI and stores it in Params.UserBase. A separator is
        /// added only when missing, so "C:\Data" becomes "C:\Data\" and "C:\Data\" is kept as is.
        /// Callers append relative folder names straight onto UserBase, so the trailing separator
        /// is required.
        /// </summary>
        private void setUserBase(string path)
        {
            string ss = path;

            if (ss.StartsWith("file:\\"))
            {
                ss = ss.Substring(6);
            }
            else if (ss.StartsWith(@"file://"))
            {
                ss = ss.Substring(7);
            }
            else if (ss.StartsWith("file:/"))
            {
                ss = ss.Substring(5);
            }
            ss.Replace('\\', Path.DirectorySeparatorChar);
            ss.Replace('/', Path.DirectorySeparatorChar);

            if (!ss.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                ss = ss + Path.DirectorySeparatorChar;
            }

            Params.UserBase = ss;
        }

        /// <summary>
        /// Same prefix stripping and trailing separator as setUserBase, stored in
        /// Params.UserDataFolder; getCurrentProfile joins the profile name directly onto this
        /// value.
        /// </summary>
        private void setUserDataFolder(string path)
        {
            string ss = path;
            if (ss.StartsWith("file:\\"))
            {
                ss = ss.Substring(6);
            }
            else if (ss.StartsWith(@"file://"))
            {
                ss = ss.Substring(7);
            }
            else if (ss.StartsWith("file:/"))
            {
                ss = ss.Substring(5);
            }
            ss.Replace('\\', Path.DirectorySeparatorChar);
            ss.Replace('/', Path.DirectorySeparatorChar);

            if (!ss.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                ss = ss + Path.DirectorySeparatorChar;
            }

            Params.UserDataFolder = ss;
        }

        /// <summary>
        /// Fetch all unit infomation needs for this application
        /// </summary>
        private void getUnits()
        {
            // at the moment no need to get temperature
            Params.TempInFahrenheit = false;

            // for now it will be mmHg only
            CO2Helper.setPresentationUnit("mmHg");

            // Fixed to match the mmHg presentation unit set just above; keep the unit and the
            // factor in step if either changes.
            Params.ICPUnit = "mmHg";

            Params.ICPConversionFactor = 1.0;
        }

        /// <summary>
        /// We get the active user profile through SimManSetup
        /// Thus we will use properly profile when start ScenarioEditor standalone manually
        /// This is essential for Action Editor to function properly
        /// </summary>
        private void getCurrentProfile()
        {
            // read the current profile name
            String currentProfileName = SimManSetup.getCurrentProfile();

            // A null profile name from setup falls back to the folder name "default".
            if (currentProfileName == null)
            {
                currentProfileName = "default";
            }

            string s = "";

            // Mode-specific subfolder, chosen by the runtime mode; it ends in a backslash so it
            // can be joined straight onto the profile path.
            string s2 = @"SimBaby\";
            if (RuntimeModeController.IsSimManMode())
            {
                s2 = @"SimMan\";
            }
            bool foundModePath = false;

            // First lookup, under the user data folder: the named profile's mode subfolder, then
            // the "default" profile's mode subfolder if the named one is missing.
            if (Directory.Exists(Params.UserDataFolder))
            {
                s = Params.UserDataFolder + currentProfileName + Path.DirectorySeparatorChar + s2;

                if (!Directory.Exists(s))
                {
                    s = Params.UserDataFolder + "default" + Path.DirectorySeparatorChar + s2;
                    if (Directory.Exists(s))
                    {
                        foundModePath = true;
                    }
                }
                else
                {
                    foundModePath = true;
                }

                // The flag is recomputed from whichever candidate s ended on. For example, if
                // profile "Ward" is missing and "default" with the mode subfolder is also missing,
                // it ends false and the lookup under UserBase below runs.
                foundModePath = Directory.Exists(s);

                if (foundModePath)
                {
                    Params.UserBase = s;
                    Params.dbPriOut("   Found an active profile: " + currentProfileName, 2);
                    Params.dbPriOut("   UserBase: " + Params.UserBase, 2);
                    // On this branch MENU_TCL keeps its current value, so a separator is inserted
                    // between it and the file name.
                    Params.MENU_FILE_ABC_FULLPATH = Params.UserBase + Params.MENU_TCL + Path.DirectorySeparatorChar + @"abc.xml";
                    Params.MENU_FILE_MISC_FULLPATH = Params.UserBase + Params.MENU_TCL + Path.DirectorySeparatorChar + @"misc.xml";
                    Params.MENU_FILE_MEDIC_FULLPATH = Params.UserBase + Params.MENU_TCL + Path.DirectorySeparatorChar + @"medic.xml";
                }

            }

            // Relative paths for the fallback under Profiles; they are used only when the first
            // lookup failed, and are joined onto UserBase (s7). The variable s is reused here for
            // the scenarios path.
            string fileSuffix = @"Profiles\" + currentProfileName + Path.DirectorySeparatorChar;

            s = @"Profiles\" + currentProfileName + @"\scenarios\";
            string s1 = @"Profiles\" + currentProfileName + @"\trends\";
            string s3 = @"Profiles\" + currentProfileName + @"\menus\";


            string s4 = @"Profiles\" + currentProfileName + Path.DirectorySeparatorChar + @"medic_handlers\";
            string s5 = @"Profiles\" + currentProfileName + Path.DirectorySeparatorChar + @"abc_handlers\";
            string s6 = @"Profiles\" + currentProfileName + Path.DirectorySeparatorChar + @"misc_handlers\";

            // The working directory is switched to CodeBase while the sound folders are fetched
            // and created, so any relative path resolves against the install folder. The previous
            // directory is captured first and restored at the end of this block.
            string sTemp = Path.GetFullPath("./");
            Directory.SetCurrentDirectory(Params.CodeBase);
            Params.SOUNDS_DIR = FolderManager.get().getLocalVocalSoundsDirectory();
            // Both sound folders are created when absent, so later code can write into them
            // without checking.
            if (!Directory.Exists(Params.SOUNDS_DIR))
            {
                Directory.CreateDirectory(Params.SOUNDS_DIR);
            }
            Params.SOUNDS_DIR_TEMP = FolderManager.get().getLocalVocalSoundsTempDirectory();
            if (!Directory.Exists(Params.SOUNDS_DIR_TEMP))
            {
                Directory.CreateDirectory(Params.SOUNDS_DIR_TEMP);
            }
            Directory.SetCurrentDirectory(sTemp);

            string s7 = Params.UserBase;

            // Fallback when no mode folder was found. There are three outcomes: the named profile
            // under UserBase, the Default profile under UserBase, or no profile files at all.
            if (!foundModePath)
            {
                if (System.IO.Directory.Exists(s7 + fileSuffix))
                {
                    Params.dbPriOut("   Found an active profile: " + currentProfileName, 2);
                    Params.SCENARIO_DIR = s;
                    Params.TRENDS_DIR = s1;
                    Params.MENU_TCL = s3;
                    Params.DRUG_HANDLERS_DIR = s4;
                    Params.AIRWAY_HANDLERS_DIR = s5;
                    Params.VOCAL_SOUND_HANDLERS_DIR = s6;
                    // MENU_TCL was just set to a path ending in a backslash, so no separator is
                    // added before the file name, unlike the first branch.
                    Params.MENU_FILE_ABC_FULLPATH = s7 + Params.MENU_TCL + @"abc.xml";
                    Params.MENU_FILE_MISC_FULLPATH = s7 + Params.MENU_TCL + @"misc.xml";
                    Params.MENU_FILE_MEDIC_FULLPATH = s7 + Params.MENU_TCL + @"medic.xml";
                }
                else
                {
                    Params.dbPriOut("   No Profile found.", 2);

                    if (System.IO.Directory.Exists(s7 + @"Profiles\Default\"))
                    {
                        Params.dbPriOut("   Using files from Default profile.", 2);
                        // Relative directories are cleared here, and the menu files point straight
                        // into Profiles\Default\menus under UserBase.
                        Params.TRENDS_DIR = @"";
                        Params.MENU_TCL = @"";
                        Params.DRUG_HANDLERS_DIR = @"";
                        Params.AIRWAY_HANDLERS_DIR = @"";
                        Params.VOCAL_SOUND_HANDLERS_DIR = @"";
                        Params.MENU_FILE_ABC_FULLPATH = s7 + @"Profiles\Default\menus\" + @"abc.xml";
                        Params.MENU_FILE_MISC_FULLPATH = s7 + @"Profiles\Default\menus\" + @"misc.xml";
                        Params.MENU_FILE_MEDIC_FULLPATH = s7 + @"Profiles\Default\menus\" + @"medic.xml";
                    }
                    else
                    {
                        Params.dbPriOut("   not using any files.", 2);
                        Params.SCENARIO_DIR = "";
                        Params.TRENDS_DIR = "";
                        Params.MENU_TCL = "";
                        Params.DRUG_HANDLERS_DIR = "";
                        Params.AIRWAY_HANDLERS_DIR = "";
                        Params.VOCAL_SOUND_HANDLERS_DIR = "";
                        // MENU_TCL was cleared just above, so these resolve to UserBase plus
                        // Profiles\Default\abc.xml and the like, with no menus subfolder.
                        Params.MENU_FILE_ABC_FULLPATH = s7 + Params.MENU_TCL + @"Profiles\Default\abc.xml";
                        Params.MENU_FILE_MISC_FULLPATH = s7 + Params.MENU_TCL + @"Profiles\Default\misc.xml";
                        Params.MENU_FILE_MEDIC_FULLPATH = s7 + Params.MENU_TCL + @"Profiles\Default\medic.xml";
                    }
                }

            }

            Params.dbPriOut("   SCENARIO_DIR set to: " + Params.SCENARIO_DIR, 2);
            Params.dbPriOut("   TRENDS_DIR set to: " + Params.TRENDS_DIR, 2);
            Params.dbPriOut("   HANDLERS_DIR set to: " + Params.HANDLER_DIR, 2);
            Params.dbPriOut("   MENU_TCL set to: " + Params.MENU_TCL, 2);
            Params.dbPriOut("   MENU_FILE_ABC_FULLPATH set to: " + Params.MENU_FILE_ABC_FULLPATH, 2);
            Params.dbPriOut("   MENU_FILE_MISC_FULLPATH set to: " + Params.MENU_FILE_MISC_FULLPATH, 2);
            Params.dbPriOut("   MENU_FILE_MEDIC_FULLPATH set to: " + Params.MENU_FILE_MEDIC_FULLPATH, 2);

            // The handler folder is created under whichever UserBase the branches above left in
            // place.
            if (!System.IO.Directory.Exists(Params.UserBase + Params.HANDLER_DIR))
            {
                System.IO.Directory.CreateDirectory(Params.UserBase + Params.HANDLER_DIR);
            }
        }


        /// <summary>
        /// Sets each menu caption from its resource key through Params.resTranslate; entries that
        /// open a dialog get "..." appended to the translated text.
        /// </summary>
        private void TranslateMenuItemTexts()
        {
            //----------- FileMenuItem

            FileMenuItem.Text = Params.resTranslate("menuItemFile");
            newWindowMenuItem.Text = Params.resTranslate("menuItemNewWindow");
            newScenarioMenuItem.Text = Params.resTranslate("menuItemNew");
            openScenarioMenuItem.Text = Params.resTranslate("menuItemOpen") + "...";
            saveScenarioMenuItem.Text = Params.resTranslate("menuItemSave") + "...";
            printScenarioMenuItem.Text = Params.resTranslate("menuItemPrint") + "...";
            RuntimeModeController.IsSimManMode();
            convertMenuItem.Text = Params.resTranslate("menuItemConvert");
            convertOldMenuItem.Text = Params.resTranslate("menuItemConvertOldScenarios") + "...";
            exitMenuItem.Text = Params.resTranslate("menuItemExit");

            //------------EditMenuItem

            EditMenuItem.Text = Params.resTranslate("menuItemEdit");
            copyMenuItem.Text = Params.resTranslate("menuItemCopy");
            pasteMenuItem.Text = Params.resTranslate("menuItemPaste");
            selectAllMenuItem.Text = Params.resTranslate("menuItemSelectAll");
            editEventMenusMenuItem.Text = Params.resTranslate("menuItemEditEventMenus") + "...";
            monitorSelectionMenuItem.Text = Params.resTranslate("menuItemEditMonitorLayout") + "...";
            patientDescriptionMenuItem.Text = Params.resTranslate("menuItemEditPatientDescr") + "...";
            menuItemStartTrendEdit.Text = Params.resTranslate("menuItemEditTrendEdit");
            menuItemStartCommonActionEditor.Text = Params.resTranslate("menuItemStartCommonActionEditor");
            menuItemEditHandler.Text = Params.resTranslate("menuItemEditHandler");

            //----------ViewMenuItem

            ViewMenuItem.Text = Params.resTranslate("menuItemView");
            listUsedMenuItem.Text = Params.resTranslate("menuItemListEventsAndTrends");
            toolBoxMenuItem.Text = Params.resTranslate("menuItemToolBox");

            //----------SettingsMenuItem

            SettingsMenuItem.Text = Params.resTranslate("menuItemSettings");
            pageSettingsMenuItem.Text = Params.resTranslate("menuItemPageSetup") + "...";
            printingScaleMenuItem.Text = Params.resTranslate("menuItemPrintingScale");

            //----------HelpMenuItem

            HelpMenuItem.Text = Params.resTranslate("menuItemHelp");
            showHelpMenuItem.Text = Params.resTranslate("menuItemShowScenarioEditorHelp");
            aboutMenuItem.Text = Params.resTranslate("menuItemAbout");
            menuItemShowWarnings.Text = Params.resTranslate("menuItemShowWarnings");

            // Tooltip texts are only stored in fields here; they are applied elsewhere when
            // tooltips are shown.
            tooltipInput = Params.resTranslate("tooltipInput");
            tooltipOutPut = Params.resTranslate("tooltipOutput");
            tooltipConnect = Params.resTranslate("tooltipConnect");

            showLatestConverterLog.Text = Params.resTranslate("showLatestConverterLog");
        }

        #region Methods

        /// <summary>
        /// file_changed is static, so clearing it before hiding, closing and disposing resets the
        /// flag for every editor instance, not just this one.
        /// </summary>
        public void doClose()
        {
            ScenEdit.file_changed = false;
            this.Hide();
            Close();
            Dispose(true);
        }

        /// <summary>
        /// Builds the controls that are created in code rather than by the designer. It reads
        /// inputOutputPanel and panel1 for placement, so it must run after those exist.
        /// </summary>
        private void InitializeCustomComponents()
        {
            displayToNativeMap = new Hashtable();

            // Groups the three tool buttons in one list so they can be handled together.
            toolStripTools = new System.Collections.ArrayList();
            toolStripTools.AddRange(new ToolStripButton[]
            { 
                this.createFrameToolStripButton, 
                this.connectToolStripButton,
                this.selectToolStripButton
            });

            // Cursors are loaded from embedded resources located through this form's type.
            createCursor = new System.Windows.Forms.Cursor(this.GetType(), @"midero_common_scenario_files.create1.cur");
            linkCursor = new System.Windows.Forms.Cursor(this.GetType(), @"midero_common_scenario_files.link2.cur");


            panel2ContextMenu = new ContextMenu();
            // The context menu reuses the same translated strings and handlers as the Edit menu's
            // Copy and Paste.
            MenuItem menuItem1 = new MenuItem(Params.resTranslate("menuItemCopy"), new EventHandler(OnMenuCopy));
            MenuItem menuItem2 = new MenuItem(Params.resTranslate("menuItemPaste"), new EventHandler(OnMenuPaste));
            panel2ContextMenu.MenuItems.Add(0, menuItem1);
            panel2ContextMenu.MenuItems.Add(1, menuItem2);

            // Initialize main edit surface, i.e. the blue one acting as our scenario editor
            panel2 = new BigPanel(this);

            panel2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);


            panel2.AutoScroll = true;
            panel2.AutoScrollMargin = new Size(0, 0);
            // A fixed minimum of 1500 by 4000 pixels keeps the surface scrollable beyond the
            // visible area whatever its content.
            panel2.AutoScrollMinSize = new Size(1500, 4000);
            panel2.BackColor = System.Drawing.Color.White;
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // The surface sits right of inputOutputPanel and fills the rest of panel1. With panel1
            // 1000 wide and inputOutputPanel.Right at 200, it is 800 wide. Its height is panel1's
            // height less 5 pixels. The width reads panel2.Left, so Location must be set first.
            panel2.Location = new System.Drawing.Point(inputOutputPanel.Right, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(panel1.Width - panel2.Left, panel1.Height - 5);
            panel2.Visible = true;
            panel2.ContextMenu = panel2ContextMenu;
            panel1.Controls.Add(panel2);

            // checkCenterStartFrame runs each time the surface raises Painted.
            panel2.Painted += new BigPanel.PaintedDelegate(checkCenterStartFrame);
            // The form is reset to its default size after the custom controls are in place.
            this.Height = defaultHeight;
            this.Width = defaultWidth;

            // Item clicks on manikinEventMenu are routed to manikinEventMenu_ItemClicked.
            manikinEventMenu.ItemClicked += manikinEventMenu_ItemClicked;
        }

        #endregion Methods
    }
}
