/*
 * Normalizes a loaded scenario file in place before the editor uses it. Validate is the only
 * public entry point: it drops user-defined variables with duplicate names, renames duplicate
 * event view names, and clears empty collections. It then walks every execution element, its
 * responses and its conditions, rewriting or removing values the rest of the editor does not
 * accept. While it walks, it records whether any response turns leg or head bleeding on, and uses
 * those two flags to write the matching bleeding configuration into the scenario info. The version
 * passed to Validate is kept in a static field that response checks read later.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using Caliburn.Micro;
namespace SimDesigner.DataModels
{
	public static class ScenarioValidation
	{
		/// <summary>
		/// Set by callers, never inside this class; the legacy hemothorax value remapping in
		/// ValidateResponse runs only while this is true.
		/// </summary>
		public static bool					IsLoadingScenario { get; set; }
		/// <summary>
		/// Holds the scenarioVersion from the latest Validate call, so ValidateResponse can run
		/// version-specific fixes without receiving it as a parameter.
		/// </summary>
		private static System.Version		editorVersion;

		/// <summary>
		/// Mutates scenarioFile and scenarioInfo in place and returns nothing. It throws when
		/// EventViews is null or when a relative-timer condition has no timer id, and the scenario
		/// may already be partly changed by then.
		/// </summary>
		public static void Validate(	Zalrevel.ScenarioFileLib.ScenarioFile	scenarioFile,
										System.Version							scenarioVersion,
										Zalrevel.ScenarioFileLib.ScenarioInfo	scenarioInfo)
		{
			// These two flags are passed by ref through every ValidateExecutionElement call. Once
			// any response turns a port's bleeding on, the flag stays true for the rest of the
			// pass.
			bool lowerPortBleeding = false;
			bool upperPortBleeding = false;
			editorVersion = scenarioVersion;

			// Maps each kept variable name to its definition; ValidateCondition later uses it to
			// choose timeout test operators.
			Dictionary<string, VariableDefinitionType>	userDefinedVariableMap = new Dictionary<string, VariableDefinitionType>();
			var													nonValidUserDefinedVariables = new HashSet<VariableDefinitionType>();

			if (scenarioFile.UserDefinedVariables != null)
			{
				// The User Defined Variable names have to be unique regardles
				foreach (VariableDefinitionType udv in scenarioFile.UserDefinedVariables.VariableDefinitionCol)
				{
					// Only the first variable with a given name is kept. Later ones with the same
					// name are queued for removal, so the names "a", "a", "b" leave "a" and "b".
					if (userDefinedVariableMap.ContainsKey(udv.Name.PrimitiveValue))
					{
						nonValidUserDefinedVariables.Add(udv);
					}
					else
					{
						userDefinedVariableMap.Add(udv.Name.PrimitiveValue, udv);
					}
				}

				// remove the non-valid
				foreach (VariableDefinitionType udv in nonValidUserDefinedVariables)
				{
					// Removal runs in a second loop because removing items while enumerating the
					// same collection would break the enumeration.
					scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(udv);
				}
			}


			// EventViews
			// ----------
			if (scenarioFile.EventViews == null)
			{
				throw new Exception("There must be an EventView");
			}
			else
			{
				// Collects every display name seen so far, including renamed ones, so each new
				// name is unique against all earlier views.
				List<string>	strList = new List<string>();
				foreach (EventViewType evt in scenarioFile.EventViews.EventViewCol)
				{
					if (evt.DisplayName != null)
					{
						if(!strList.Contains(evt.DisplayName.PrimitiveValue))
						{
							strList.Add(evt.DisplayName.PrimitiveValue);
						}
						else
						{
							// Example: three views all named "A" become "A", "A_0" and "A_1". The
							// third lookup finds "A_0" already taken and moves on to "A_1".
							evt.DisplayName.PrimitiveValue = getNextPhaseName(evt.DisplayName.PrimitiveValue, ref strList);
							strList.Add(evt.DisplayName.PrimitiveValue);
						}

					}
				}
				// ----------
				foreach (EventViewType evt in scenarioFile.EventViews.EventViewCol)
				{
					// Categories
					if (evt.Categories != null)
					{
						if (evt.Categories != null && evt.Categories.CategoryCol.Count == 0)
						{
							// An empty category collection is replaced by null rather than kept as
							// an empty element.
							evt.Categories = null;
						}

						if (evt.Categories != null)
						{
							foreach (CategoryType category in evt.Categories.CategoryCol)
							{
								ValidateCategory(category);
							}
						}
					}


					// Frames
					if (evt.Frames != null)
					{
						// The same rule applies to frames and handlers: an empty collection
						// becomes null, and a non-empty one has each element validated.
						if (evt.Frames.ExecutionElementCol.Count == 0)
						{
							evt.Frames = null;
						}
						else
						{
							foreach (ExecutionElementType ee in evt.Frames.ExecutionElementCol)
							{
								ValidateExecutionElement(ee, userDefinedVariableMap, ref lowerPortBleeding, ref upperPortBleeding);
							}
						}
					}

					// Handlers
					if (evt.Handlers != null)
					{
						if (evt.Handlers.HandlerCol.Count == 0)
						{
							evt.Handlers = null;
						}
						else
						{
							foreach (HandlerExecutionElementsType handler in evt.Handlers.HandlerCol)
							{
								// Every handler name is blanked before its execution elements are
								// checked.
								handler.Name.PrimitiveValue = "";

								foreach (ExecutionElementType ee in handler.ExecutionElementCol)
								{
									// Handler elements receive the file's loaded version, or 0 if
									// it is not valid. This must happen before the version is
									// overwritten below, otherwise the legacy handler fix in
									// ValidateCondition would see the new version.
									ValidateExecutionElement(ee, userDefinedVariableMap, ref lowerPortBleeding, ref upperPortBleeding, true, scenarioFile.IsValidVersion ? scenarioFile.Version : 0);
								}
							}
						}
					}
				}
			}

			// SANITY: Update the version numbers
			// ----------------------------------
			ScenarioFile tempScenarioFile = new ScenarioFile();
			// Stamps the file with the version a freshly constructed ScenarioFile carries, so the
			// validated file is treated as current.
			scenarioFile.Version = tempScenarioFile.Version;

			if (scenarioInfo != null)
			{
				var tempInfo = new ScenarioInfo();
				scenarioInfo.Version = tempInfo.Version;

				// One old manikin name is mapped to its replacement before the capabilities
				// lookup, so the features are resolved for the new name.
				if (scenarioInfo.TargetedManikin == "SimMomGroup")
				{
					scenarioInfo.TargetedManikin = "SimMomManualDelivery";
				}

				var manikinEnum = Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenarioInfo.TargetedManikin);

				// Writes the left-leg bleeding configuration only when the targeted manikin has
				// that feature. An existing BleedingLegLeft entry is reused, otherwise one is
				// added.
				if (SimDesignerManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.CORE_IsLeftLegBleeding, manikinEnum))
				{
					if (scenarioInfo.Configurations == null)
					{
						scenarioInfo.Configurations = new SingleValueResponsesType();
					}

					SingleValueResponseType response = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.BleedingLegLeft);
					if (response == null)
					{
						response = new SingleValueResponseType() { Id = AllResponsesEnumToString(AllResponsesEnum.BleedingLegLeft) };
						scenarioInfo.Configurations.SingleValueResponseCol.Add(response);
					}

					// Example: if any execution element set CORE_IsLeftLegBleeding to true, the
					// value becomes StartedBleeding; otherwise it becomes NoBleeding, even when it
					// was set differently before.
					response.NewValue = BleedingConfigurationEnumToString(lowerPortBleeding ? BleedingConfigurationEnum.StartedBleeding : BleedingConfigurationEnum.NoBleeding);
				}

				// Same steps as the leg block, driven by the head feature and the upper-port flag.
				if (SimDesignerManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.CORE_IsHeadBleeding, manikinEnum))
				{
					if (scenarioInfo.Configurations == null)
					{
						scenarioInfo.Configurations = new SingleValueResponsesType();
					}

					SingleValueResponseType response = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.BleedingHead);
					if (response == null)
					{
						response = new SingleValueResponseType() { Id = AllResponsesEnumToString(AllResponsesEnum.BleedingHead) };
						scenarioInfo.Configurations.SingleValueResponseCol.Add(response);
					}

					response.NewValue = BleedingConfigurationEnumToString(upperPortBleeding ? BleedingConfigurationEnum.StartedBleeding : BleedingConfigurationEnum.NoBleeding);
				}
			}
		}


		/*
		 * HELPERS
		 */
		
		private static string getNextPhaseName(string _phaseName, ref List<string> _phaseNames)
		{
			// Tries suffixes _0, _1, … until one is not in the list. Example: "Phase", with
			// "Phase_0" taken, returns "Phase_1". The caller adds the result to the list.
			int counter = 0;
			string name = String.Format("{0}_{1}", _phaseName, counter);
			while (_phaseNames.Contains(name))
			{
				counter++;
				name = String.Format("{0}_{1}", _phaseName, counter);
			}

			return name;
		}
		
		/// <summary>
		/// Ensures the category icon file exists in the icon folder and that every view item has a
		/// display name, then validates each contained view item.
		/// </summary>
		private static void ValidateCategory(CategoryType category)
		{
			int counter = 0;

			// Check IconId
			// ------------
			if (category.IsValidIconId)
			{
				// Does the file exist?
				if (!Storage.FileExist(category.IconId, RootFolder.Icons))
				{
					// Embedded icons are looked up by this prefix joined with the icon id, so the
					// id must match the resource file name.
					const string resourcesPath = "SimDesigner.Resources.Images.CategoryIcons.";

					// Save it to disk so that it can be displayed
					if (Storage.WriteFile(category.IconId,
							Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcesPath + category.IconId),
							RootFolder.Icons) != Result.Ok)
					{
						/* WARNING: It doesn't exist, but we could not write the resource to disk either.
						 * Do we try to display it anyway?
						 */

						// Couldn't find file, set it to the default one
						if (!DataModelHelpers.SetDefaultCategoryIcon(category))
						{
							// This is the last fallback, used only if both the resource write and
							// the default icon assignment fail. IconId changes only if writing the
							// placeholder icon succeeds, so a failure here leaves the original id.
							if (Storage.WriteFile("noicon.png",
									Assembly.GetExecutingAssembly().GetManifestResourceStream("SimDesigner.Resources.Images.Icons.noicon.png"),
									RootFolder.Icons) == Result.Ok)
							{
								// The icon have to exist
								category.IconId = "noicon.png";
							}
						}
					}
				}
			}

			// Check ViewItems
			foreach (ViewItemsType viewItem in category.ViewItemsCol)
			{
				// counter counts every view item, including ones that already have a name. So a
				// nameless item in second or later position gets the related-events title, even if
				// the first item was named.
				counter++;

				// Make sure all has a DisplayName, otherwise we need to give the new default
				if (viewItem.DisplayName == null)
				{
					if (counter == 1)
					{
						viewItem.DisplayName = Localization.CreateDefaultTranslatableStringType(SimDesigner.Resources.Application.WindowTitle_CorrectTreatment);
					}
					else if (counter > 1)
					{
						viewItem.DisplayName = Localization.CreateDefaultTranslatableStringType(SimDesigner.Resources.Application.WindowTitle_RelatedEvents);
					}
				}

				foreach (AnyViewItemType av in viewItem.ViewItemCol)
				{
					ValidateViewItem(av);
				}
			}
		}

		/// <summary>
		/// Normalizes one view item: instructor properties of its event, the automatic value of
		/// bool events, and the drug event flags and infusion adjustments.
		/// </summary>
		private static void ValidateViewItem(AnyViewItemType viewItem)
		{
			var	eventType = viewItem.EventType();
			if (eventType != null)
			{
				if (eventType.InstructorProperties != null)
				{
					ValidateInstructorProperties(eventType.InstructorProperties);
				}
			}

			if (viewItem.BoolEvent != null)
			{
				// Every bool event is forced to auto-set to true, whatever the file said.
				viewItem.BoolEvent.AutoSetTo = true;
			}

			if (viewItem.DrugEvent != null)
			{
				if (viewItem.DrugEvent.IsValidAllowReportWithoutValue &&
					viewItem.DrugEvent.AllowReportWithoutValue == false)
				{
					// An explicit false is turned into "not specified" by clearing the validity
					// flag, so the attribute is dropped instead of stored as false.
					viewItem.DrugEvent.IsValidAllowReportWithoutValue = false;
				}

				// Remove all except the first value for Infusions
				foreach (var drugAdmin in viewItem.DrugEvent.DrugAdminCol)
				{
					if (drugAdmin.IsInfusion())
					{
						if (drugAdmin.AllowAdjustingCol.Count > 1)
						{
							// For infusions only the first adjust option survives. Example: [A, B,
							// C] becomes [A].
							DoseAdjustEnum value = drugAdmin.AllowAdjustingCol[0];
							drugAdmin.AllowAdjustingCol.Clear();
							drugAdmin.AllowAdjustingCol.Add(value);
						}
					}
				}
			}
		}

		private static void ValidateInstructorProperties(InstructorPropertiesType ipt)
		{
			// Since ShowOnceInView overrides Count, we have to remove it because ShowOnceInView
			//  is false by default, and therefor we should show only Count times.
			if (ipt.IsValidShowOnceInView && ipt.ShowOnceInView)
			{
				// Clearing the Count validity flag leaves ShowOnceInView as the only rule when it
				// is set to true.
				ipt.IsValidCount = false;
			}
		}

		// Return true if the col contains at least one IResponseType
		private static bool ValidateResponseList<
					R>(Zalrevel.ScenarioFile.XmlObjectCollection<R> col)
					where R : LiquidTechnologies.Runtime.XmlObjectBase, new() // IResponseType
		{
			bool isValid = false;
			foreach (R rsp in col)
			{
				// Any element makes the list count as valid, regardless of what ValidateResponse
				// changes in it. Callers use false to null out an empty group.
				isValid = true;

				ValidateResponse((rsp as IResponseType));
			}

			return isValid;	
		}

		/// <summary>
		/// Fixes individual responses by type: vocal sounds, built-in single values, and single
		/// values that target user-defined variables.
		/// </summary>
		private static void ValidateResponse(IResponseType iresponse)
		{
			var tws = iresponse as VocalSoundResponseType;
			if (tws != null)
			{
 				// VocalSoundResponseType
				if (!tws.IsValidFileName)
				{
					// An invalid file name is replaced with an empty string, so the property holds
					// a defined value.
					tws.FileName = "";
				}
			}


			/* SANITY: Used to clean the possible lung sound weirdness. */
			var singleValueResponse = iresponse as SingleValueResponseType;
			if (singleValueResponse != null)
			{
				// Ids with the built-in response prefix receive value fixes; any other id is
				// treated as the name of a user-defined variable in the else branch.
				if (singleValueResponse.Id.StartsWith(IdPrefix.ZalrevelResponse))
				{
					//
					// EditorVersion 1.0.4687
					//
					if (IsLoadingScenario && 
						editorVersion.Major == 1 && editorVersion.Minor == 0 && editorVersion.Build <= 4687)
					{
						// Applies only while loading files from editor 1.0 with build 4687 or
						// lower.
						if (singleValueResponse.IdEnum() == AllResponsesEnum.RightHemothorax ||
							singleValueResponse.IdEnum() == AllResponsesEnum.LeftHemothorax)
						{
							// NOTE: There was a '4' in the file, sometimes both places, otherwise '3'
							if (singleValueResponse.NewValue == "4" ||
								singleValueResponse.NewValue == "3")
							{
								// Order matters. "4" or "3" becomes "50" first, and only then does
								// "0" become "4", so a converted "0" is not turned into "50" as
								// well. Example: "3" gives "50", and "0" gives "4".
								singleValueResponse.NewValue = "50";
							}
							
							if (singleValueResponse.NewValue == "0")
							{
								singleValueResponse.NewValue = "4";
							}
						}
					}


					// For the breath sound playback ids listed here, a NormalStridor value is
					// replaced by NormalClear. All other ids are left unchanged.
					AllResponsesEnum	ae = singleValueResponse.IdEnum();
					switch (ae)
					{
						case AllResponsesEnum.CORE_RightAnteriorBreathSoundPlayback:
						case AllResponsesEnum.CORE_RightLateralBreathSoundPlayback:
						case AllResponsesEnum.CORE_LeftAnteriorBreathSoundPlayback:
						case AllResponsesEnum.CORE_LeftLateralBreathSoundPlayback:
						case AllResponsesEnum.CORE_RightPosteriorBreathSoundPlayback:
						case AllResponsesEnum.CORE_RightPosteriorApexBreathSoundPlayback:
						case AllResponsesEnum.CORE_LeftPosteriorBreathSoundPlayback:
						case AllResponsesEnum.CORE_LeftPosteriorApexBreathSoundPlayback:
						case AllResponsesEnum.CORE_RightMidAxillaryBreathSoundPlayback:
						case AllResponsesEnum.CORE_LeftMidAxillaryBreathSoundPlayback:
						case AllResponsesEnum.CORE_TracheaBreathSoundPlayback:
							{
								if (singleValueResponse.NewValue.Equals(LungSoundEnumToString(LungSoundEnum.NormalStridor)))
								{
									singleValueResponse.NewValue = LungSoundEnumToString(LungSoundEnum.NormalClear);
								}
							}
						break;

						default:
						break;
					}
				}
				// Fix the EntryResponse SVR's SetType to be properly initialized for the UserDefinedVariables
				else
				{
					// Fix illegal operations with respect to the Variable in question (Type)
					foreach (var v in Globals.Shell.GetScenario().UserDefinedVariables)
					{
						// Reads variables from the scenario returned by
						// Globals.Shell.GetScenario(), not from a parameter. Only a variable whose
						// name equals the response id is checked.
						if ((v.Name != null) && v.Name.PrimitiveValue == singleValueResponse.Id)
						{
							if (!DataModelHelpers.IsValidOperationByType(v.Type, singleValueResponse.SetType))
							{
								// Illegal operation, we need to fix it to the correct default value for the given type
								var defaultVal = DataModelHelpers.GetDefaultOperationByType(v.Type);
								// If the set operation is not allowed for the variable's type, the
								// type's default operation replaces it.
								if (singleValueResponse.SetType != defaultVal)
								{
									singleValueResponse.SetType = defaultVal;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Validates one execution element. It cleans entry and exit responses, updates the
		/// bleeding flags, then checks conditions. isHandler and scenarioFileVersion are only
		/// passed through to ValidateCondition.
		/// </summary>
		private static void ValidateExecutionElement(
												ExecutionElementType				executionElement,
												Dictionary<string, VariableDefinitionType>	userDefinedVariableMap,
												ref bool							lowerPortBleeding,
												ref bool							upperPortBleeding,
												bool								isHandler = false, // is this EE for an Handler?
												uint scenarioFileVersion = 0)
		{
			if (executionElement.Description == null)
			{
				// A missing description becomes an empty translatable string.
				executionElement.Description = Localization.CreateDefaultTranslatableStringType("");
			}


			// EntryResponses
			foreach (ResponseGroupType rgt in new ResponseGroupType[] { executionElement.EntryResponse, 
																		executionElement.ExitResponse })
			{
				// Entry and exit groups get the same treatment. A null group or null Responses is
				// skipped.
				if (rgt != null)
				{
					if (rgt.Responses != null)
					{
						ResponsesType rsp = rgt.Responses;

						if (rsp.CommentResponses != null)
						{
							if (!ValidateResponseList(rsp.CommentResponses.CommentResponseCol))
							{
								rsp.CommentResponses = null;
							}
						}

						if (rsp.EventResponses != null)
						{
							if (!ValidateResponseList(rsp.EventResponses.EventResponseCol))
							{
								rsp.EventResponses = null;
							}
						}

						if (rsp.HandlerResponse != null)
						{
							// Handler and trend groups are kept even when empty if StopAllOther is
							// set, since the flag carries meaning by itself.
							if (!ValidateResponseList(rsp.HandlerResponse.HandlerCol) && !rsp.HandlerResponse.StopAllOther)
							{
								rsp.HandlerResponse = null;
							}
						}

						if (rsp.InstructorFeedbackResponses != null)
						{
							if (!ValidateResponseList(rsp.InstructorFeedbackResponses.InstructorFeedbackResponseCol))
							{
								rsp.InstructorFeedbackResponses = null;
							}
						}

						if (rsp.MediaResponses != null)
						{
							if (!ValidateResponseList(rsp.MediaResponses.MediaResponseCol))
							{
								rsp.MediaResponses = null;
							}
						}

						if (rsp.SingleValueResponses != null)
						{
							// Iterates backwards so that RemoveAt does not shift indices still to
							// be visited. Example: with "NaN" at 0 and 2, index 2 is removed first
							// and index 0 stays valid.
							for (int i = (int)rsp.SingleValueResponses.SingleValueResponseCol.Count - 1; i >= 0; i--)
							{
								if (rsp.SingleValueResponses.SingleValueResponseCol[i].NewValue == "NaN")
								{
									rsp.SingleValueResponses.SingleValueResponseCol.RemoveAt(i);
								}
							}
							if (rsp.SingleValueResponses.SingleValueResponseCol.Count == 0)
							{
								rsp.SingleValueResponses = null;
							}
						}

						if (rsp.SingleValueResponses != null)
						{
							if (!ValidateResponseList(rsp.SingleValueResponses.SingleValueResponseCol))
							{
								rsp.SingleValueResponses = null;
							}
						}

						// Scans the remaining single values once to find indices and flags, then
						// reorders or fixes them. Besides the reordering, the scan sets the shared
						// bleeding flags.
						if (rsp.SingleValueResponses != null)
						{
							// the ResponseManager requires some of the responses to be in a certain order for it to
							// act properly (when animating the patient), so we sort them out here
							int heartRateIndex = -1;
							int heartRateIntensityIndex = -1;
							bool isNormalSinusRhythm = false;
							bool isPacer = false;
							int pulseIndex = -1;
							bool containsMultipleSmartCompression = false;
							int smartCompressionIndex = -1;

							for (int i = 0; i < rsp.SingleValueResponses.SingleValueResponseCol.Count; i++)
							{
								switch (rsp.SingleValueResponses.SingleValueResponseCol[i].IdEnum())
								{
									case AllResponsesEnum.BasicHeartRate:
										heartRateIndex = i;
										break;
									case AllResponsesEnum.OutputIntensity:
										heartRateIntensityIndex = i;
										break;
									case AllResponsesEnum.BasicRhythmType:
										if (rsp.SingleValueResponses.SingleValueResponseCol[i].NewValue ==
												BasicRhythmEnumToString(BasicRhythmEnum.NormalSinusRhythmInSinus))
										{
											isNormalSinusRhythm = true;
										}
										break;
									case AllResponsesEnum.CORE_OverwriteHeartArrhythmia:
										// The pacer flag depends only on this literal value of
										// CORE_OverwriteHeartArrhythmia.
										if (rsp.SingleValueResponses.SingleValueResponseCol[i].NewValue == "3")
										{
											isPacer = true;
										}
										break;
									case AllResponsesEnum.BasicPulse:
										pulseIndex = i;
										break;
									case AllResponsesEnum.SmartCompressionEnabled:
										// The first SmartCompressionEnabled index is kept; any
										// later occurrence only sets the duplicate flag.
										if (smartCompressionIndex == -1)
										{
											smartCompressionIndex = i;
										}
										else
										{
											containsMultipleSmartCompression = true;
										}
										break;
									case AllResponsesEnum.CORE_IsLeftLegBleeding:
										if (rsp.SingleValueResponses.SingleValueResponseCol[i].NewValue == Tools.ToUnifiedFormat(true))
										{
											lowerPortBleeding = true;
										}
										break;
									case AllResponsesEnum.CORE_IsHeadBleeding: // upper port
										if (rsp.SingleValueResponses.SingleValueResponseCol[i].NewValue == Tools.ToUnifiedFormat(true))
										{
											upperPortBleeding = true;
										}
										break;

									default:
										break;
								}
							}

							// HeartRate must be before HeartRateIntensity						
							if (heartRateIndex != -1 && heartRateIntensityIndex != -1 && heartRateIndex > heartRateIntensityIndex)
							{
								// Swaps the two entries only when heart rate comes after
								// intensity. Example: rate at 3 and intensity at 1 end up at 1 and
								// 3. No other index is affected.
								SingleValueResponseType tmpResponse = rsp.SingleValueResponses.SingleValueResponseCol[heartRateIndex];
								rsp.SingleValueResponses.SingleValueResponseCol[heartRateIndex] =
									rsp.SingleValueResponses.SingleValueResponseCol[heartRateIntensityIndex];
								rsp.SingleValueResponses.SingleValueResponseCol[heartRateIntensityIndex] = tmpResponse;
							}

							// If Normal Sinus Rhythm and pacing is on, HeartRate won't be 0 (which is a legal value)
							// since Intelligent Pacing will activate from 0 and up
							//
							int heartRate;
							// The value raised is the BasicPulse response. It changes only with a
							// normal sinus rhythm, the pacer flag, and a value that parses as an
							// integer below 10. Example: "0" becomes "10", while "12" or "abc"
							// stay unchanged.
							if ((isNormalSinusRhythm && isPacer) && 
								(pulseIndex != -1) && int.TryParse(rsp.SingleValueResponses.SingleValueResponseCol[pulseIndex].NewValue, out heartRate) &&
								heartRate < 10)
							{
								rsp.SingleValueResponses.SingleValueResponseCol[pulseIndex].NewValue = 10.ToString();
							}

							// remove duplicate SmartCompressionEnabled
							if (containsMultipleSmartCompression)
							{
								// Removes the first SmartCompressionEnabled found, leaving the
								// later copies. The swap above never moves it, so its index is
								// still correct.
								rsp.SingleValueResponses.SingleValueResponseCol.RemoveAt(smartCompressionIndex);
							}
						}

						if (rsp.TimerVariableResponses != null)
						{
							if (!ValidateResponseList(rsp.TimerVariableResponses.TimerVariableResponseCol))
							{
								rsp.TimerVariableResponses = null;
							}
						}


						if (rsp.TrendResponse != null)
						{
							if (!ValidateResponseList(rsp.TrendResponse.TrendCol) && !rsp.TrendResponse.StopAllOther)
							{
								rsp.TrendResponse = null;
							}
						}

						if (rsp.UserDefinedVariableResponses != null)
						{
							if (!ValidateResponseList(rsp.UserDefinedVariableResponses.SingleValueResponseCol))
							{
								// Disable the whole response group since it must contain *at least* one member
								rsp.UserDefinedVariableResponses = null;
							}
						}

						if (rsp.VocalSoundResponses != null)
						{
							if (!ValidateResponseList(rsp.VocalSoundResponses.VocalSoundResponseCol))
							{
								rsp.VocalSoundResponses = null;
							}
						}

					}
				}
			}


			// Conditions
			if (executionElement.Conditions != null)
			{
				if (executionElement.Conditions.ConditionCol.Count == 0)
				{
					executionElement.Conditions = null;
				}
				else
				{
					// Root conditions with no concrete condition type are queued for removal.
					// Their subtrees are still walked by ForEach first.
					var	nonValidRootConditions = new HashSet<AnyConditionType>();
					foreach (var c in executionElement.Conditions.ConditionCol)
					{
						if (c.ConditionType() == null)
						{
							nonValidRootConditions.Add(c);
						}

						// ForEach visits the root and its nested conditions and reports which one
						// is the root.
						c.ForEach((condition, isRoot) =>
						{
							ValidateCondition(condition, userDefinedVariableMap, isHandler, isRoot, scenarioFileVersion);
						}, true);
					}

					foreach (var c in nonValidRootConditions)
					{
						// Removal happens after the loop so the collection is not changed during
						// enumeration. Conditions becomes null as soon as the last entry is gone.
						executionElement.Conditions.ConditionCol.Remove(c);

						if (executionElement.Conditions.ConditionCol.Count == 0)
						{
							executionElement.Conditions = null;
						}
					}
				}
			}

			if (executionElement.StorageId == 1)
			{
				if (executionElement.EntryResponse != null &&
				executionElement.EntryResponse.Trend != null)
				{
					// For an element with StorageId 1, an entry trend with zero duration is
					// dropped.
					if (executionElement.EntryResponse.Trend.Duration_Seconds == 0)
					{
						executionElement.EntryResponse.Trend = null;
					}
				}
			}
		}


		// scenarioFileVersion = 0 = bad version or nonvalid Id
		private static void ValidateCondition(
													AnyConditionType		anyCondition,
													Dictionary<string, VariableDefinitionType>	userDefinedVariableMap,
													bool					isHandler, // Is this Condition part of an EE for an Handler?
													bool					isRoot,	// Is the Condition the RootCondition in the expression?
													uint					scenarioFileVersion)
		{
			// Fixes a single condition node by its concrete type. Timeout, simple and drug
			// conditions each get their own checks, and a node may match more than one.
			var	condition = anyCondition.ConditionType();

			// Fix backwards compatible scenarios where the handlers was given erroneous values
			// NOTE: We cannot set (some of) the 'Next' (Exec Element) properties for Handlers. The Player (and its multithreaded design)
			// cannot handle this.
			if (isHandler && scenarioFileVersion < 2)
			{
				// Only for handlers from files with version below 2, where 0 also covers an
				// invalid version. A next element id of 1 is reset to 0.
				if (condition != null && condition.NextExecutionElementStorageId == 1)
				{
					condition.NextExecutionElementStorageId = 0;
				}
			}

			// TimeoutCondition
			var timeoutCondition = condition as TimeoutConditionType;
			if (timeoutCondition != null)
			{
				if (!timeoutCondition.IsValidTimerId)
				{
					// An invalid TimerId becomes an empty string, so the relative-timer check
					// below throws for it.
					timeoutCondition.TimerId = "";
				}
				if (timeoutCondition.TypeOfTimeout == TimeoutEnum.RELATIVE_TIMER)
				{
					if (String.IsNullOrWhiteSpace(timeoutCondition.TimerId))
					{
						// This exception propagates out of Validate and stops validation.
						throw new Exception("TimeoutConditionType.TimerId was not valid eventhough TypeOfTimeout was RELATIVE_TIMER");
					}
				}


				// Set the TestOperator according to the type
				/*
				 * TimeoutOperatorEnum
				 * < 
				 * == (default)
				 */
				if (!timeoutCondition.IsValidTestOperator)
				{
					if (timeoutCondition.TypeOfTimeout == TimeoutEnum.MinimumTimesStimulated ||
						timeoutCondition.TypeOfTimeout == TimeoutEnum.MinimumTimesTriggered ||
						timeoutCondition.TypeOfTimeout == TimeoutEnum.MinimumUpTime ||
						timeoutCondition.TypeOfTimeout == TimeoutEnum.MinimumDownTime)
					{
						// Minimum-count and minimum-time timeouts default to MinThan when no
						// operator is given.
						timeoutCondition.TestOperator = TimeoutOperatorEnum.MinThan;
					}
					// SANITY: RelativeTimer < 13: Allow the case TimerId not existing in the mapped list so that
					// we dont crash for the HmiLog
					else if (timeoutCondition.IsValidTimerId &&
						!String.IsNullOrEmpty(timeoutCondition.TimerId) &&
						userDefinedVariableMap.ContainsKey(timeoutCondition.TimerId) )
					{
						// Otherwise the operator is derived from the referenced variable: TIME
						// variables get MinThan, other types Equal. If the timer id is not a known
						// variable name, the operator stays unset and nothing throws.
						var	variable = userDefinedVariableMap[timeoutCondition.TimerId];
						timeoutCondition.TestOperator = variable.Type == VariableTypeEnum.TIME ? TimeoutOperatorEnum.MinThan : TimeoutOperatorEnum.Equal;
					}
				}
			}


			// SimpleConditionType
			var sct = condition as ISimpleConditionType;
			if (sct != null)
			{
				// Only the three timed TrueWhen modes keep a timeout; all other modes have a
				// nonzero timeout reset to 0.
				if (sct.TrueWhen == TrueWhenEnum.AfterTimeout ||
					sct.TrueWhen == TrueWhenEnum.AfterRevokeOrTimeout ||
					sct.TrueWhen == TrueWhenEnum.BeforeDelayElapses)
				{
					if (!sct.IsValidTimeout_Seconds)
					{
						sct.Timeout_Seconds = 0;
					}
				}
				else
				{
					if (sct.IsValidTimeout_Seconds && sct.Timeout_Seconds != 0)
					{
						sct.Timeout_Seconds = 0;
					}
				}

				// WhileFalse also gets a default TypeOfTimeout of Duration, though the block above
				// resets its timeout seconds.
				if (sct.TrueWhen == TrueWhenEnum.AfterTimeout ||
					 sct.TrueWhen == TrueWhenEnum.AfterRevokeOrTimeout ||
					 sct.TrueWhen == TrueWhenEnum.BeforeDelayElapses ||
					 sct.TrueWhen == TrueWhenEnum.WhileFalse)
				{
					if (!sct.IsValidTypeOfTimeout)
					{
						sct.TypeOfTimeout = TimeoutEnum.Duration;
					}
				}
				else
				{
					if (sct.IsValidTypeOfTimeout)
					{
						// AfterCompletion: Has no Type     
						sct.IsValidTypeOfTimeout = false;
					}
				}


				// A relative timer requires a non-blank TimerId; for any other timeout type the
				// TimerId is marked not valid.
				if (sct.IsValidTypeOfTimeout && sct.TypeOfTimeout == TimeoutEnum.RELATIVE_TIMER)
				{
					if (!sct.IsValidTimerId || String.IsNullOrWhiteSpace(sct.TimerId))
					{
						throw new Exception("ISimpleConditionType.TimerId was not valid eventhough TypeOfTimeout was RELATIVE_TIMER");
					}
				}
				else
				{
					if (sct.IsValidTimerId)
					{
						sct.IsValidTimerId = false;
					}
				}
			}


			var drugCondition = condition as DrugConditionType;
			if (drugCondition != null)
			{
				if (drugCondition.IsValidRouteEnumId)
				{
					// A blank route id is treated as no route by clearing its validity flag.
					if (String.IsNullOrWhiteSpace(drugCondition.RouteEnumId))
					{
						drugCondition.IsValidRouteEnumId = false;
					}
				}
			}
		}
	}
}
