namespace SimDesigner.ViewModels
{
	using System;
	using System.IO;
	using UnifiedTools;
	using Zalrevel.ScenarioFileLib;
	using static Zalrevel.ScenarioFileLib.Enumerations;
	using SimDesigner.DataModels;

	public partial class ResourcesDialogViewModel
	{
		/// <summary>
		/// Lets the user pick media files, stores each in the scenario's folder for its media type
		/// and registers it as a media resource. The caller gets each new media entry before it is
		/// registered; a file already in the scenario is reported and skipped.
		/// </summary>
		public static void MediaFilesBrowse(Scenario scenario, MediaTypeEnum mediaType, Action<MediaResponseType> foreachAction)
		{
			var openFileDialog = new CustomOpenFileDialog(null);
			openFileDialog.SetFilter(FileSuffixEnum.MediaFile);
			openFileDialog.Multiselect = true;
			if (openFileDialog.ShowDialog() != true)
				return;

			foreach (FileInfo file in openFileDialog.Files)
			{
				UndoManagerAccess.UndoManager.PushIgnore();
				try
				{
					var result = Storage.AddResourceFile(file, MediaFolder(mediaType), "");
					if (result == Result.FileAlreadyExists)
					{
						Dialogs.ShowResourceAlreadyExistsDialog(file.Name);
						continue;
					}
					if (result != Result.Ok)
						continue;

					var media = new MediaResponseType
					{
						DisplayName = Localization.CreateDefaultTranslatableStringType(file.Name),
						Delay_Seconds = 0,
						FileName = file.Name,
						MediaType = mediaType,
					};
					MediaResponse.AdjustHiddenDefaultXMLEntries(media);
					foreachAction?.Invoke(media);
					scenario.AddMediaResource(media);
				}
				finally
				{
					UndoManagerAccess.UndoManager.PopIgnore();
				}
			}
		}

		/// <summary>The resource root folder that holds files of a media type.</summary>
		static RootFolder MediaFolder(MediaTypeEnum mediaType)
		{
			switch (mediaType)
			{
				case MediaTypeEnum.RADIOLOGY:
					return RootFolder.Radiology;
				case MediaTypeEnum.LAB:
					return RootFolder.Lab;
				case MediaTypeEnum.OTHER:
				case MediaTypeEnum.OtherMedia:
					return RootFolder.Other;
				default:
					return RootFolder.Media;
			}
		}
	}
}
