/*
 * Builds the list that an icon picker dialog shows and reports which icon the user chose. The
 * constructor gathers entries from three places: embedded resources that match a name prefix,
 * image files in the ColorImages folder, and files in the login icons folder. It then sorts the
 * entries and picks a selected one. SelectedFileName and OpenSelectedFileNameStream turn the
 * selection back into a short name or a readable stream, and Import copies outside images into the
 * ColorImages folder. A static cache of resource names is shared by every instance and by
 * IsResourceCustom.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;
using UnifiedTools;

namespace SimDesigner.ViewModels
{
   public class IconBrowserDialogViewModel : DialogViewModelBase
   {
      /// <summary>
      /// Extensions are matched case-insensitively against the end of a name. The embedded-resource
      /// scan, the ColorImages scan and IsResourceCustom use this filter; the login icons folder is
      /// not filtered by it.
      /// </summary>
      public static readonly string[] supportedFiles = new[] { ".jpg", ".jpeg", ".png" };
      /// <summary>
      /// One entry in the list. ResourceName is a manifest resource name when FileBased is false
      /// and a full file path when FileBased is true.
      /// </summary>
      public class IconItem
      {
         public string ResourceName { get; set; }
         public bool FileBased { get; set; }

         /// <summary>
         /// Sort key: a file item sorts by its file name, an event category resource sorts by the
         /// part after "icon_event_", and any other resource sorts by its full resource name.
         /// </summary>
         public string SortName
         {
            get
            {
               if (FileBased)
               {
                  return Path.GetFileName(ResourceName);
               }
               if (ResourceName.StartsWith("SimDesigner.Resources.Images.CategoryIcons.icon_event_", StringComparison.OrdinalIgnoreCase))
               {
                  // Example: "SimDesigner.Resources.Images.CategoryIcons.icon_event_fire.png"
                  // gives the sort key "fire.png".
                  return ResourceName.Substring("SimDesigner.Resources.Images.CategoryIcons.".Length + "icon_event_".Length);
               }
               return ResourceName;
            }
         }
      }

      /// <summary>
      /// Filled on first use by the constructor or by IsResourceCustom, then reused by all later
      /// calls.
      /// </summary>
      static string[] resourceNames;
      private string resourceNamePrefix;
      private ObservableCollection<IconItem> items = new ObservableCollection<IconItem>();
      private IconItem selectedItem;

      public ObservableCollection<IconItem> Items
      {
         get { return items; }
         set
         {
            items = value;
            NotifyOfPropertyChange(() => Items);
         }
      }


      public IconItem SelectedItem
      {
         get { return selectedItem; }
         set {
            selectedItem = value;
            NotifyOfPropertyChange(() => SelectedItem);
         }
      }

      /// <summary>
      /// selectedFileName is a short name, either a resource name without resourceNamePrefix or a
      /// bare file name. When several sources match it, the last match found wins.
      /// </summary>
      public IconBrowserDialogViewModel(string selectedFileName, string resourceNamePrefix)
      {
         this.resourceNamePrefix = resourceNamePrefix;

         // Create assembly resource icons
         if (resourceNames == null)
         {
            resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
         }

         // Embedded resources
         foreach (var resourceName in resourceNames)
         {
            if (resourceName.StartsWith(resourceNamePrefix) && supportedFiles.Any(ext => resourceName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
            {
               var item = new IconItem()
               {
                  ResourceName = resourceName,
                  FileBased = false
               };
               items.Add(item);
               // For embedded resources the match is exact and case-sensitive against prefix plus
               // name. The file sources below compare case-insensitively.
               if (resourceName == resourceNamePrefix + selectedFileName)
               {
                  selectedItem = item;
               }
            }
         }

         // User imported
         // Special
         var dir = Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.ColorImages, true);
         // Passing true to GetPath is the same call Import uses, so imported files show up here
         // the next time the dialog opens.
         foreach (var fileName in Directory.EnumerateFiles(dir))
         {
            if(supportedFiles.Any(ext =>fileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
            {
               var item = new IconItem()
               {
                  ResourceName = fileName,
                  FileBased = true
               };
               items.Add(item);
               if (Path.GetFileName(fileName).Equals(selectedFileName, StringComparison.OrdinalIgnoreCase))
               {
                  selectedItem = item;
               }
            }
         }

         // Login icons 
         var loginPath = Storage.IconsRoot;
         // A login icon is added only when no entry gathered so far has the same short name.
         // Because of this, embedded and ColorImages icons take precedence over login icons with
         // that name.
         if (Directory.Exists(loginPath))
         {
            foreach (var fileName in Directory.EnumerateFiles(loginPath))
            {
               var exists = false;
               foreach (var item in Items)
               {
                  var fileNameShort = Path.GetFileName(fileName);
                  if (item.FileBased)
                  {
                     if(Path.GetFileName(item.ResourceName).Equals(fileNameShort, StringComparison.OrdinalIgnoreCase))
                     {
                        exists = true;
                        break;
                     }
                  } else
                  {
                     // Every embedded item passed the StartsWith(resourceNamePrefix) test above,
                     // so cutting the prefix off leaves its short name.
                     if (item.ResourceName.Substring(resourceNamePrefix.Length).Equals(fileNameShort, StringComparison.OrdinalIgnoreCase))
                     {
                        exists = true;
                        break;
                     }
                  }
               }

               if (! exists)
               {
                  var item = new IconItem()
                  {
                     ResourceName = fileName,
                     FileBased = true
                  };
                  items.Add(item);
                  if (Path.GetFileName(fileName).Equals(selectedFileName, StringComparison.OrdinalIgnoreCase))
                  {
                     selectedItem = item;
                  }
               }
            }
         }


         // The field is replaced rather than raising a change notification, because the view has
         // not bound to it yet during construction.
         items = new ObservableCollection<IconItem>(items.OrderBy(i => i.SortName).ToList());
         // When nothing matched selectedFileName, the first entry in sort order becomes the
         // selection.
         if (selectedItem == null)
         {
            selectedItem = items[0];
         }
      }

      /// <summary>
      /// This is the inverse of the constructor's matching. For example, with prefix "A.B." the
      /// resource "A.B.x.png" gives "x.png", and a file "C:\\img\\x.png" also gives "x.png".
      /// </summary>
      public string SelectedFileName
      {
         get
         {
            if (selectedItem == null)
            {
               return null;
            }
            return selectedItem.FileBased ? Path.GetFileName(selectedItem.ResourceName)
               : selectedItem.ResourceName.Substring(resourceNamePrefix.Length);
         }
      }

      /// <summary>
      /// Returns a new stream, from the file or from the embedded resource, which the caller should
      /// dispose. Returns null when nothing is selected.
      /// </summary>
      public Stream OpenSelectedFileNameStream()
      {
         if (selectedItem == null)
         {
            return null;
         }

         if (selectedItem.FileBased)
         {
            return File.OpenRead(selectedItem.ResourceName);
         }

         return Assembly.GetExecutingAssembly().GetManifestResourceStream(selectedItem.ResourceName);
      }

      /// <summary>
      /// The dialog accepts every selection, so OK never reports an error.
      /// </summary>
      protected override bool OnOk(out string error)
      {
         error = null;
         return true;
      }

      /// <summary>
      /// Copies each chosen image into the ColorImages folder and adds it to the list unsorted,
      /// then selects the last one imported.
      /// </summary>
      public void Import()
      {
         var dialog = new Microsoft.Win32.OpenFileDialog();
         dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
         dialog.Filter = FileLocationFilter.GetFilter(false, FileLocationEnum.ColorImages);
         dialog.Multiselect = true;
         if (dialog.ShowDialog() == true)
         {
            var dir = Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.ColorImages,true);
            var imported = false;
            foreach (var file in dialog.FileNames)
            {
               string shortName = Path.GetFileName(file);
               string sourceFileName = file;
               string destFileName = Path.Combine(dir, shortName);

               // A file picked from inside the target folder is already in place, so it is
               // skipped.
               if (destFileName.Equals(sourceFileName, StringComparison.OrdinalIgnoreCase))
               {
                  continue;
               }
 
               if (File.Exists(destFileName))
               {
                  if (Globals.MessageBox(shortName + " already exists!\nContinue and overwrite it?", MessageBoxButton.OKCancel) ==
                      MessageBoxResult.Cancel)
                  {
                     continue;
                  }
               } else if( Items.Any(it =>Path.GetFileName(it.ResourceName).Equals(shortName, StringComparison.OrdinalIgnoreCase)))
               {
                  Dialogs.ShowResourceAlreadyExistsDialog(shortName);
                  continue;
               }
               File.Copy(sourceFileName, destFileName, true);
               imported = true;

               // The new entry keeps the source path, not the copied path.
               var item = new IconItem()
               {
                  ResourceName = sourceFileName,
                  FileBased = true
               };
               Items.Add(item);
               SelectedItem = item;
            }
         }
      }

      /// <summary>
      /// Returns false only when an embedded resource with a supported extension is named prefix
      /// plus selectedFileName, compared case-insensitively. Any other name, including a file-based
      /// one, counts as custom.
      /// </summary>
      public static bool IsResourceCustom(string selectedFileName, string resourceNamePrefix)
      {

         // Create assembly resource icons
         if (resourceNames == null)
         {
            resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
         }

         // Embedded resources
         foreach (var resourceName in resourceNames)
         {
            if (resourceName.StartsWith(resourceNamePrefix, StringComparison.OrdinalIgnoreCase) && 
               supportedFiles.Any(ext => resourceName.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) &&
               resourceName.Equals(resourceNamePrefix + selectedFileName, StringComparison.OrdinalIgnoreCase))
            {
               return false;
            }
         }
         return true;
      }
   }
}
