/*
 * Saves the scenario diagram and handles most of the editor's menu commands, as one part of the
 * ScenEdit form. OnSave checks frame links and generic handlers, then fills a ScenarioSaveDialog,
 * or skips it in conversion mode, where the outcome goes to Environment.ExitCode. It then writes
 * menu XML, runs handler conversions, generates the scenario through TCLCodeGenerator and only
 * then updates filename, ScenarioName and file_changed. OnMenuConvertOld relies on those exit
 * codes when it launches one editor process per old file. The other handlers share panel2's
 * FrameIconComponent controls, where frame 0 is found by getFrame0, and static Params fields such
 * as the loaded menu file names.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using OpenSaveLibrary;
using DrugLib;

namespace SimMan
{
	/// <summary>
	/// Summary description for ScenEdit.
	/// </summary>
	public partial class ScenEdit : System.Windows.Forms.Form
	{
		#region Method dispatcher

		/// <summary>
		/// Returns true only when the scenario was written; every cancel, check failure, dry-run
		/// conversion or exception returns false and leaves filename, ScenarioName and file_changed
		/// untouched.
		/// </summary>
		private bool OnSave()
		{
			Unified.ProgressUpdate( "Saving scenario", 0 ); // Conversion specific

			ClearLinksConnected();
			FrameIconComponent frameInError;

			// The frames check in the else branch runs only when the links check passed or
			// batchMode is set. If links fail and the user presses OK, the frames check is
			// skipped. In batch mode neither prompt appears.
			if( !CheckLinksConnected( getFrame0(), out frameInError ) && !batchMode )
			{
				if( MessageBox.Show( Params.resTranslate( "One or more outputs are not connected. Continue anyway?" ), Params.resTranslate( "Error in frame: " ) + frameInError.GetDisplayTitle(), MessageBoxButtons.OKCancel ) == DialogResult.Cancel )
				{
					return false;
				}
			}
			else if( ( !CheckFramesConnected( out frameInError ) && !batchMode ) && MessageBox.Show( Params.resTranslate( "One or more frames has no connection in. Continue anyway?" ), Params.resTranslate( "Error in frame: " ) + frameInError.GetDisplayTitle(), MessageBoxButtons.OKCancel ) == DialogResult.Cancel )
			{
				return false;
			}

			if( !OnlyDoConversion )
			{
				ArrayList wrongConventionHandlers = new ArrayList();
				ArrayList wrongVersionHandlers = new ArrayList();

				// Skipped entirely in conversion mode, so handler convention and version
				// mismatches are checked only for interactive saves.
				TCLCodeLoader tclLoader = TCLCodeLoader.Get( this );

				// User events and common actions are refreshed before any dialog is shown, so the
				// menu files written further down see the current diagram.
				updateUserEvents();
				updateAndSaveCommonActions();

				// Check generic handlers for proper conventions and version
				foreach( string genericHandler in usedGenericHandlers )
				{
					// As in handlers.itf
					string handlerData = tclLoader.loadScenarioDataFromZip( genericHandler, Params.UserBase + Params.GENERIC_HANDLERS_DIR );

					// A handler is listed when its convention flag differs from the global
					// Params.newUserConvention. It can land in both lists when its generation also
					// differs.
					if( tclLoader.getScenarioIsNewUserConvention( handlerData ) != Params.newUserConvention )
					{
						wrongConventionHandlers.Add( genericHandler );
					}
					if( !tclLoader.getScenarioIsSameGeneration( handlerData ) )
					{
						wrongVersionHandlers.Add( genericHandler );
					}
				}

				// Do collection of several strings in form: c1 + c2 + c3
				string textConventionAndVersion = string.Empty;
				// Serves as a visual separator between the two lists in the message and sets the
				// wrap width used below.
				string textLine = "_________________________________________________";

				// The version list comes first, followed by the separator only when a convention
				// list follows. Example: one bad version and one bad convention give text, name,
				// separator, text, name.
				if( wrongVersionHandlers.Count > 0 )
				{
					textConventionAndVersion += Params.resTranslate( "handlersNotOk0" ) + Environment.NewLine + Environment.NewLine;

					foreach( string str in wrongVersionHandlers )
					{
						textConventionAndVersion += str + Environment.NewLine;
					}

					if( wrongConventionHandlers.Count > 0 )
					{
						textConventionAndVersion += textLine + Environment.NewLine + Environment.NewLine;
					}
				}

				if( wrongConventionHandlers.Count > 0 )
				{
					// The heading is chosen by the current global convention, not by the handler's
					// own flag.
					if( Params.newUserConvention )
					{
						textConventionAndVersion += Params.resTranslate( "handlersNotOk1" ) + Environment.NewLine + Environment.NewLine;
					}
					else
					{
						textConventionAndVersion += Params.resTranslate( "handlersNotOk2" ) + Environment.NewLine + Environment.NewLine;
					}

					foreach( string str in wrongConventionHandlers )
					{
						textConventionAndVersion += str + Environment.NewLine;
					}
				}

				// Any mismatch blocks the save outright; the message box offers only OK.
				if( wrongVersionHandlers.Count > 0 || wrongConventionHandlers.Count > 0 )
				{
					// Wraps the message at the separator's length plus 12 characters, so the
					// separator always fits on one line.
					textConventionAndVersion = extraUtil.wordWrapString( textConventionAndVersion, textLine.Length + 12 );
					MessageBox.Show( textConventionAndVersion, Params.resTranslate( "userConventionOrVersionConflict" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
					return false;
				}
			} // End if( !this.OnlyDoConversion )

			// Handle is passed so the dialog has the form as its owner window.
			ScenarioSaveDialog saveDialog = new ScenarioSaveDialog( Handle );

			// The delegates are stored in fields before being attached, so the same instances are
			// subscribed to this dialog's events.
			OnSaveMenusClickHandler = new ScenarioSaveDialog.SaveMenusDelegate( OnSaveMenusClicked );
			OnSaveClickHandler = new ScenarioSaveDialog.OKDelegate( OnSaveClicked );

			// Encrypted scenarios offer only the encrypted extension in the filter, with no "All
			// files" entry. Both branches still set the plain default extension.
			if( IsCurrentScenarioEncrypted ) // Change to encrypted saving dialog
			{
				saveDialog.Filter = Params.SCENARIO_TYPE + " " + Params.resTranslate( "Encrypted Scenario Files" ) + " (*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED + ")|*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED;
				saveDialog.DefaultExtension = Params.SCENARIO_FILE_EXTENSION;
			}
			else
			{
				saveDialog.Filter = Params.SCENARIO_TYPE + " " + Params.resTranslate( "Scenario Files" ) + " (*" + Params.SCENARIO_FILE_EXTENSION + ")|*" + Params.SCENARIO_FILE_EXTENSION + "|" + Params.resTranslate( "All files" ) + " (*.*)|*.*";
				saveDialog.DefaultExtension = Params.SCENARIO_FILE_EXTENSION;
			}

			// With no saved path, or only a bare file name, the dialog opens in a default folder.
			// Conversion uses the scenario's subfolder under UserBase plus SCENARIO_DIR;
			// interactive saves use the local scenario directory.
			if( filename == string.Empty || Path.GetDirectoryName( filename ) == string.Empty )
			{
				if( OnlyDoConversion ) saveDialog.InitialDirectory = Path.Combine( Path.Combine( Params.UserBase, Params.SCENARIO_DIR ), Path.GetDirectoryName( ScenarioName ) );
				else saveDialog.InitialDirectory = FolderManager.get().getLocalScenarioDirectory(); // Default directory if no scenario has been saved before in current session
			}
			else
			{
				if( OnlyDoConversion ) saveDialog.InitialDirectory = Path.GetDirectoryName( filename );
				else saveDialog.InitialDirectory = Path.GetDirectoryName( filename );
			}

			saveDialog.Encoding = Params.ENCODING;
			saveDialog.CommentText = Params.resTranslate( "labelCommentText" );
			saveDialog.SaveCheckBoxText = Params.resTranslate( "saveMenuCheckText" );

			// An empty button text is set under the new convention.
			saveDialog.EditMenuButtonText = ( Params.newUserConvention ? "" : Params.resTranslate( "editMenuText" ) );

			// Check the save menu option if files in "old" convention, == !Params.newUserConvention works
			saveDialog.CheckBoxStartValue = !Params.newUserConvention;

			// A new, unsaved scenario leaves InitialFile empty. Otherwise the extension is
			// stripped, e.g. "Case1.sce" becomes "Case1".
			if( this.ScenarioName != Params.NEWSCENARIO_NAME ) saveDialog.InitialFile = Path.GetFileNameWithoutExtension( ScenarioName );

			// A null comment becomes a single space so the Replace below cannot throw.
			if( scenarioComment == null ) scenarioComment = " ";

			// To be able to save comment in saveDialog
			saveDialog.Comment = scenarioComment.Replace( "\t", "\r\n" );

			saveDialog.SaveMenuButtonClick += OnSaveMenusClickHandler;
			saveDialog.OKClicked += OnSaveClickHandler;

			if( this.OnlyDoConversion )
			{
				// The version strings must have at least three characters with digits at positions
				// 0 and 2, e.g. "2.1" gives major 2 and minor 1; a shorter string makes Substring
				// throw, and a non-digit makes Convert.ToInt32 throw.
				string loadedCodegenVersion = this.getLoadedScenarioCodeGenVersionString();
				string codegenMajor = loadedCodegenVersion.Substring( 0, 1 );
				string codegenMinor = loadedCodegenVersion.Substring( 2, 1 );

				string currentCodeGenMajor = TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring( 0, 1 );
				string currentCodeGenMinor = TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring( 2, 1 );

				int codegenMajorInt = Convert.ToInt32( codegenMajor );
				int codegenMinorInt = Convert.ToInt32( codegenMinor );
				int currentCodeGenMajorInt = Convert.ToInt32( currentCodeGenMajor );
				int currentCodeGenMinorInt = Convert.ToInt32( currentCodeGenMinor );

				// Example: loaded "1.4" against current "2.0" converts because 1 < 2. Loaded "2.0"
				// against "2.0" takes the else branch unless ConvertToUnifiedFormat is set.
				if( ( ConvertToUnifiedFormat ) || ( loadedCodegenVersion.Equals( NoVersion ) ) || ( codegenMajorInt < currentCodeGenMajorInt ) || ( codegenMajorInt == currentCodeGenMajorInt && codegenMinorInt < currentCodeGenMinorInt ) )	// No or old version, convert to current "Unified" version
				{
					// 1: Do convert
					Environment.ExitCode = 1;
					// The original file is copied into a "_backup" subfolder of the initial
					// directory, overwriting any earlier copy of the same name, before anything is
					// regenerated.
					if( !ConvertToUnifiedFormat )  // No backup before setting "Unified" format
					{
						if( !Directory.Exists( Path.Combine( saveDialog.InitialDirectory, "_backup" ) ) )
						{
							Directory.CreateDirectory( Path.Combine( saveDialog.InitialDirectory, "_backup" ) );
						}

						File.Copy( filename, Path.Combine( Path.Combine( saveDialog.InitialDirectory, "_backup" ), Path.GetFileName( filename ) ), true );
					}
				}
				else
				{
					// 2: Do nothing but test
					Environment.ExitCode = 2;
					// Exit code 2 marks a file that was only tested; nothing is written.
					return false;
				}
			}

			// In conversion mode the dialog is never shown and the save proceeds straight away.
			if( ( OnlyDoConversion ) || ( saveDialog.ShowDialog() == DialogResult.OK ) )
			{
				// Error test because of latin1 files may contain latin1 characters if in handler, vocal command etc and not directly in scenario editor
				if( !OnlyDoConversion && !Params.isAscii( saveDialog.FileName ) )
				{
					MessageBox.Show( Params.resTranslate( "ErrorNonAscii" ) );
					return false;
				}

				string generatedCode, comment, filenameWithPath, filenamePureFile;
				string pathUnifiedCodegenVersion = "";

				// ScenarioName
				filenameWithPath = saveDialog.FileName;

				// In conversion mode the target is rebuilt from InitialDirectory and InitialFile,
				// i.e. the loaded file's folder and extensionless name.
				if( OnlyDoConversion ) filenameWithPath = Path.Combine( saveDialog.InitialDirectory, saveDialog.InitialFile );

				filenamePureFile = Path.GetFileName( filenameWithPath );
				pathUnifiedCodegenVersion = Path.GetDirectoryName( filenameWithPath );

				// Unified conversion updates the patient weight first, so the generated code and
				// the handler conversions below see the updated weight.
				if( this.ConvertToUnifiedFormat )
				{
					// Update TCLCodeGeneration to "Unified" convention
					UpdatePatientWeight();
					generatedCode = this.CreateUnifiedFormatFromDiagram();
				}
				else
					generatedCode = this.createStringFromDiagram();

				comment = saveDialog.Comment;

				bool fileAlreadyExists = File.Exists( filenameWithPath );
				// Reset on every save; it becomes true only for the old convention when menus are
				// saved, either because the box is ticked or because this is a conversion.
				saveMenus = false;

				// For not init file in new convention overwrite old menu files
				if( saveDialog.SaveMenuChecked || OnlyDoConversion )
				{
					// With other versions, write to specific save menu files
					if( !Params.newUserConvention )
					{
						saveMenus = true;

						try
						{
							TreeViewUtils treeViewUtil3 = new TreeViewUtils();
							string srcFolder = Params.GetTempURL();
							string fileNumber = Params.GetTempNumber();

							// Handle ABC-menu
							if( Params.loadedABCMenuFile.Equals( "" ) )
							{
								// If loaded scenario does not have own ABC menu file stored
								if( !OnlyDoConversion )
								{
									// Assigning the name here makes later saves in the session
									// take the in-place branch for this menu.
									Params.loadedABCMenuFile = fileNumber + "abc.xml";

									if( File.Exists( Params.MENU_FILE_ABC_FULLPATH ) == true )
									{
										// dump current XML to temp
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_ABC_FULLPATH,
																													srcFolder + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, true );
									}
									else
									{
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_ABC_DEFAULT_FULLPATH,
																													srcFolder + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, true );
									}
								}
							}
							else
							{
								// Save custom menu to same file
								treeViewUtil3.addUserEventsToXMLTree( this.userEvents, srcFolder + Params.loadedABCMenuFile,
																											srcFolder + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, false );
							}

							// Handle misc-menu
							if( Params.loadedMiscMenuFile.Equals( "" ) )
							{
								// If no custom misc file use default
								if( !OnlyDoConversion )
								{
									Params.loadedMiscMenuFile = fileNumber + "misc.xml";

									if( File.Exists( Params.MENU_FILE_MISC_FULLPATH ) == true )
									{
										// dump current XML to temp
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_MISC_FULLPATH,
																													srcFolder + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, true );
									}
									else
									{
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_MISC_DEFAULT_FULLPATH,
																													srcFolder + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, true );
									}
								}
							}
							else
							{
								// Save custom menu to same file
								treeViewUtil3.addUserEventsToXMLTree( this.userEvents, srcFolder + Params.loadedMiscMenuFile,
																											srcFolder + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, false );
							}

							// Handle drugs-menu
							if( Params.loadedMedicMenuFile.Equals( "" ) )
							{
								// If no custom medic file use default
								if( !OnlyDoConversion )
								{
									Params.loadedMedicMenuFile = fileNumber + "medic.xml";
									if( File.Exists( Params.MENU_FILE_MEDIC_FULLPATH ) == true )
									{
										// dump current XML to temp
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_MEDIC_FULLPATH,
																													srcFolder + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, true );
									}
									else
									{
										treeViewUtil3.addUserEventsToXMLTree( this.userEvents, Params.MENU_FILE_MEDIC_DEFAULT_FULLPATH,
																													srcFolder + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, true );
									}
								}
							}
							else
							{
								// Save custom menu to same file
								treeViewUtil3.addUserEventsToXMLTree( this.userEvents, srcFolder + Params.loadedMedicMenuFile,
																											srcFolder + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, false );
							}
						}
						catch( Exception ex )
						{
							// A failure writing menus does not stop the scenario save; it only
							// logs and, in conversion mode, sets exit code -1.
							ex.ToString();
							Params.dbPriOut( "Unable to save custom menu files.", 1 );

							if( this.OnlyDoConversion )
							{
								Environment.ExitCode = -1;
							}
						}
					}
				}

				// When the file name is not ASCII, the whole save flow is run again so the user
				// can choose another name. This call returns false whatever the nested save
				// returned.
				if( !this.conversionMode && !extraUtil.isAscii( new FileInfo( filenameWithPath ).Name, this, true, true ) )
				{
					// The following will also handle MessageBox.Show(diaOptNonAsciiText);
					this.OnSave();
					return false;
				}

				// Runs only for unified conversion, one handler at a time, and skips names already
				// in convertedHandlers. Generic handler names are used as they are; ABC, misc and
				// medic names get their type's extension appended.
				if( this.ConvertToUnifiedFormat )
				{
					// For each used handler, that not has been converted yet: Start and wait to close handler for scenario. Necessary, if no unified handlers made
					foreach( string str in this.usedGenericHandlers )
					{
						if( !this.convertedHandlers.Contains( str ) )
						{
							// Blocks until the handler process finishes its conversion, then
							// reports the unconverted file's folder and name as an intermediate
							// step.
							Win32.startHandlerAndWaitForConversion( str, true, this.batchMode, this.AutoConvert, Params.PATIENT_WEIGHT_KG );
							string unconvertedFile = System.IO.Path.Combine( Params.UserBase + Params.GENERIC_HANDLERS_DIR, str );
							Unified.SignalConversionIntermediate( System.IO.Path.GetDirectoryName( unconvertedFile ), System.IO.Path.GetFileName( unconvertedFile ) );
						}
					}

					foreach( string str in this.usedABCHandlers )
					{
						if( !this.convertedHandlers.Contains( str ) )
						{
							Win32.startHandlerAndWaitForConversion( str, true, this.batchMode, this.AutoConvert, Params.PATIENT_WEIGHT_KG );
							string unconvertedFile = System.IO.Path.Combine( Params.UserBase + Params.AIRWAY_HANDLERS_DIR, str + Params.AIRWAY_HANDLER_EXTENSION );
							Unified.SignalConversionIntermediate( System.IO.Path.GetDirectoryName( unconvertedFile ), System.IO.Path.GetFileName( unconvertedFile ) );
						}
					}

					foreach( string str in this.usedMiscHandlers )
					{
						if( !this.convertedHandlers.Contains( str ) )
						{
							Win32.startHandlerAndWaitForConversion( str, true, this.batchMode, this.AutoConvert, Params.PATIENT_WEIGHT_KG );
							string unconvertedFile = System.IO.Path.Combine( Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR, str + Params.VOCAL_SOUND_HANDLER_EXTENSION );
							Unified.SignalConversionIntermediate( System.IO.Path.GetDirectoryName( unconvertedFile ), System.IO.Path.GetFileName( unconvertedFile ) );
						}
					}

					foreach( string str in this.usedMedicHandlers )
					{
						if( !this.convertedHandlers.Contains( str ) )
						{
							Win32.startHandlerAndWaitForConversion( str, true, this.batchMode, this.AutoConvert, Params.PATIENT_WEIGHT_KG );
							string unconvertedFile = System.IO.Path.Combine( Params.UserBase + Params.DRUG_HANDLERS_DIR, str + Params.DRUG_HANDLER_EXTENSION );
							Unified.SignalConversionIntermediate( System.IO.Path.GetDirectoryName( unconvertedFile ), System.IO.Path.GetFileName( unconvertedFile ) );
						}
					}
				}

				// Any exception from code generation or file copying lands in the catch below and
				// aborts the save with the form fields unchanged.
				try
				{
					this.DisplayStatus( Params.resTranslate( "SavingFileDotsText" ) );

					if( IsCurrentScenarioEncrypted )
					{
						// The encrypted scenario is generated under a temp name and copied over
						// the current filename with its extension changed to ".scx", the name the
						// plain save below writes in a conversion.
						string tempEncryptFile = Path.GetTempFileName() + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED;
						// Only the constructor call is used; the instance is not kept. The copy
						// destination below is derived from the current filename field, not from
						// the name chosen in the dialog.
						TCLCodeGenerator tclCodeGenerator = new TCLCodeGenerator( this, generatedCode, Path.GetFileName( tempEncryptFile ), Path.GetDirectoryName( tempEncryptFile ), comment, ConvertToUnifiedFormat );

						// Move to new place
						File.Copy( tempEncryptFile, Path.ChangeExtension( filename, ".scx" ), true );

						// Remove temporary encrypted file
						File.Delete( tempEncryptFile );
					}
					else
					{
						// Writes under the chosen file name into its directory.
						TCLCodeGenerator tclCodeGenerator = new TCLCodeGenerator( this, generatedCode, filenamePureFile, pathUnifiedCodegenVersion, comment, ConvertToUnifiedFormat );
					}

					// Finished
					DisplayStatus( Params.resTranslate( "FileSavedSuccessText" ) + filenameWithPath + ". " + ( saveDialog.SaveMenuChecked ? Params.resTranslate( "MenusStoredWithScenText" ) : "" ) );
					// The debug log uses fixed English text for the menu note, whereas the status
					// bar uses the translated string.
					Params.dbPriOut( Params.resTranslate( "FileSavedSuccessText" ) + filenameWithPath + ". " + ( saveDialog.SaveMenuChecked ? " Menus stored with scenario." : "" ), 1 );
				}
				catch( Exception e )
				{
					MessageBox.Show( string.Format( Params.resTranslate("Unable to save file {0}"), filenamePureFile ), Params.resTranslate( "DiagramSaveErrText" ) );
					Params.dbPriOut( "Unable to save file. An error occurred when saving scenario.", 1 );
					Params.dbPriOut( "    reason: " + e.Message, 2 );
					DisplayStatus( Params.resTranslate( "UnableSaveFileText" ) );

					// Conversion mode reports the failure through exit code -1 instead of the
					// second message box.
					if( OnlyDoConversion )
					{
						Environment.ExitCode = -1;
					}
					else
					{
						MessageBox.Show( "Unable to save file. The following error occurred:" + Environment.NewLine + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					return false;
				}

				// These fields are updated and file_changed is cleared only when the write above
				// succeeded.
				this.ScenarioName = filenamePureFile;
				// The full path is kept so the next save opens the dialog in the same folder.
				this.filename = filenameWithPath;
				this.scenarioComment = comment;
				file_changed = false;

				// Reached only after a successful write.
				Unified.ProgressUpdate( "Conversion finished", 0 );
				return true;
			}

			// Reached when the user cancels the save dialog.
			return false;
		} // End OnSave()
		#endregion Method dispatcher

		#region Redo and Undo Actions

		/// <summary>
		/// Paper kind and orientation are copied from panel2 into the print document before the
		/// print form opens, so the printout matches the on-screen page.
		/// </summary>
		private void OnMenuPrint( object sender, EventArgs e )
		{
			try
			{
				printDoc.PaperKind_WYSIWYG = this.panel2.ChosenPaperKind;
				printDoc.Landscape_WYSIWYG = this.panel2.IsLandscape;
				PrintForm printForm = new PrintForm( printDoc, commentPrintDoc );
				printForm.ShowDialog( this );
			}
			catch( System.Drawing.Printing.InvalidPrinterException ipe )
			{
				// InvalidPrinterException gets a user message; any other exception is only logged.
				MessageBox.Show( this, Params.resTranslate( "No printer installed" ), Params.resTranslate( "Printer Error" ) );
				Params.dbPriOut( "Error printing document: " + ipe.ToString(), 2 );
			}
			catch( Exception ex )
			{
				Params.dbPriOut( "Error printing document: " + ex.ToString(), 2 );
			}
		} // End OnMenuPrint()

		/// <summary>
		/// Any exception while reading panel2's current settings is logged, and the dialog still
		/// opens with its own defaults.
		/// </summary>
		private void OnMenuPageSettings( object sender, EventArgs e )
		{
			try
			{
				WysiwygPageOptions pageOptionsDialog = new WysiwygPageOptions();
				try
				{
					pageOptionsDialog.SelectedPaperKind = this.panel2.ChosenPaperKind;
					pageOptionsDialog.Landscape = this.panel2.IsLandscape;
				}
				catch( Exception ex )
				{
					Params.log( DateTime.Now.ToString() + " (ScenEdit.cs) OnMenuPageSettings(object, EventArgs): " + ex.ToString() );
				}

				DialogResult dialogResult = pageOptionsDialog.ShowDialog( this );

				// Cancel leaves panel2's paper kind and orientation unchanged.
				if( dialogResult == DialogResult.OK )
				{
					this.panel2.ChosenPaperKind = pageOptionsDialog.SelectedPaperKind;
					this.panel2.IsLandscape = pageOptionsDialog.Landscape;
				}
			}
			catch( System.Drawing.Printing.InvalidPrinterException ipe )
			{
				MessageBox.Show( this, Params.resTranslate( "No printer installed" ), Params.resTranslate( "Printer Error" ) );
				Params.log( "Error printing document: " + ipe.ToString() );
			}
			catch( Exception ex )
			{
				Params.dbPriOut( "Error printing document: " + ex.ToString(), 2 );
				Params.log( "Error printing document: " + ex.ToString() );
			}
		} // End OnMenuPageSettings()

		private void OnMenuScaleChosen( object sender, System.EventArgs e )
		{
			// All four items are unchecked first, so exactly one stays checked after the sender is
			// checked below.
			this.scale100MenuItem.Checked = false;
			this.scale150MenuItem.Checked = false;
			this.scale200MenuItem.Checked = false;
			this.scale50MenuItem.Checked = false;

			// The values go down as the zoom goes up: 50% sets 2.0, 100% sets 1.0, 150% sets
			// 1.3333334 / 2 ≈ 0.667, and 200% sets 0.5.
			if( sender == scale50MenuItem )
			{
				this.panel2.DisplayPageScale = 2.0F;
			}
			else if( sender == scale100MenuItem )
			{
				this.panel2.DisplayPageScale = 1.0F;
			}
			else if( sender == scale150MenuItem )
			{
				this.panel2.DisplayPageScale = ( 1.3333334F / 2.0F );
			}
			else if( sender == scale200MenuItem )
			{
				this.panel2.DisplayPageScale = 0.5F;
			}

			// Checked this one
			( (MenuItem) sender ).Checked = true;

		} // End OnMenuScaleChosen()


		private void OnListEventsTrends( object sender, EventArgs e )
		{
			// A new EventsAndTrends window is created on each call and replaces the reference held
			// in the field.
			eventsAndTrends = new EventsAndTrends( this );
			eventsAndTrends.displayMe();
		} // End OnListEventsTrends()


		private void OnToolBox( object sender, EventArgs e )
		{
			// The value passed to minimizeToolBox equals the item's new checked state: a checked
			// item becomes unchecked and passes false.
			if( ( (MenuItem) sender ).Checked )
			{
				( (MenuItem) sender ).Checked = false;
				minimizeToolBox( false );
			}
			else
			{
				( (MenuItem) sender ).Checked = true;
				minimizeToolBox( true );
			}
		} // End OnToolBox()


		private void OnMenuEditEventMenus( object sender, EventArgs e )
		{
			MedicationDialog dlg = new MedicationDialog( this );
			dlg.ShowDialog( this );
		} // End OnMenuEditEventMenus()


		private void OnMenuConvertToFrom( object sender, EventArgs e )
		{
			bool newScenarioBefore = false;
			// Remembered before conversion, because the name handling at the end differs for an
			// unsaved scenario.
			if( ScenarioName.StartsWith( Params.NEWSCENARIO_NAME ) )
			{
				newScenarioBefore = true;
			}


			// Convert to/from SimBaby

			if( RuntimeModeController.IsSimManMode() )
			{
				// Call converter
				SetSimBabyMode();
				// Replace is case-sensitive and affects every occurrence, e.g.
				// "C:\SimMan\SimMan1.sce" becomes "C:\SimBaby\SimBaby1.sce".
				this.filename = filename.Replace( "SimMan", "SimBaby" );

				// Converter items are installed before any frame is converted; install-remove
				// items name features that are dropped from the target diagram.
				SimManToSimBabyConverter simManToSimBabyConverter = new SimManToSimBabyConverter( this );

				// Pars
				simManToSimBabyConverter.installConverterItem( new AirwayItemConverter() );
				simManToSimBabyConverter.installConverterItem( new SoundActionItemConverter() );
				simManToSimBabyConverter.installConverterItem( new BreathingItemConverter() );
				simManToSimBabyConverter.installConverterItem( new VitalSignsActionConverter() );

				simManToSimBabyConverter.installConverterItem( new GenericHandlerConverter() );
				simManToSimBabyConverter.installConverterItem( new DrugHandlerConverter() );
				simManToSimBabyConverter.installConverterItem( new AirwayHandlerConverter() );
				simManToSimBabyConverter.installConverterItem( new VocalSoundHandlerConverter() );
				simManToSimBabyConverter.installConverterItem( new VocalSoundsActionConverter() );
				simManToSimBabyConverter.installConverterItem( new TrendConverter() );
				simManToSimBabyConverter.installConverterItem( new TrendMaxMinConverter() );

				simManToSimBabyConverter.installConverterItem( new PulseStrengthItemConverter() );

				// Remove items no applicable in target sim
				simManToSimBabyConverter.installRemoveItem( new PrecordialThumpItemConverter() );

				// Each control in panel2 is converted in turn; every control there must be a
				// FrameIconComponent or the cast in this loop throws.
				foreach( FrameIconComponent comp in this.panel2.Controls )
				{
					simManToSimBabyConverter.convert( comp );
				}

				simManToSimBabyConverter.DisplayLog( true );
			}
			else if( RuntimeModeController.IsSimBabyMode() )
			{
				// Call converter
				SetSimManMode( false );
				this.filename = filename.Replace( "SimBaby", "SimMan" );

				SimBabyToSimManConverter simBabyToSimManConverter = new SimBabyToSimManConverter( this );

				// Pars
				simBabyToSimManConverter.installConverterItem( new AirwayItemConverter() );
				simBabyToSimManConverter.installConverterItem( new SoundActionItemConverter() );
				simBabyToSimManConverter.installConverterItem( new BreathingItemConverter() );
				simBabyToSimManConverter.installConverterItem( new VitalSignsActionConverter() );

				simBabyToSimManConverter.installConverterItem( new GenericHandlerConverter() );
				simBabyToSimManConverter.installConverterItem( new DrugHandlerConverter() );
				simBabyToSimManConverter.installConverterItem( new AirwayHandlerConverter() );
				simBabyToSimManConverter.installConverterItem( new VocalSoundHandlerConverter() );
				simBabyToSimManConverter.installConverterItem( new VocalSoundsActionConverter() );
				simBabyToSimManConverter.installConverterItem( new TrendConverter() );
				simBabyToSimManConverter.installConverterItem( new TrendMaxMinConverter() );

				simBabyToSimManConverter.installConverterItem( new PulseStrengthItemConverter() );

				// Remove items not applicable in target sim
				simBabyToSimManConverter.installRemoveItem( new FontanelleItemConverter() );
				simBabyToSimManConverter.installRemoveItem( new TorsoMotionItemConverter() );
				simBabyToSimManConverter.installRemoveItem( new ChinLiftItemConverter() );
				simBabyToSimManConverter.installRemoveItem( new StomachDistentionItemConverter() );

				foreach( FrameIconComponent comp in this.panel2.Controls )
				{
					simBabyToSimManConverter.convert( comp );
				}

				simBabyToSimManConverter.DisplayLog( true );
			}

			// An unsaved scenario keeps the new-scenario name. Otherwise filename is reduced to
			// its bare file name plus SCENARIO_EXTENSION, so the next save falls back to the
			// default directory.
			if( newScenarioBefore )
			{
				this.ScenarioName = Params.NEWSCENARIO_NAME;
			}
			else
			{
				this.filename = Path.GetFileNameWithoutExtension( this.filename );
				this.filename += Params.SCENARIO_EXTENSION;

				// Drops the last four characters and appends SCENARIO_EXTENSION. A name shorter
				// than four characters is left as it is.
				if( this.ScenarioName.Length >= 4 )
				{
					this.ScenarioName = this.ScenarioName.Substring( 0, this.ScenarioName.Length - 4 );
					this.ScenarioName += Params.SCENARIO_EXTENSION;
				}
			}

			// Update overall component
			this.undoRedoManager.clearStack();
			setFileChanged();
		} // End OnMenuConvertToFrom()

		private void OnMenuConvertOld( object sender, System.EventArgs e )
		{
			System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// Several files may be picked; each one is converted by a separate editor process.
			openFileDialog1.Filter = "All Scenario Files (*.sce,*.scb)|*.sce;*.scb";
			openFileDialog1.InitialDirectory = FolderManager.get().getLocalScenarioDirectory();
			openFileDialog1.Multiselect = true;
			openFileDialog1.Title = Params.resTranslate( "selectOldScenariosToConvert" );

			int convertedCount = 0;
			int notConvertedCount = 0;
			int onlyTestedCount = 0;

			if( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
				ProgressInfo progressBar = new ProgressInfo();
				progressBar.progressBar.Maximum = openFileDialog1.FileNames.Length;
				progressBar.Text = Params.resTranslate( "saveLoadProgressText" );
				string progressPreTestText = String.Format( Params.resTranslate( "pleaseWaitConvert" ), Params.resTranslate( "scenarioText" ) );
				progressBar.progressText.Text = String.Format( Params.resTranslate( "backupConvertedFound" ), Params.resTranslate( "scenarioText" ) ) + "\"_backup\"";
				progressBar.Show();

				foreach( string SourceScenarioPath in openFileDialog1.FileNames )
				{
					// A read-only flag is removed for the conversion with XOR, since the flag is
					// known to be set, and restored with OR afterwards.
					bool wasReadOnly = ( File.GetAttributes( SourceScenarioPath ) & System.IO.FileAttributes.ReadOnly ) == System.IO.FileAttributes.ReadOnly;

					if( wasReadOnly ) { File.SetAttributes( SourceScenarioPath, File.GetAttributes( SourceScenarioPath ) ^ System.IO.FileAttributes.ReadOnly ); }

					progressBar.titleText.Text = progressPreTestText + " " + Path.GetFileName( SourceScenarioPath );
					progressBar.progressBar.PerformStep();
					progressBar.Refresh();

					// The switch uses the same codes OnSave sets in conversion mode: 1 means
					// converted, 2 means only tested, and anything else, such as -1, counts as not
					// converted.
					switch( Win32.startEditorAndWaitForConversion( SourceScenarioPath ) )
					{
						case 1:
							convertedCount++;
							break;
						case 2:
							onlyTestedCount++;
							break;
						default:
							notConvertedCount++;
							break;
					}

					if( wasReadOnly ) { File.SetAttributes( SourceScenarioPath, File.GetAttributes( SourceScenarioPath ) | System.IO.FileAttributes.ReadOnly ); }
				}
				progressBar.Close();

				// The summary passes the counts in the order converted, tested, not converted.
				System.Windows.Forms.MessageBox.Show( String.Format( Params.resTranslate( "ConvertOldDone" ), convertedCount, onlyTestedCount, notConvertedCount ), Params.resTranslate( "titleConversionLogText" ) );
			}
		} // End OnMenuConvertOld()

		private void OnMenuMonitorLayout( object sender, EventArgs e )
		{
			EditMonitorLayout();
		} // End OnMenuMonitorLayout()

		public void OnMenuMonitorDelete( object sender, EventArgs e )
		{
			// Both layout fields are emptied together, and frame 0's info view is refreshed when
			// frame 0 exists.
			this.monitorLayoutDescription = string.Empty;
			this.monitorLayoutData = string.Empty;

			FrameIconComponent frame0 = this.getFrame0();
			if( frame0 != null )
			{
				frame0.UpdateInfoView();
			}
		} // End OnMenuMonitorDelete()


		private void OnMenuPatientDescription( object sender, EventArgs e )
		{
			this.EditPatientDescription();
		} // End OnMenuPatientDescripiton()


		public void OnMenuPatientDelete( object sender, EventArgs e )
		{
			// Clears the in-memory struct, the raw data string and the loaded descriptor file
			// name, so EditPatientDescription starts empty next time.
			this.patientDescStruct = null;
			this.patientDescriptionData = string.Empty;
			Params.loadedPatientDescrFile = string.Empty;

			FrameIconComponent frame0 = this.getFrame0();
			if( frame0 != null )
			{
				frame0.UpdateInfoView();
			}
		} // End OnMenuPatientDelete()


		internal void EditPatientDescription()
		{
			PatientDescription dlg = new PatientDescription();
			// The patient data string is loaded until the dialog is confirmed, then cleared. A
			// loaded descriptor file overrides it, and this replaces patientDescStruct before the
			// dialog opens.
			if( !this.patientDescriptionData.Equals( string.Empty ) )
			{
				dlg.Load( this.patientDescriptionData );
			}

			if( Params.loadedPatientDescrFile != string.Empty )
			{
				this.patientDescStruct = dlg.LoadXml( Params.GetTempURL() + Params.loadedPatientDescrFile );
			}

			//If the user press cancel, DialogResult.Cancel value is returned. If the user press ok, DialogResult.OK value is returned.
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				PatientDescriptionStruct patientDescNew = dlg.StoreXml();
				this.patientDescriptionData = "";

				// The struct is replaced, and the file marked changed, only when there was none or
				// the new one differs by Equals. Confirming without changes leaves file_changed
				// alone.
				if( this.patientDescStruct == null || ( this.patientDescStruct != null && !this.patientDescStruct.Equals( patientDescNew ) ) )
				{
					this.patientDescStruct = patientDescNew;
					setFileChanged();
				}
			}

			FrameIconComponent frame0 = this.getFrame0();
			if( frame0 != null )
			{
				frame0.UpdateInfoView();
			}
			// Frame 0's info view is refreshed whether the dialog was confirmed or cancelled.
			dlg.Dispose();
		} // End EditPatientDescription()


		internal void EditMonitorLayout()
		{
			MonitorSelection dlg = new MonitorSelection();
			// False selects the in-editor mode; the SimMan variant below passes true.
			dlg.setLayoutMode( false );

			if( !this.monitorLayoutData.Equals( string.Empty ) )
			{
				dlg.Load( this.monitorLayoutData );
			}

			// Cancel keeps the previous layout data and description.
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				this.monitorLayoutData = dlg.Store();
				this.monitorLayoutDescription = dlg.getSelectedLayoutName();
			}

			FrameIconComponent frame0 = this.getFrame0();
			if( frame0 != null )
			{
				frame0.UpdateInfoView();
			}

			dlg.Dispose();
		} // End EditMonitorLayout()

		/// <summary>
		/// Static entry point for editing a layout file on behalf of another application. The
		/// handle is sent before the layout is loaded, and "DialogClosed" is sent on every exit
		/// path after the dialog closes.
		/// </summary>
		private static void EditMonitorLayoutForSimMan( string layoutFile_, string folder, string handler, string tmpFolder )
		{
			MonitorSelection dlg = new MonitorSelection();
			dlg.EnableHelpIcon = true;
			if( handler != null )
			{
				dlg.strSimManHandle = handler;
			}
			dlg.tmpLayoutFile = layoutFile_;

			dlg.setLayoutMode( true );

			dlg.sendHandleToSimMan();
			// A null layout file skips loading, so the dialog starts empty.
			if( layoutFile_ != null )
			{
				string layout;
				int nameI = layoutFile_.LastIndexOf( System.IO.Path.DirectorySeparatorChar ) + 1;
				int extL = layoutFile_.Length;

				dlg.setSelectedLayoutLabelText( "" );

				dlg.fileToString( layoutFile_, out layout );
				dlg.Load( layout );
			}

			if( folder != null )
			{
				dlg.layoutFolder = folder;
			}

			// On OK the layout is written back to the same file and also sent to the application.
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				dlg.stringToFile( dlg.Store(), layoutFile_ );
				dlg.sendDataToApp( dlg.Store() );
			}

			dlg.sendDataToApp( "DialogClosed" );
			dlg.Dispose();
		} // End EditMonitorLayoutForSimMan()

		private void menuItemStartTrendEdit_Click( object sender, EventArgs e )
		{
			// With no trend editor executable at the configured path, only a message is shown.
			if( System.IO.File.Exists( Params.TrendEditorPath ) )
			{
				// 1. add quotes "" and then leave space and not cut menu parameter
				string userTrendsDir = Params.UserBase + Params.TRENDS_DIR;

				// A trailing backslash is removed before quoting, because a backslash just before
				// the closing quote would escape it in Windows command-line parsing.
				if( userTrendsDir.LastIndexOf( '\\' ) == ( userTrendsDir.Length - 1 ) )
				{
					userTrendsDir = userTrendsDir.Substring( 0, ( userTrendsDir.Length - 1 ) );
				}
				userTrendsDir = "\"" + userTrendsDir + "\"";

				// 2. Add runningMode and trendsFolder
				string m = " runningMode=SimMan trendsFolder=";

				// 3. Don't use quotes " for number
				m += userTrendsDir;
				// Example result: ` runningMode=SimMan trendsFolder="C:\Users\X\Trends"
				// newDialog=1`.
				m += " newDialog=1";

				// The editor's working directory is the folder of the trend parameter XML, not the
				// folder of the executable.
				string trendEditDir = System.IO.Path.GetDirectoryName( Params.TrendParamXmlPath );

				/* 0: The operating system is out of memory or
				 * resources.
				 ERROR_FILE_NOT_FOUND: The specified file was not
				 * found.
				 ERROR_PATH_NOT_FOUND: The specified path was not
				 * found.
				 ERROR_BAD_FORMAT: The .exe file is invalid
				 * (non-Microsoft Win32 .exe or error in .exe
				 * image).
				 SE_ERR_ACCESSDENIED: The operating system denied
				 * access to the specified file.
				 SE_ERR_ASSOCINCOMPLETE: The file name association is
				 * incomplete or invalid.
				 SE_ERR_DDEBUSY: The Dynamic Data Exchange (DDE)
				 * transaction could not be completed because other
				 * DDE transactions were being processed.
				 SE_ERR_DDEFAIL: The DDE transaction failed.
				 SE_ERR_DDETIMEOUT: The DDE transaction could not be
				 * completed because the request timed out.
				 SE_ERR_DLLNOTFOUND: The specified DLL was not found.
				 SE_ERR_FNF: The specified file was not found.
				 SE_ERR_NOASSOC: There is no application associated
				 * with the given file name extension.
				 SE_ERR_OOM: There was not enough memory to complete
				 * the operation.
				 SE_ERR_PNF: The specified path was not found.
				 SE_ERR_SHARE: A sharing violation occurred. */
				Win32.ShellExecute( 0, "open", Params.TrendEditorPath, m, trendEditDir, 5u );
			}
			else
			{
				MessageBox.Show( Params.resTranslate( "TrendEditorNotFoundText" ) );
			}
		} // End menuItemStartTrendEdit_Click()

		private void menuItemEditHandler_Click( object sender, EventArgs e )
		{
			Win32.startHandler( Params.GENERIC_HANDLER_EXTENSION );
		}

		public void sendTheBeep()
		{
			Win32.MessageBeep( Win32.MB_ICONEXCLAMATION );
		} //End of sendTheBeep

		internal FrameIconComponent getFrame0()
		{
			// We have to find Frame 0, if it exists
			foreach( FrameIconComponent comp in this.panel2.Controls )
			{
				// Compares the untranslated internal ID, so renaming or translating the display
				// title does not affect the lookup. The first match is returned, or null when
				// there is none.
				if( comp.nativeID.Equals( Params.resNoTranslate( "INTERNALNAME_STARTFRAME" ) ) ) //Make this comparison with ID instead of DisplayName
				{
					return comp;
				}//End if
			}//End foreach

			return null;
		} // End getFrame0()


		// regnes ut hvilket tall den neste ikonen fr
		private void setNindex()
		{
			// nIndex becomes the control count minus one, with 0 as the floor: five controls give
			// 4, and zero or one control give 0.
			this.nIndex = this.panel2.Controls.Count;
			this.nIndex = this.nIndex > 0 ? this.nIndex - 1 : 0;

		} // End setNindex()


		// inkrementerer indeksen
		private void incNindex()
		{
			// Increments without any bound against the panel's control count.
			this.nIndex++;
		} // End incNindex()


		public void setLoadedScenarioCodeGenVersionString( string s )
		{
			this.loadedScenarioCodeGenVersion = s;
		} // End setLoadedScenarioCodeGenVersionString()


		#endregion

		#region NewIcons or SelectMode

		/// <summary>
		/// Clears the all pointers, fields and the panel for new diagram.
		/// </summary>
		private void deleteCurrentDiagram()
		{
			// Clears shared Params data before the form's own fields, then the used-item vectors,
			// external files, connections and panel controls. Invalidate repaints the emptied
			// panel.
			Params.clearScenarioSpecificData();

			this.filename = string.Empty;
			this.scenarioComment = string.Empty;

			this.patientDescriptionData = string.Empty;
			this.patientDescriptionHTML = string.Empty;
			this.patientImageFilename = string.Empty;
			this.patientImagePath = string.Empty;
			this.patientName = string.Empty;

			this.monitorLayoutData = string.Empty;
			this.monitorLayoutDescription = string.Empty;

			this.patientDescStruct = null;

			clearAllUsedItemVectors();
			ExternalFileManager.get().reset();

			this.maxFrameValue = 0;
			this.displayToNativeMap.Clear();
			this.theConnections.Clear();
			this.panel2.Controls.Clear();
			this.panel2.Invalidate();
		} // End deleteCurrentDiagram()

		/// <summary>
		/// Assumes the panel has already been cleared. loadFrame0 runs before setNindex so the
		/// index counts frame 0.
		/// </summary>
		private void newDiagram()
		{
			this.maxFrameValue = 0;
			this.ScenarioName = Params.NEWSCENARIO_NAME;
			this.loadFrame0();
			this.setNindex();
			this.undoRedoManager.clearStack();

			showLatestConverterLog.Visible = false;

			// Common actions and temp files are cleared here too, so a new diagram inherits no
			// menus or actions from the previous one.
			CommonActionsHandler.get().clearCommonActions();

			FolderManager.get().deleteTempFiles();

			//By default, start in new user convention mode
			Params.newUserConvention = true;
			// A new diagram always starts in the new user convention, whatever the previous
			// scenario used.
			setUserConvLayOutMode( Params.newUserConvention );
		} // End newDiagram()


		#endregion Redo and Undo Actions


		#region Miscellaneous functions

		/// <summary>
		/// Sorts in place in ascending order by exchanging pairs, O(n²). Example: [3,1,2] gives
		/// [1,3,2] and then [1,2,3]. Empty and one-element arrays are left as they are.
		/// </summary>
		private void sortTheArray( int[] array )
		{
			int i, j;
			int swap;

			// function for sorting an array

			int tableL = array.Length;

			for( i = 0; i < tableL - 1; i++ )
			{
				for( j = i + 1; j < tableL; j++ )
				{
					if( array[i] > array[j] )
					{
						swap = array[i];
						array[i] = array[j];
						array[j] = swap;
					}
				}
			}
		} // End sortTheArray()


		/// <summary>
		/// Event triggered when the main form is closed. Defines also the behavior when the user clicks the X-button.
		/// </summary>
		/// <param name="e">What has changed.</param>
		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			// Closing is blocked by default; with unsaved changes, whether the form actually
			// closes is left to showExitSave.
			e.Cancel = true;
			if( file_changed )
			{
				showExitSave( "closing" );
			}
			else
			{
				// Without changes the close goes ahead, after scenario data is cleared and the log
				// is closed.
				e.Cancel = false;
				Params.clearScenarioSpecificData();
				Params.closeLog();
			}
		} // End OnClosing()


		#endregion Miscellaneous functions

		#region Disposal

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( this.components != null )
				{
					this.components.Dispose();
				}

				// Delete all temporary files and directory
				FolderManager.get().deleteTempFiles();
			}
			base.Dispose( disposing );
		} // End Dispose()

		#endregion Disposal

	}

}
