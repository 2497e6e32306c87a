/*
 * Wraps the loaded scenario file tree held in scenarioFile with lookups, settings flags and
 * traversals. Event views hold categories of view items on one side and frames and handlers of
 * execution elements on the other. TraverseViewItems and TraverseExecutionElements walk these and
 * feed callbacks, and the element traversals also null out empty frame and handler containers as
 * they go. Drug concentrations and aliases live in per-scenario caches (DrugConcentrationList and
 * UniqueAliasesPerPhase), and the Synchronize methods reconcile those caches with the tree so that
 * matching items carry one value. LoadHandler is a static entry that unzips an archive and parses
 * its scenario XML into a given Scenario.
 */
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UsageEnum = Zalrevel.ScenarioFileLib.Enumerations.UsageEnum;

namespace SimDesigner.DataModels
{

	public partial class Scenario
	{
		#region Event args

		/// <summary>
		/// Carries a VariableDefinitionType as the payload of an event; Message stays settable
		/// after construction.
		/// </summary>
		public class VariableDefinitionTypeEventArgs : EventArgs
		{
			public VariableDefinitionTypeEventArgs(VariableDefinitionType messageData)
			{
				Message = messageData;
			}
			public VariableDefinitionType Message { get; set; }
		}

		/// <summary>
		/// Same wrapper shape, for an InputDialogType payload.
		/// </summary>
		public class InputDialogTypeEventArgs : EventArgs
		{
			public InputDialogTypeEventArgs(InputDialogType messageData)
			{
				Message = messageData;
			}
			public InputDialogType Message { get; set; }
		}

		#endregion

		/// <summary>
		/// Shared by all Scenario instances; its StorageId is the key that
		/// HasOldPerfusionStopHandler and RemoveOldPerfusionStopHandler compare execution elements
		/// against.
		/// </summary>
		static Zalrevel.ScenarioFileLib.ExecutionElementType perfusionStopHandler = null;
		static private readonly string GradeFileName = "CommentScale.txt";
		static private readonly string SoundPresetsFileName = "SoundPresets.xml";
		static private readonly string MonitorParametersFileName = "MonitorParameters.xml";

		#region  ScenarioFile

		/// <summary>
		/// Depth-first search over views, categories and view item groups that returns a new
		/// ViewItem wrapper around the first item whose EventId matches. Returns null when nothing
		/// matches or the file has no event views, and views without categories are skipped.
		/// Composite items are searched one level down only: their direct children are compared,
		/// but the children of a nested composite are not.
		/// </summary>
		public ViewItem GetEvent(string eventId)
		{
			if (scenarioFile.EventViews == null) {  return null; }
			
			//foreach view events find event with this id
			foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
			{
				if (eventView.Categories != null)
				{
					foreach (var category in eventView.Categories.CategoryCol)
					{
						foreach (var viewItems in category.ViewItemsCol)
						{
							foreach (var viewItem in viewItems.ViewItemCol)
							{
								var id = viewItem.EventId();
								if (eventId == id)
									return new ViewItem(viewItem);

								if (viewItem.IsComposite() == true)
								{
									foreach (AnyViewItemType compViewItem in viewItem.CompositeViewItem.ViewItems.ViewItemCol)
									{
										if (compViewItem.EventId() == eventId)
											return new ViewItem(compViewItem);
									}
								}
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Builds the list afresh on every read. Only top-level view items are checked, not
		/// children of composite items, and only value events with a valid media file name count.
		/// Distinct drops repeats, so two items using the same file yield one entry; a file without
		/// event views gives an empty sequence.
		/// </summary>
		public IEnumerable<string> EventMediasInUse
		{
			get
			{
				var mediaList = new List<string>();

				if (scenarioFile.EventViews == null) { return mediaList; }

				foreach (var eventView in scenarioFile.EventViews.EventViewCol)
				{
					if (eventView.Categories != null)
					{
						foreach (var category in eventView.Categories.CategoryCol)
						{
							foreach (var viewItems in category.ViewItemsCol)
							{
								foreach (var viewItem in viewItems.ViewItemCol)
								{
									var valueEvent = viewItem.ValueEvent();
									if (valueEvent != null && valueEvent.IsValidMediaFileName)
									{
										mediaList.Add(valueEvent.MediaFileName);
									}
								}
							}
						}
					}
				}

				return mediaList.Distinct();
			}
		}

		/// <summary>
		/// A file without this element reads as false. The setter skips the write when the stored
		/// value already equals the new one.
		/// </summary>
		public bool UseNewPulseLogic
		{
			get
			{
				if (scenarioFile.IsValidUseNewPulseLogic)
				{
					return scenarioFile.UseNewPulseLogic;
				}
				return false;
			}
			set
			{
				if (scenarioFile.UseNewPulseLogic == value)
				{
					return;
				}
				scenarioFile.UseNewPulseLogic = value;
			}
		}

		/// <summary>
		/// Unlike the other flags, a missing element reads as true, per the comment below; the
		/// setter writes only on change.
		/// </summary>
		public bool HasPerfusionStop
		{
			get
			{
				if (scenarioFile.IsValidAutoPerfusionHandling == false)
				{
					// True is the oldest version of scenarios
					return true;
				}
				return scenarioFile.AutoPerfusionHandling;
			}
			set
			{
				if (scenarioFile.AutoPerfusionHandling == value)
				{
					return;
				}
				scenarioFile.AutoPerfusionHandling = value;

			}
		}

		/// <summary>
		/// A missing element reads as false; the setter writes only on change.
		/// </summary>
		public bool UsingStrictLegacyConversion
		{
			get
			{
				if (scenarioFile.IsValidUsingStrictLegacyConversion)
				{
					return scenarioFile.UsingStrictLegacyConversion;
				}
				return false;
			}
			set
			{
				if (scenarioFile.UsingStrictLegacyConversion == value)
				{
					return;
				}
				scenarioFile.UsingStrictLegacyConversion = value;
			}
		}

		/// <summary>
		/// Scans every execution element of every file-level handler and stops at the first whose
		/// StorageId equals the shared perfusionStopHandler's; returns false when the file has no
		/// handlers.
		/// </summary>
		public bool HasOldPerfusionStopHandler
		{
			get
			{
				if (scenarioFile.Handlers == null) { return false; }

				foreach (var handlers in scenarioFile.Handlers.HandlerCol)
				{
					foreach (var executionElementType in handlers.ExecutionElementCol)
					{
						//find storageId in the list
						if (executionElementType.StorageId == perfusionStopHandler.StorageId)
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Runs in three passes: drop matching elements from each handler, drop handlers left
		/// empty, then drop the Handlers container when no handler is left. Removals are gathered
		/// into lists first so that no collection is changed while it is being enumerated. Expects
		/// scenarioFile.Handlers to be non-null, which HasOldPerfusionStopHandler returning true
		/// implies.
		/// </summary>
		public void RemoveOldPerfusionStopHandler()
		{
			List<Zalrevel.ScenarioFileLib.HandlerExecutionElementsType> HandlersToRemove = new List<Zalrevel.ScenarioFileLib.HandlerExecutionElementsType>();
			foreach (var handlers in scenarioFile.Handlers.HandlerCol)
			{
				List<Zalrevel.ScenarioFileLib.ExecutionElementType> executionElementsToRemove = new List<Zalrevel.ScenarioFileLib.ExecutionElementType>();
				foreach (var executionElementType in handlers.ExecutionElementCol)
				{
					//find storageId in the list
					if (executionElementType.StorageId == perfusionStopHandler.StorageId)
					{
						executionElementsToRemove.Add(executionElementType);
					}
				}

				// Remove all found executionElementTypes
				foreach (var delete in executionElementsToRemove)
				{
					handlers.ExecutionElementCol.Remove(delete);
				}



				// If no executionElementTypes are left in the handler, remove the handler itself
				if (handlers.ExecutionElementCol.Count == 0)
				{
					HandlersToRemove.Add(handlers);
				}
			}

			// Remove all empty handlers
			foreach (var handler in HandlersToRemove)
			{
				scenarioFile.Handlers.HandlerCol.Remove(handler);

			}
			// remove the empty handlers collection as well
			if (scenarioFile.Handlers.HandlerCol.Count == 0)
			{
				scenarioFile.Handlers = null;
			}
		}

		/// <summary>
		/// Sets scenario.SimstoreScenario before any I/O, so the flag stays set even when loading
		/// then fails. The archive is unzipped into the HandlerEditor root folder, and the scenario
		/// XML is read back from there under a name chosen by that flag. Any unzip or read failure,
		/// including an empty string from the encrypted read, returns Result.IOError without
		/// parsing anything into ScenarioFile.
		/// </summary>
		static public Result LoadHandler(string fileName, Stream fileStream, ref Scenario scenario)
		{
			//check if this file is Sim-Store scenario
			scenario.SimstoreScenario = Simbox.Client.SimboxManager.IsSimStoreScenario(fileName);

			string scenarioFilePath = scenario.SimstoreScenario ? "scenario.xml.cy8" : "scenario.xml";

			Stream scenarioStream = new MemoryStream();

			if (Storage.UnzipScenario(fileStream, RootFolder.HandlerEditor, scenario.SimstoreScenario) != Result.Ok)
			{
				return Result.IOError;
			}

			// Sim-Store archives hold an encrypted file read back as an XML string; other archives
			// are read into the memory stream and parsed from it.
			if (scenario.SimstoreScenario)
			{
				string scenarioXml = Storage.ReadEncryptedFileAsXMLString(scenarioFilePath, "", "", RootFolder.HandlerEditor);
				if (string.IsNullOrEmpty(scenarioXml))
				{
					return Result.IOError;
				}
				scenario.ScenarioFile.FromXml(scenarioXml);
			}
			else
			{
				if (Storage.ReadFile(scenarioFilePath, ref scenarioStream, RootFolder.HandlerEditor) != Result.Ok)
				{
					return Result.IOError;
				}
				scenario.ScenarioFile.FromXmlStream(scenarioStream);
			}

			return Result.Ok;
		}

		/// <summary>
		/// A missing element reads as false; the setter writes only on change.
		/// </summary>
		public bool HasAutoAirwayHandling
		{
			get
			{
				if (scenarioFile.IsValidAutoAirwayHandling == false)
				{
					return false;
				}
				return scenarioFile.AutoAirwayHandling;
			}
			set
			{
				if (scenarioFile.AutoAirwayHandling == value)
				{
					return;
				}
				scenarioFile.AutoAirwayHandling = value;
			}
		}

		/// <summary>
		/// This and the next two properties expose the UsageEnum value as three booleans. This one
		/// is true only for a present element set to Yes.
		/// </summary>
		public bool UseVocalSoundLogic
		{
			get
			{
				if (scenarioFile.IsValidUseVocalSoundLogic)
				{
					if (scenarioFile.UseVocalSoundLogic == UsageEnum.Yes)
					{
						return true;
					}
				}

				return false;
			}
			// Setting false never writes anything, so turning this off happens only by setting one
			// of the sibling properties to true. Setting true writes Yes unless the element
			// already reads as Yes.
			set
			{
				bool current = false;
				if (scenarioFile.IsValidUseVocalSoundLogic)
				{
					if (scenarioFile.UseVocalSoundLogic == UsageEnum.Yes)
					{
						current = true;
					}
				}

				if (current == value)
				{
					return;
				}

				if(value == true)
				{
					scenarioFile.UseVocalSoundLogic = UsageEnum.Yes;
				}
			}
		}

		/// <summary>
		/// True only for a present element set to No; the setter mirrors UseVocalSoundLogic with No
		/// in place of Yes.
		/// </summary>
		public bool DontUseVocalSoundLogic
		{
			get
			{
				if (scenarioFile.IsValidUseVocalSoundLogic)
				{
					if (scenarioFile.UseVocalSoundLogic == UsageEnum.No)
					{
						return true;
					}
				}

				return false;
			}
			set
			{
				bool current = false;
				if (scenarioFile.IsValidUseVocalSoundLogic)
				{
					if (scenarioFile.UseVocalSoundLogic == UsageEnum.No)
					{
						current = true;
					}
				}

				if (current == value)
				{
					return;
				}

				if (value == true)
				{
					scenarioFile.UseVocalSoundLogic = UsageEnum.No;
				}
			}
		}

		/// <summary>
		/// Reads true both when the element is missing and when it holds Default. So for Yes, No,
		/// Default or a missing element, exactly one of the three properties reads true.
		/// </summary>
		public bool LetProfileDecideVocalSoundLogic
		{
			get
			{
				if (scenarioFile.IsValidUseVocalSoundLogic == false)
				{
					return true; // default is true
				}
				if (scenarioFile.UseVocalSoundLogic == UsageEnum.Default)
				{
					return true;
				}

				return false;
			}
			// Setting true stores Default and marks the element absent, so from then on it reads
			// as missing; setting false does nothing.
			set
			{
				if (value == true)
				{
					scenarioFile.UseVocalSoundLogic = UsageEnum.Default;

					// Clean up after other users of the older version of the element.
					scenarioFile.IsValidUseVocalSoundLogic = false;
				}
			}
		}

		#endregion

		public string ScenarioFilePath
		{
			set
			{
				if (scenarioFilePath == value) { return; }

				scenarioFilePath = value;
			}
			get => scenarioFilePath;
		}
		

		/// <summary>
		/// Unions the responses each event view yields for the selector, then applies Distinct to
		/// the combined sequence; T is limited to reference types.
		/// </summary>
		IEnumerable<T> ResponsesInUse<T>(System.Func<ResponsesType, IEnumerable<T>> selector) where T : class
		{
			var resultList = Enumerable.Empty<T>();

			scenarioFile.EventViews.ForEach(ev => { resultList = resultList.Union(ev.FindResponsesInUse<T>(selector)); });

			return resultList.Distinct();
		}

		#region Responses

		/// <summary>
		/// Visits the response groups of every execution element in the frames and handlers of each
		/// event view. An empty Frames or Handlers container is set to null instead of being
		/// visited, so calling this can change the file.
		/// </summary>
		public void UpdateResponses(Action<ResponsesType> updateResponses)
		{
			foreach (var eventView in ScenarioFile.EventViews.EventViewCol)
			{
				if (eventView.Frames != null)
				{
					// Check for empty scenario frame that can happen on CO. Delete the empty element
					if (eventView.Frames.ExecutionElementCol.Count == 0)
					{
						eventView.Frames = null;
					}
					else
					{
						foreach (var executionElement in eventView.Frames.ExecutionElementCol)
						{
							UpdateResponses(executionElement, updateResponses);
						}
					}
				}

				if (eventView.Handlers != null)
				{
					// Check for empty scenario frame that can happen on CO. Delete the empty element
					if (eventView.Handlers.HandlerCol.Count == 0)
					{
						eventView.Handlers = null;
					}
					else
					{
						foreach (HandlerExecutionElementsType handlers in eventView.Handlers.HandlerCol)
						{
							foreach (var executionElement in handlers.ExecutionElementCol)
							{
								UpdateResponses(executionElement, updateResponses);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the Responses of the entry group and then of the exit group to the callback,
		/// skipping either when the group or its Responses is null. The callback may therefore run
		/// zero, one or two times.
		/// </summary>
		public void UpdateResponses(ExecutionElementType executionElement, Action<ResponsesType> updateResponses)
		{
			var responseGroups = new[]
			{
				executionElement.EntryResponse,
				executionElement.ExitResponse
			};
			foreach (var responseGroup in responseGroups)
			{
				if (responseGroup == null) { continue; }
				if (responseGroup.Responses == null) { continue; }

				updateResponses(responseGroup.Responses);
			}
		}
		#endregion

		#region Tree view traversing

		/// <summary>
		/// The phase index counts only event views that have categories, so a view without
		/// categories does not use up an index. Example: views with, without and with categories
		/// get phases 0, none and 1. The same index selects the per-phase alias dictionaries.
		/// </summary>
		public void TraverseViewItems(Action<AnyViewItemType, int /* phase idx */> viewItemAction)
		{
			var phaseIndex = 0;

			foreach (var eventView in ScenarioFile.EventViews.EventViewCol)
			{
				if (eventView.Categories != null)
				{
					foreach (var category in eventView.Categories.CategoryCol)
					{
						foreach (var viewItems in category.ViewItemsCol)
						{
							foreach (var viewItem in viewItems.ViewItemCol)
							{
								viewItemAction(viewItem, phaseIndex);
							}
						}
					}
					phaseIndex++;
				}
			}
		}

		#endregion

		#region Execution elements traversing

		/// <summary>
		/// Calls the callback for frame elements first and then for each handler's elements, view
		/// by view. Like UpdateResponses, it nulls empty Frames and Handlers containers while
		/// walking.
		/// </summary>
		public void TraverseExecutionElements(Action<ExecutionElementType> executionElementAction)
		{
			foreach (var eventView in ScenarioFile.EventViews.EventViewCol)
			{
				if (eventView.Frames != null)
				{
					// Check for empty scenario frame that can happen on CO. Delete the empty element
					if (eventView.Frames.ExecutionElementCol.Count == 0)
					{
						eventView.Frames = null;
					}
					else
					{
						foreach (var executionElement in eventView.Frames.ExecutionElementCol)
						{
							executionElementAction(executionElement);
						}
					}
				}

				if (eventView.Handlers != null)
				{
					// Check for empty scenario frame that can happen on CO. Delete the empty element
					if (eventView.Handlers.HandlerCol.Count == 0)
					{
						eventView.Handlers = null;
					}
					else
					{
						foreach (var handler in eventView.Handlers.HandlerCol)
						{
							foreach (var executionElement in handler.ExecutionElementCol)
							{
								executionElementAction(executionElement);
							}
						}
					}
				}
			}
		}

		#endregion

		#region Condition block traversing

		/// <summary>
		/// Does nothing when the element has no conditions. The isRoot flag from ForEach is
		/// ignored, so every condition it reports is handled alike.
		/// </summary>
		public void TraverseConditions(ExecutionElementType executionElement, Action<AnyConditionType> conditionAction)
		{
			if (executionElement.Conditions != null)
			{
				foreach (AnyConditionType condition in executionElement.Conditions.ConditionCol)
				{
					condition.ForEach((cond, isRoot) =>
					{
						conditionAction(cond);
					});
				}
			}
		}

		#endregion

		#region Drug concentration

		/// <summary>
		/// Makes every drug event administration and drug amount condition that has a concentration
		/// agree on one value per drug id and route. The first value found wins: a value already in
		/// DrugConcentrationList, such as one from SetDrugConcentration, beats the tree; otherwise
		/// the first occurrence in traversal order wins, with view items before execution elements.
		/// Example: the cache holds 5.0 for a drug on route R and a view item has 2.0, so the item
		/// is set to 5.0.
		/// </summary>
		void SynchronizeDrugConcentrations()
		{
			//dictionary: phaseId, single phase dictionary
			var concentrationsInUse = new Dictionary<string, Dictionary<string, double>>();

			// Extract drugIdentifiers from the UI widgetList. V,R
			TraverseViewItems((viewItem, phaseIdx) =>
			{
				if (viewItem.IsDrugEvent())//drug event
				{
					foreach (DrugAdminType drugAdmins in viewItem.DrugEvent.DrugAdminCol)
					{
						if (drugAdmins.Concentration != null)
						{
							if (!DrugConcentrationList.ContainsKey(viewItem.DrugEvent.Id))
							{
								DrugConcentrationList.Add(viewItem.DrugEvent.Id, new Dictionary<string, double>());
							}
							//check if this id and drog already exists in the dict

							if (DrugConcentrationList[viewItem.DrugEvent.Id].ContainsKey(drugAdmins.RouteEnumId))
							{
								drugAdmins.Concentration.ConcentrationValue = DrugConcentrationList[viewItem.DrugEvent.Id][drugAdmins.RouteEnumId];
							}
							else
							{
								DrugConcentrationList[viewItem.DrugEvent.Id][drugAdmins.RouteEnumId] = drugAdmins.Concentration.ConcentrationValue;
							}

							//build another concentrations in use
							if (!concentrationsInUse.ContainsKey(viewItem.DrugEvent.Id))
							{
								concentrationsInUse.Add(viewItem.DrugEvent.Id, new Dictionary<string, double>());
							}
							concentrationsInUse[viewItem.DrugEvent.Id][drugAdmins.RouteEnumId] = drugAdmins.Concentration.ConcentrationValue;
						}
					}
				}
			});

			// Extract drugIdentifiers from the backend scenario elements. V,R
			TraverseExecutionElements((executionElement) =>
			{
				// Applies the same keep-first rule, keyed by the tested id and route of each drug
				// amount condition.
				TraverseConditions(executionElement, (condition) =>
				{
					if (condition.DrugAmountCondition != null)
					{
						if (condition.DrugAmountCondition.Concentration != null)
						{
							if (!DrugConcentrationList.ContainsKey(condition.DrugAmountCondition.IdToTest))
							{
								DrugConcentrationList.Add(condition.DrugAmountCondition.IdToTest, new Dictionary<string, double>());
							}
							//check if this id and drog already exists in the dict

							if (DrugConcentrationList[condition.DrugAmountCondition.IdToTest].ContainsKey(condition.DrugAmountCondition.RouteEnumId))
							{
								condition.DrugAmountCondition.Concentration.ConcentrationValue = DrugConcentrationList[condition.DrugAmountCondition.IdToTest][condition.DrugAmountCondition.RouteEnumId];
							}
							else
							{
								DrugConcentrationList[condition.DrugAmountCondition.IdToTest][condition.DrugAmountCondition.RouteEnumId] = condition.DrugAmountCondition.Concentration.ConcentrationValue;
							}

							//build another concentrations in use
							if (!concentrationsInUse.ContainsKey(condition.DrugAmountCondition.IdToTest))
							{
								concentrationsInUse.Add(condition.DrugAmountCondition.IdToTest, new Dictionary<string, double>());
							}
							concentrationsInUse[condition.DrugAmountCondition.IdToTest][condition.DrugAmountCondition.RouteEnumId] = condition.DrugAmountCondition.Concentration.ConcentrationValue;
						}
					}
				});

			});

			// Replacing the cache with only the pairs seen in this pass drops the concentrations
			// of drugs no longer used anywhere.
			DrugConcentrationList = concentrationsInUse;
		}

		/// <summary>
		/// Returns NaN for an unknown id or route; because NaN never equals itself, callers must
		/// test for it with double.IsNaN.
		/// </summary>
		public double GetDrugConcentration(string id, string route)
		{
			if (DrugConcentrationList.ContainsKey(id) && DrugConcentrationList[id].ContainsKey(route))
			{
				return DrugConcentrationList[id][route];
			}
			return double.NaN;
		}

		//in drug event and drug amount condition
		public void SetDrugConcentration(string id, string route, double v)
		{
			// Creates the per-drug dictionary on first use.
			if (!DrugConcentrationList.ContainsKey(id))
			{
				DrugConcentrationList.Add(id, new Dictionary<string, double>());
			}
			// Publishes DrugConcentrationChanged only for a new pair or a changed value, so
			// setting 5.0 over a stored 5.0 publishes nothing. The marshal delegate f => f() runs
			// the publication without switching threads.
			if (!DrugConcentrationList[id].ContainsKey(route) || DrugConcentrationList[id][route] != v)
			{
				DrugConcentrationList[id][route] = v;
				Globals.EventAggregator.PublishAsync(new DrugConcentrationChanged(id, route, v), f => f());
			}
		}

		#endregion

		#region Aliases
		/// <summary>
		/// Pass one records each item's non-empty alias in its phase's dictionary. Among items the
		/// comparer treats as equal, the first alias stored wins, and entries already present, such
		/// as ones from SetAlias, are kept. Pass two writes the stored alias back to every item the
		/// comparer matches, so those items end up with one alias.
		/// </summary>
		void SynchronizeAliases()
		{
			TraverseViewItems((viewItem, phaseIdx) =>
			{
				var alias = viewItem.Alias();

				if (string.IsNullOrEmpty(alias) == false)
				{
					var aliases = GetUniqueAliasList(phaseIdx);
					if (aliases.ContainsKey(viewItem) == false) 
						aliases.Add(viewItem, alias);
				}
			});

			// Step 2: Check if existing viewItem is in the list and write it into the scenario
			TraverseViewItems((viewItem, phaseIdx) =>
			{
				var aliases = GetUniqueAliasList(phaseIdx);

				// If the item is in one of the lists
				if (aliases.ContainsKey(viewItem))
				{
					// Check if they are the same
					if (viewItem.Alias() != aliases[viewItem])
					{
						// If they are not, replace
						viewItem.SetAlias(aliases[viewItem]);
					}
				}
			});
		}

		/// <summary>
		/// Grows UniqueAliasesPerPhase on demand so that phaseIdx is always a valid index. Example:
		/// with two lists and phaseIdx 3, two empty dictionaries are added, giving four. Each new
		/// dictionary compares its keys through UniqueAliasListComparer.
		/// </summary>
		Dictionary<AnyViewItemType, string> GetUniqueAliasList(int phaseIdx)
		{
			if (UniqueAliasesPerPhase.Count < phaseIdx + 1)
			{
				while (UniqueAliasesPerPhase.Count < phaseIdx + 1)
				{
					var UniqueAliases = new Dictionary<AnyViewItemType, string>(new Tools.UniqueAliasListComparer());
					UniqueAliasesPerPhase.Add(UniqueAliases);
				}
			}
			return UniqueAliasesPerPhase[phaseIdx] as Dictionary<AnyViewItemType, string>;
		}

		/// <summary>
		/// Stores the alias in the phase's dictionary, overwriting any earlier one, and announces
		/// it through AliasChanged. The view item itself is not changed here; the next
		/// SynchronizeAliases writes the stored alias into matching items.
		/// </summary>
		public void SetAlias(AnyViewItemType target, int phaseIdx, string alias, bool updateScenario)
		{
			GetUniqueAliasList(phaseIdx)[target] = alias;
			Globals.EventAggregator.PublishAsync(new AliasChanged(target, phaseIdx, alias, updateScenario), f => f());
		}

		#endregion
	}
}
