/*
 * Backs the dialog that edits how one scenario event looks: its name or alias, attached media with
 * preview, instructor colour and critical flag, and flags such as show-as-simple and
 * evaluate-later. The constructor works on a copy made by Clone(), so edits reach the caller only
 * when it reads AnyViewItem back. The constructor also picks a type-specific appearance view model
 * from whichever event field of that copy is set. Media selection is a loop between
 * SelectedMediaIndex and the MediaFileName setter, which resets and recomputes every preview
 * property. Validation through IDataErrorInfo covers only MediaFileName.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
  public class EventAppearanceDialogViewModel : ViewModelBase, IDataErrorInfo
  {
    private AnyViewItemType anyViewItem;
    private IViewItemType viewItem;
    private bool imageFailed;
    private bool mediaFailed;
    private int selectedMediaIndex;
    private string lowerMediaFileName = "";
    private readonly ObservableCollection<string> mediaFiles = new ObservableCollection<string>();
    private EventNameEnum eventNameChoice;
    /// <summary>
    /// -1 means no aspect ratio is known; MediaHeight rescales the width only while this is above
    /// zero, and every MediaFileName assignment resets it to -1.
    /// </summary>
    public double MediaRatio = -1;
    /// <summary>
    /// The constructor switches this to Externalmedia when the stored file name parses as an
    /// absolute Uri.
    /// </summary>
    private MediaChoiceEnum mediaChoice = MediaChoiceEnum.Embeddedmedia;
    /// <summary>
    /// Names of properties whose last indexer validation returned a message; HasErrors is true
    /// while any remain.
    /// </summary>
    private readonly List<string> propertiesWithErrors = new List<string>();
    /// <summary>
    /// Set from the constructor argument and false for composite sub-events.
    /// </summary>
    bool enableCompositeShowAsSimple;

    public EventAppearanceDialogViewModel(AnyViewItemType anyViewItem, bool isCompositeSubEvent)
    {
      this.anyViewItem = (AnyViewItemType)anyViewItem.Clone();
      enableCompositeShowAsSimple = !isCompositeSubEvent;

      // Every media, alias and instructor-property read or write in this class goes through
      // viewItem, not through anyViewItem directly.
      viewItem = this.anyViewItem.IsUnsetEvent() ? this.anyViewItem.UnsetEvent() : this.anyViewItem.ViewItemType();

      // Both flags start true and are cleared only for boolean events and for the fallback branch
      // with no typed event.
      HasEventSpecificProperties = true;
      CanHaveMedia = true;
      // The checks run in order and the first non-null event field wins, so each item gets at most
      // one appearance view model.
      if (this.anyViewItem.BoolEvent != null)
      {
        EventAppearance = new BoolEventAppearanceViewModel(this.anyViewItem.BoolEvent);
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.ValueEventBoolean, false);
        HasEventSpecificProperties = false;
        CanHaveMedia = false;
      }
      else if (this.anyViewItem.StringEvent != null)
      {
        EventAppearance = new StringEventAppearanceViewModel(this.anyViewItem.StringEvent);
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.ValueEventString, false);
      }
      else if (this.anyViewItem.DoubleEvent != null)
      {
        EventAppearance = new DoubleEventAppearanceViewModel(this.anyViewItem.DoubleEvent);
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.ValueEventDouble, false);
      }
      else if (this.anyViewItem.IntEvent != null)
      {
        EventAppearance = new IntEventAppearanceViewModel(this.anyViewItem.IntEvent);
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.ValueEventInteger, false);
      }
      else if (this.anyViewItem.EnumEvent != null)
      {
        EventAppearance = new EnumEventAppearanceViewModel(this.anyViewItem.EnumEvent);
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.ValueEventEnum, false);
      }
      else if (this.anyViewItem.DrugEvent != null)
      {
        EventAppearance = new DrugEventAppearanceViewModel(this.anyViewItem.DrugEvent);
        EventTypeName = SimDesigner.Resources.Application.ConditionName_DrugCondition;
      }
      else if (this.anyViewItem.CompositeViewItem != null)
      {
        var CompositeViewVM = new CompositeEventAppearanceViewModel(this.anyViewItem.CompositeViewItem);
        EventAppearance = CompositeViewVM;
        // The type name shown depends on whether the composite allows multiple choices.
        EventTypeName = CompositeViewVM.AllowMultiple ?
          SimDesigner.Resources.Application.EventAppearanceViewModel_CompositeMultiple : SimDesigner.Resources.Application.EventAppearanceViewModel_CompositeSingle;
      }
      else
      {
        // In this branch EventAppearance stays null, which is why later code checks it before
        // setting EnableData.
        HasEventSpecificProperties = false;
        CanHaveMedia = false;
        EventTypeName = Localization.TranslateEnum(EventChoiceEnum.NormalEvent, false);
      }

      if (CanHaveMedia)
      {
        // The weak-event manager re-runs BuildMediaList whenever the scenario's media collection
        // changes, and this subscription is only made for items that can have media.
        System.Collections.Specialized.CollectionChangedEventManager.AddHandler(Globals.Shell.GetScenario().MediaFiles, (s, e) => BuildMediaList());
      }
      // Runs even without media so the list always holds its leading "no file" entry at index 0.
      BuildMediaList();

      EventName = Localization.TranslateEventId(viewItem.Id);
      if (viewItem.IsValidAlias)
        eventNameChoice = EventNameEnum.Alias;
      else
        eventNameChoice = EventNameEnum.Name;

      // The Uri constructor accepts only absolute addresses, so a bare name such as scan.png
      // throws and the choice stays Embeddedmedia.
      if (viewItem.IsValidMediaFileName)
      {
        try
        {
          var uri = new Uri(viewItem.MediaFileName);
          mediaChoice = MediaChoiceEnum.Externalmedia;
        }
        catch (UriFormatException)
        {
          // Not an HTTP link
        }

        // Assigned after mediaChoice is settled, so the setter validates and builds the preview
        // path in the right mode.
        MediaFileName = viewItem.MediaFileName;
      }

      CanSetColor = !isCompositeSubEvent;
      // Data editing in the type-specific panel is disabled while the event is shown as simple.
      if (EventAppearance != null) EventAppearance.EnableData = !ShowAsSimple;


      PopulateColorItems();

    }

    public ICommand AddMediaCommand
    {
      get
      {
        // A new command object is built on each read; it opens the media browser through AddMedia.
        return new DelegateCommand(o => AddMedia());
      }
    }
    public void AddMedia()
    {
      // The browse callback assigns the chosen file's name, which runs the full MediaFileName
      // setter.
      ResourcesDialogViewModel.MediaFilesBrowse(Globals.Shell.GetScenario(), MediaTypeEnum.MEDIA, h => MediaFileName = h.FileName);
    }

    public AnyViewItemType AnyViewItem
    {
      get
      {
        return anyViewItem;
      }
    }

    public string MediaFileName
    {
      get
      {
        // Returns "" rather than a stale name when the stored name is flagged invalid.
        if (viewItem.IsValidMediaFileName)
          return viewItem.MediaFileName;
        return "";
      }
      set
      {
        bool validMedia = true;
        // Only external media is checked for a parsable address; embedded names are accepted as
        // typed.
        if (MediaChoice == MediaChoiceEnum.Externalmedia)
        {
          if (!String.IsNullOrWhiteSpace(value))
          {
            try
            {
              var uri = new Uri(value);
            }
            catch (Exception)
            {
              validMedia = false;
            }
          }
        }

        // All preview state is cleared first so a stale preview never survives a change, including
        // a change to an invalid name.
        MediaRatio = -1;
        mediaFailed = false;
        imageFailed = false;
        FullMediaFileName = null;
        FullWebFileName = null;
        FullImageFileName = null;
        // An empty or unparsable name marks the name and both dimensions as unset on the view
        // item.
        if (String.IsNullOrWhiteSpace(value) || !validMedia)
        {
          viewItem.IsValidMediaFileName = false;
          lowerMediaFileName = "";
          viewItem.IsValidMediaHeight = false;
          viewItem.IsValidMediaWidth = false;
        }
        else
        {
          viewItem.MediaFileName = value;
          lowerMediaFileName = value.ToLower();

          // Writes the current height and width back; their getters report 100 when unset.
          viewItem.MediaHeight = (uint)MediaHeight;
          viewItem.MediaWidth = (uint)MediaWidth;



          // Specify full disk path
          var imageFile = "";
          // External media previews straight from the address; embedded media needs a disk path.
          if (MediaChoice == MediaChoiceEnum.Externalmedia)
          {
            imageFile = value;
          }
          else if (viewItem.IsValidMediaFileName && SelectedMediaIndex >= 1)
          {
            switch (Globals.Shell.GetScenario().MediaFiles[SelectedMediaIndex - 1].MediaType)
            {
              case MediaTypeEnum.LAB: imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Lab); break;
              case MediaTypeEnum.RADIOLOGY: imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Radiology); break;
              case MediaTypeEnum.MEDIA: imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Media); break;
            }

            // When the typed folder has no such file, the Lab, Radiology and Media folders are
            // probed in that order, and the Media path is kept even if it is also missing.
            if (!System.IO.File.Exists(imageFile))
            {
              imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Lab);
              if (!System.IO.File.Exists(imageFile))
              {
                imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Radiology);
                if (!System.IO.File.Exists(imageFile))
                {
                  imageFile = Storage.GetFolderPath(viewItem.MediaFileName, RootFolder.Media);
                }
              }
            }
          }
          // Backslashes become forward slashes before the path is handed to a preview property.
          imageFile = imageFile.Replace('\\', '/');

          // At most one preview path is set, with image taking precedence over media and media
          // over web.
          if (CanShowImage)
            FullImageFileName = imageFile;
          else if (CanShowMedia)
            FullMediaFileName = imageFile;
          else if (CanShowWeb)
            FullWebFileName = imageFile;
        }

        // Every property that depends on the file name is re-announced because the setter changed
        // them all together.
        NotifyOfPropertyChange(() => MediaFileName);
        NotifyOfPropertyChange(() => FullMediaFileName);
        NotifyOfPropertyChange(() => FullWebFileName);
        NotifyOfPropertyChange(() => FullImageFileName);
        NotifyOfPropertyChange(() => ShowHeight);
        NotifyOfPropertyChange(() => ShowWidth);
        NotifyOfPropertyChange(() => CanShowImage);
        NotifyOfPropertyChange(() => CanShowMedia);
        NotifyOfPropertyChange(() => CanShowWeb);
        NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);
      }
    }
    public string FullMediaFileName { get; set; }
    public string FullWebFileName { get; set; }
    public string FullImageFileName { get; set; }
    /// <summary>
    /// Rebuilds the choice list as "no file" followed by the scenario's media names, then reselects
    /// the current name by exact match or falls back to index 0. When the selection moves from a
    /// file to 0, for example because the file was removed, the SelectedMediaIndex setter clears
    /// MediaFileName.
    /// </summary>
    void BuildMediaList()
    {
      mediaFiles.Clear();
      mediaFiles.Add(SimDesigner.Resources.GUI.NoFile);

      // Items that cannot have media keep only the "no file" entry and skip the notification
      // below.
      if (!CanHaveMedia) return;

      foreach (var media in Globals.Shell.GetScenario().MediaFiles)
      {
        mediaFiles.Add(media.FileName);
      }
      NotifyOfPropertyChange(() => MediaFiles);

      var selectedMediaIndex = mediaFiles.IndexOf(MediaFileName);
      if (selectedMediaIndex >= 0)
        SelectedMediaIndex = selectedMediaIndex;
      else
        SelectedMediaIndex = 0;
    }

    public ObservableCollection<string> MediaFiles
    {
      get { return mediaFiles; }
    }
    /// <summary>
    /// The suffix match is case-sensitive, so lowerMediaFileName is passed in the preview checks.
    /// </summary>
    bool IsImageFile(string fileName)
    {
      return fileName.EndsWith(".png") || fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg") || fileName.EndsWith(".bmp") ||
             fileName.EndsWith(".gif");
    }
    public bool CanShowImage
    {
      get
      {
        // An image preview turns off once ImageFailed is set, even though the name keeps its image
        // extension.
        if (!viewItem.IsValidMediaFileName) return false;
        if (ImageFailed) return false;
        return IsImageFile(lowerMediaFileName);
      }
    }
    bool IsMediaFile(string fileName)
    {
      return fileName.EndsWith(".mpg") || fileName.EndsWith(".mpeg") || fileName.EndsWith(".mp3") || fileName.EndsWith(".mp4") || 
             fileName.EndsWith(".wma") || fileName.EndsWith(".wmv") || fileName.EndsWith(".avi") || fileName.EndsWith(".wav") || 
             fileName.EndsWith(".264");
    }
    public bool CanShowMedia
    {
      get
      {
        if (!viewItem.IsValidMediaFileName) return false;
        if (MediaFailed) return false;
        return IsMediaFile(lowerMediaFileName);
      }
    }
    public bool CanShowWeb
    {
      get
      {
        // A web preview applies only to external addresses that have neither an image nor a media
        // extension.
        if (!viewItem.IsValidMediaFileName) return false;
        if (MediaChoice != MediaChoiceEnum.Externalmedia) return false;
        return !IsImageFile(lowerMediaFileName) && !IsMediaFile(lowerMediaFileName);
      }
    }
    public bool CanShowNoPreviewAvailable
    {
      get
      {
        // True for a valid name that no preview kind accepts, for example an embedded .pdf file.
        return viewItem.IsValidMediaFileName && !CanShowImage && !CanShowMedia && !CanShowWeb;
      }

    }
    public bool ShowHeight
    {
      get
      {
        // Height stays visible after a media load failure even though the media preview is then
        // off.
        return viewItem.IsValidMediaFileName || MediaFailed;
      }
    }
    public bool ShowWidth
    {
      get
      {
        if (!viewItem.IsValidMediaFileName)
          return false;
        // Width is offered only for names that have neither an image nor a media extension.
        return !IsImageFile(viewItem.MediaFileName) && !IsMediaFile(viewItem.MediaFileName);
      }
    }
    public int MediaHeight
    {
      get
      {
        // Reports 100 when no height is stored.
        if (!viewItem.IsValidMediaHeight) return 100;
        return (int)viewItem.MediaHeight;
      }
      set
      {
        // Values below 1 unset the height instead of storing it.
        if (value < 1)
        {
          viewItem.IsValidMediaHeight = false;
        }
        else
        {
          viewItem.MediaHeight = (uint)value;
          // With a known ratio, the width follows the height and is truncated: a ratio of 1.5 and
          // a height of 201 give a width of 301.
          if (MediaRatio > 0) MediaWidth = (int)(value * MediaRatio);
        }
        NotifyOfPropertyChange(() => MediaHeight);
      }
    }
    public int MediaWidth
    {
      get
      {
        // Reports 100 when no width is stored, and values below 1 unset it.
        if (!viewItem.IsValidMediaWidth) return 100;
        return (int)viewItem.MediaWidth;
      }
      set
      {
        if (value < 1)
        {
          viewItem.IsValidMediaWidth = false;
        }
        else
        {
          viewItem.MediaWidth = (uint)value;
        }
        NotifyOfPropertyChange(() => MediaWidth);
      }
    }

    public bool ImageFailed
    {
      get { return imageFailed; }
      set
      {
        imageFailed = value;
        // Setting the flag true drops the image path, so CanShowNoPreviewAvailable can take over;
        // setting it false does not restore the path.
        if (imageFailed) FullImageFileName = null;
        NotifyOfPropertyChange(() => FullImageFileName);
        NotifyOfPropertyChange(() => ShowHeight);
        NotifyOfPropertyChange(() => ShowWidth);
        NotifyOfPropertyChange(() => CanShowImage);
        NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);
      }
    }
    public bool MediaFailed
    {
      get { return mediaFailed; }
      set
      {
        mediaFailed = value;
        // Setting the flag true drops the media path; setting it false leaves the path cleared
        // until the file name is assigned again.
        if (mediaFailed) FullMediaFileName = null;
        NotifyOfPropertyChange(() => FullMediaFileName);
        NotifyOfPropertyChange(() => ShowHeight);
        NotifyOfPropertyChange(() => ShowWidth);
        NotifyOfPropertyChange(() => CanShowMedia);
        NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);
      }
    }
    public int SelectedMediaIndex
    {
      get { return selectedMediaIndex; }
      set
      {
        // The field is stored before MediaFileName is assigned because the MediaFileName setter
        // reads SelectedMediaIndex to find the media type. Index 0 clears the name, and an
        // out-of-range index is only stored.
        if (value == selectedMediaIndex) return;

        selectedMediaIndex = value;

        if (selectedMediaIndex == 0)
        {
          MediaFileName = "";
        }
        else if (selectedMediaIndex > 0 && selectedMediaIndex < mediaFiles.Count)
        {
          MediaFileName = mediaFiles[selectedMediaIndex];
        }
        NotifyOfPropertyChange(() => SelectedMediaIndex);
      }
    }

    public EventAppearanceViewModelBase EventAppearance { get; private set; }
    public bool HasEventSpecificProperties { get; private set; }
    public bool CanHaveMedia { get; private set; }

    public string EventTypeName { get; private set; }

    public string EventName { get; private set; }
    public string Alias
    {
      get
      {
        // Returns null when no valid alias is stored, and assigning the alias already stored does
        // nothing.
        if (!viewItem.IsValidAlias) return null;
        return viewItem.Alias;
      }

      set
      {
        if (viewItem.IsValidAlias && viewItem.Alias == value) return;
        viewItem.Alias = value;
        NotifyOfPropertyChange(() => Alias);
      }

    }
    public EventNameEnum EventNameChoice
    {
      get { return eventNameChoice; }
      set
      {
        if (eventNameChoice == value) return;
        eventNameChoice = value;
        // Leaving the Alias choice marks the stored alias invalid, while choosing Alias does not
        // create one.
        if (eventNameChoice != EventNameEnum.Alias)
          viewItem.IsValidAlias = false;
        NotifyOfPropertyChange(() => EventNameChoice);
      }
    }

    public string Standard
    {
      // There is a single fixed standard, and assignments are ignored.
      get { return SimDesigner.Resources.Application.EventAppearanceDialogViewModel_NoStandard; }
      set { }
    }
    public List<string> StandardItems
    {
      get { return new List<string> { Standard }; }
    }

    public int EventColorIndex
    {
      get
      {
        // The index maps as follows: 0 means default, 1 means critical, and n of 2 or more means
        // stored ColorIndex n-1. So a stored ColorIndex of 2 reads as 3, and with no colour a
        // critical event reads as 1.
        if (viewItem.InstructorProperties == null)
          return 0;

        if (!viewItem.InstructorProperties.IsValidColorIndex)
        {
          if (IsCritical) return 1;
          else return 0;
        }
        return (int)viewItem.InstructorProperties.ColorIndex + 1;
      }
      set
      {
        // Choosing default clears both the critical and colour flags but keeps the
        // InstructorProperties object.
        if (value == 0)
        {
          if (viewItem.InstructorProperties != null)
          {
            viewItem.InstructorProperties.IsValidCritical = viewItem.InstructorProperties.IsValidColorIndex = false;
          }
        }
        else
        {
          if (viewItem.InstructorProperties == null) viewItem.InstructorProperties = new InstructorPropertiesType();
          if (value == 1)
          {
            viewItem.InstructorProperties.IsValidColorIndex = false;
            viewItem.InstructorProperties.Critical = true;
          }
          else
          {
            // A colour choice drops the critical flag, so colour and critical never stay set
            // together through this setter.
            viewItem.InstructorProperties.IsValidCritical = false;
            viewItem.InstructorProperties.ColorIndex = (uint)value - 1;
          }
        }
        NotifyOfPropertyChange(() => EventColorIndex);
      }
    }
    void PopulateColorItems()
    {
      // Each colour is labelled with its 1-based table position, found by IndexOf, so a repeated
      // colour string reuses its first position's label.
      EventColorItems = Globals.ColorTable.Select(x => new Tuple<string, string>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();
      // Inserting the default entry at the front makes list positions line up with EventColorIndex
      // values.
      EventColorItems.Insert(0, new Tuple<string, string>(Localization.TranslateGUI("Default"), "Transparent"));
    }
    public List<Tuple<string, string>> EventColorItems { get; set; }
    public bool CanSetColor { get; set; }

    public bool IsCritical
    {
      get
      {
        if (viewItem.InstructorProperties == null)
          return false;
        if (!viewItem.InstructorProperties.IsValidCritical)
          return false;
        return viewItem.InstructorProperties.Critical;
      }
      set
      {
        if (value)
        {
          if (viewItem.InstructorProperties == null) viewItem.InstructorProperties = new InstructorPropertiesType();
          viewItem.InstructorProperties.Critical = true;
        }
        else
        {
          // Clearing the flag with no instructor properties returns early, without creating an
          // object or notifying.
          if (viewItem.InstructorProperties == null) return;
          viewItem.InstructorProperties.Critical = false;
        }
        NotifyOfPropertyChange(() => IsCritical);
      }
    }

    /// <summary>
    /// Enables setting if Evaluate later is possible only
    /// - for non-boolean value events and for drug events that are not stop events
    /// - if the event is not shown as simple.
    /// </summary>
    public bool CanSetAllowEvaluateLater
    {
      get 
      { 
        // The drug branch excludes stop events by the prefix of their Id.
        return (anyViewItem.ValueEvent() is ValueEventType ve 
                && anyViewItem.BoolEvent == null 
                && (!ve.IsValidShowAsSimple 
                || !ve.ShowAsSimple))
               || (anyViewItem.DrugEvent is DrugEventType drug 
                && !drug.Id.StartsWith("Zalrevel.Drug.Stop")
                && (!drug.IsValidShowAsSimple 
                || !drug.ShowAsSimple));
      }
    }

    public bool AllowEvaluateLater
    {
      get 
      { 
        // A value event takes precedence over a drug event, and an unset flag reads as false.
        if (anyViewItem.ValueEvent() == null && anyViewItem.DrugEvent == null)
          return false;
        if (anyViewItem.ValueEvent() is ValueEventType ve)
        {
          if (!ve.IsValidAllowReportWithoutValue)
            return false;
          return ve.AllowReportWithoutValue;
        }

        if (anyViewItem.DrugEvent is DrugEventType drug)
        {
          if (!drug.IsValidAllowReportWithoutValue)
            return false;
          return drug.AllowReportWithoutValue;

        }

        return false;
      }
      set
      {
        // With neither event kind present, the value is dropped and only the notification is
        // raised.
        if (anyViewItem.ValueEvent() is ValueEventType ve)
        {
          ve.AllowReportWithoutValue = value;
        }

        else if (anyViewItem.DrugEvent is DrugEventType drug)
        {
          drug.AllowReportWithoutValue = value;
        }
        NotifyOfPropertyChange(() => AllowEvaluateLater);
      }
    }

    public bool IsComposite
    {
      get {  return anyViewItem.CompositeViewItem != null;  }
    }
    public bool EnableCompositeShowAsSimple
    {
      get { return enableCompositeShowAsSimple; }
    }

    public bool CanSetShowAsSimple
    {
      get 
      {
        // Only non-boolean value events offer this option; composites use
        // EnableCompositeShowAsSimple instead.
        return anyViewItem.ValueEvent() is ValueEventType ve 
               && anyViewItem.BoolEvent == null;
      }
    }

    public bool ShowAsSimple
    {
      get
      {
        // A value event is checked before a composite, and an unset flag reads as false.
        if (anyViewItem.ValueEvent() is ValueEventType ve)
          return ve.IsValidShowAsSimple && ve.ShowAsSimple;
        return anyViewItem.CompositeViewItem is CompositeViewItemType c && 
               c.IsValidShowAsSimple && c.ShowAsSimple;
      }
      set
      {
        // For false, the flag is marked unset rather than stored as false; composites are handled
        // before value events.
        if (anyViewItem.CompositeViewItem is CompositeViewItemType c)
        {
          if (value)
            c.ShowAsSimple = true;
          else
            c.IsValidShowAsSimple = false;
        }
        else if (value)
          anyViewItem.ValueEvent().ShowAsSimple = true;
        else
          anyViewItem.ValueEvent().IsValidShowAsSimple = false;

        // Data editing and the evaluate-later option both depend on this flag, so both are
        // refreshed.
        if (EventAppearance != null) 
          EventAppearance.EnableData = !value;
        NotifyOfPropertyChange(() => ShowAsSimple);
        NotifyOfPropertyChange(() => CanSetAllowEvaluateLater);
      }
    }
    public bool IsSimpleDrug
    {
      get { return anyViewItem.DrugEvent is DrugEventType drug && drug.IsValidShowAsSimple && drug.ShowAsSimple; }
      set
      {
        if (anyViewItem.DrugEvent is DrugEventType drug)
        {
          // Unlike ShowAsSimple, false is stored explicitly; assignments on non-drug items are
          // ignored without notifying.
          drug.ShowAsSimple = value;
          NotifyOfPropertyChange(() => IsSimpleDrug);
          NotifyOfPropertyChange(() => CanSetAllowEvaluateLater);
        }
      }
    }
    public bool ShowIsSimpleDrug
    {
      // Offered only for drug events whose Id lacks the stop prefix.
      get { return anyViewItem.DrugEvent is DrugEventType drug && !drug.Id.StartsWith("Zalrevel.Drug.Stop"); }
    }
    public MediaChoiceEnum MediaChoice
    {
      get { return mediaChoice; }
      set
      {
        if (mediaChoice == value) return;
        // The file name and its preview are cleared under the old choice before switching, so no
        // name carries over between embedded and external media.
        MediaFileName = "";
        mediaChoice = value;
        NotifyOfPropertyChange(() => MediaChoice);
      }
    }

    string error;
    public string Error
    {
      get { return error; }
      set { error = value; }
    }

    public bool HasErrors
    {
      get
      {
        return propertiesWithErrors.Count > 0;
      }
    }
    /// <summary>
    /// Only MediaFileName is validated; any other property name throws. The result keeps
    /// propertiesWithErrors in step: a pass removes the name and a failure adds it once.
    /// </summary>
    public string this[string propertyName]
    {
      get
      {
        string result = null;

        if (propertyName == Tools.PropertyName(() => MediaFileName))
          result = ValidateMediaFileName();
        else
          throw new Exception("Validation not implemented for this property: " + propertyName);

        bool errorExists = propertiesWithErrors.Contains(propertyName);
        if (result == null && errorExists)
          propertiesWithErrors.Remove(propertyName);
        else if (result != null && !errorExists)
          propertiesWithErrors.Add(propertyName);

        NotifyOfPropertyChange(() => HasErrors);
        return result;
      }
    }

    Uri uri;
    private string ValidateMediaFileName()
    {
      // An empty name fails in both modes. An external name also fails when it is not an absolute
      // address, and a parsed address is kept in the uri field.
      if (String.IsNullOrWhiteSpace(MediaFileName))
        return SimDesigner.Resources.Application.EventAppearanceViewModel_PasteURL;

      if (MediaChoice == MediaChoiceEnum.Externalmedia)
      {
        try
        {
          uri = new Uri(MediaFileName);
        }
        catch (UriFormatException)
        {
          return SimDesigner.Resources.Application.EventAppearanceViewModel_PasteURL;
        }
      }

      return null;
    }

  }
}
