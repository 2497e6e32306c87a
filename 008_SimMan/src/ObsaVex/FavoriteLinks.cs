using System;
using System.Linq;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace ObsaVex
{
    public class FavoriteLinks
    {
        private const String ComDlg32RegKey = @"Software\Microsoft\Windows\CurrentVersion\Policies\ComDlg32";
        private const String PlacesBarRegKey = "PlacesBar";
        private const String PlacesBarValue = "Place";

        // The place index in the PlacesBar at what the new link path will be added.
        // Use only with WinXP
        private Int32 placeIndex = 0;

        // Link name
        private String linkName;

        // Path that the link points to
        private String targetPath;

        // The path on the disk where to store the link icon
        private String iconPath;

        // The index of the icon in the icon file
        // Use only with Vista et later
        private Int32 iconIndex;

        // Icon to apply to the link
        private System.Drawing.Icon icon;

        // true if this operating system is Vista or later
        private Boolean isVistaOrLater;

        // The path to the link on the disk
        private String linkPath;

        public FavoriteLinks(String linkName, String targetPath, System.Drawing.Icon icon)
        {
            // Major version 6 and above takes the Links folder path; 5 and below takes the
            // PlacesBar registry path.
            isVistaOrLater = System.Environment.OSVersion.Version.Major > 5;

            this.linkName = linkName;
            this.targetPath = targetPath;
            // GetTempFileName creates an empty file, and appending ".ico" gives a second name, so
            // that empty temp file stays on disk and Hide only deletes the ".ico" one.
            this.iconPath = System.IO.Path.GetTempFileName();
            this.iconPath += ".ico";
            this.iconIndex = 0;
            this.icon = icon;

            // Null here makes Show and Hide return false on the Links path; the registry path
            // never reads it.
            this.linkPath = System.Environment.GetEnvironmentVariable("USERPROFILE");

            if (this.linkPath != null && isVistaOrLater)
            {
                // Only on Vista or later does this become a full .lnk path; otherwise it stays the
                // bare profile folder and goes unused.
                this.linkPath = this.linkPath + "\\Links\\" + this.linkName + ".lnk";
            }
        }

        // Shows the link in the Places Bar
        public Boolean Show()
        {
            try
            {
                if (isVistaOrLater)
                {
                    if (this.linkPath == null)
                    {
                        return false;
                    }

                    // saves the specified icon in a file because the ShellLink can 
                    // use an icon contained in a file
                    StreamWriter sw = new StreamWriter(iconPath);
                    // The icon must be written and closed before the link is saved, since the link
                    // only refers to the file by path.
                    icon.Save(sw.BaseStream);
                    sw.Close();

                    // creates the link
                    using (vbAccelerator.Components.Shell.ShellLink slink = new vbAccelerator.Components.Shell.ShellLink())
                    {
                        slink.Target = this.targetPath;
                        // The working directory is set to the target itself, so the target is
                        // expected to be a folder.
                        slink.WorkingDirectory = slink.Target;
                        slink.Description = this.linkName;
                        slink.IconIndex = this.iconIndex;
                        slink.IconPath = this.iconPath;
                        slink.DisplayMode = vbAccelerator.Components.Shell.ShellLink.LinkDisplayMode.edmNormal;
                        slink.Save(this.linkPath);
                    }
                }
                else
                {
                    // opens the subkey 
                    RegistryKey rk = Registry.CurrentUser.CreateSubKey(ComDlg32RegKey);
                    rk = rk.CreateSubKey(PlacesBarRegKey);

                    // gets the index to be intered
                    this.placeIndex = -1;
                    foreach (String s in rk.GetValueNames())
                    {
                        Int32 i = -1;
                        // Names that are too short throw and fall into the catch; names without a
                        // numeric tail leave i at 0, not -1, because TryParse resets it.
                        Int32.TryParse(s.Substring(PlacesBarValue.Length), out i);

                        if (i > placeIndex)
                        {
                            placeIndex = i;
                        }
                    }
                    // One past the highest existing index, so current places are never
                    // overwritten.
                    placeIndex++;

                    // adds the new link
                    rk.SetValue(PlacesBarValue + placeIndex.ToString(), this.targetPath);
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        // Hides the link from the Places Bar
        public Boolean Hide()
        {
            try
            {
                if (isVistaOrLater)
                {
                    if (this.linkPath == null)
                    {
                        return false;
                    }

                    // Hide relies on placeIndex from an earlier Show on this same instance; a
                    // fresh instance removes "Place0".
                    if (File.Exists(this.linkPath))
                    {
                        File.Delete(this.linkPath);
                    }

                    if (File.Exists(this.iconPath))
                    {
                        File.Delete(this.iconPath);
                    }
                }
                else
                {
                    RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\ComDlg32\PlacesBar");

                    // deletes the value
                    rk.DeleteValue(PlacesBarValue + placeIndex.ToString(), false);

                    // The PlacesBar key is removed only once empty, so other entries keep it
                    // alive.
                    if (rk.GetValueNames().Length == 0)
                    {
                        // deletes the subkey if there is not any value remaining
                        Registry.CurrentUser.CreateSubKey(ComDlg32RegKey).DeleteSubKey(PlacesBarRegKey, false);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
