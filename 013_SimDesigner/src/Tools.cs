/*
 * Static helpers for the scenario designer, grouped around a few jobs. It serializes objects to
 * and from XML text, loads embedded resources, and shows error dialogs. It uses reflection to
 * copy, clone and reach properties of Liquid-generated XmlCommonBase types. It scans an
 * EventViewType's frames and handlers for the variables, responses and conditions they reference.
 * It also searches WPF visual trees, formats and converts numbers and units, and merges
 * user-defined variables and external files between two Scenario objects. The one piece of shared
 * state is the allResponseTypes cache, which AllResponseTypes fills on its first read and then
 * keeps. Both merge methods follow the same order: prune unused items from the import, split
 * same-named items into identical ones and conflicts, settle the conflicts, then copy the
 * non-identical items in the chosen direction.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using LiquidTechnologies.Runtime;
using Microsoft.Win32;
using OpenFeature;
using Serilog;
using SimDesigner;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Xml.Linq;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;
using UnifiedTools;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace SimDesigner
{
	public static class Tools
	{
		/// <summary>
		/// Backing list for AllResponseTypes. It stays null until that property is first read, and
		/// is then built once and returned unchanged on every later read.
		/// </summary>
		private static List<AllResponsesEnum> allResponseTypes;

		/// <summary>
		/// Round-trips with FromXml: the object goes through DataContractSerializer into memory,
		/// and the bytes are turned back into a string.
		/// </summary>
		public static string ToXml<T>(T item)
		{
			var serializer = new DataContractSerializer(typeof(T));
			var ms = new MemoryStream();

			serializer.WriteObject(ms, item);
			byte[] json = ms.ToArray();
			ms.Close();

			// WriteObject on a Stream emits UTF-8 encoded XML, so decoding the buffer as UTF-8
			// gives back the exact text the serializer wrote.
			return Encoding.UTF8.GetString(json, 0, json.Length);
		}

		/// <summary>
		/// Inverse of ToXml. The string is re-encoded as UTF-8 and read by a serializer for T, so
		/// the XML must have the root that DataContractSerializer writes for T, otherwise
		/// ReadObject throws.
		/// </summary>
		public static T FromXml<T>(string xml)
		{
			var serializer = new DataContractSerializer(typeof(T));
			var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml));

			var result = serializer.ReadObject(ms);
			ms.Close();

			return (T)result;
		}

		/// <summary>
		/// The path is a manifest resource name (dot-separated and namespace-qualified), not a file
		/// path. GetManifestResourceStream returns null when no resource has that name, and the
		/// caller gets that null.
		/// </summary>
		public static Stream LoadResourceStream(string path)
		{
			var assembly = Assembly.GetExecutingAssembly();
			return assembly.GetManifestResourceStream(path);
		}

		/// <summary>
		/// Returns the whole text of an embedded resource. If the primary name is missing it falls
		/// back to defaultPath. An exception is thrown when the primary is missing and no default
		/// was given, or when the default is missing too.
		/// </summary>
		public static string LoadFromEmbeddedResource(string primaryPath, string defaultPath = null)
		{
			var assembly = Assembly.GetExecutingAssembly();
			var stream = assembly.GetManifestResourceStream(primaryPath);
			
			if (stream == null)
			{
				if (defaultPath == null)
				{
					throw new Exception($"Unable to find resource {primaryPath} and no default path was given.");
				}
				stream = assembly.GetManifestResourceStream(defaultPath);
				if (stream == null)
				{
					throw new Exception($"Unable to find default resource {defaultPath}.");
				}
			}

			// Closing the reader also closes the underlying resource stream, so no separate
			// dispose of stream is needed.
			var sr = new StreamReader(stream);
			var str = sr.ReadToEnd();
			sr.Close();

			return str;
		}

		/// <summary>
		/// Formats a duration by adding the seconds to DateTime's default value and printing
		/// minutes and seconds. For example, 125 gives "2:05" plus the localized seconds suffix.
		/// Hours are not part of the format, so 3725 seconds (1 h 2 min 5 s) also prints "2:05".
		/// </summary>
		public static string SecondsToMinutes(this uint seconds, bool addMinText = true)
		{
			var time = default(DateTime);
			time = time.AddSeconds(seconds);
			return time.ToString("m:ss") + (addMinText ? " " + Resources.Application.Tools_sec : "");
		}

		/// <summary>
		/// Shows only the exception message, with a single OK button, through the application's
		/// message box wrapper.
		/// </summary>
		public static void ReportApplicationException(ApplicationException ex)
		{
			Globals.MessageBox(ex.Message, MessageBoxButton.OK);
		}

		/// <summary>
		/// Opens a modal details dialog showing the caller's message. The full exception text goes
		/// in the expandable details section, and the caption falls back to the localized
		/// "Exception" text when none is passed.
		/// </summary>
		public static void ReportException(Exception ex, string message, string caption = null)
		{
			if (caption == null)
			{
				caption = Resources.Application.Tools_Exception;
			}

			// Strips the Liquid runtime namespace prefix from the exception text, so the type
			// names in the details stay short.
			var viewModel = new DetailedMessageViewModel(caption, message, Resources.Application.Tools_Details, ex.ToString().Replace("LiquidTechnologies.Runtime.Silverlight40.", ""));
			viewModel.IsQuestion = false;
			Globals.WindowManager.ShowDialog(viewModel, null);
		}

		
		/// <summary>
		/// Treats two CategoryItem objects as equal when their EventId matches and hashes on
		/// EventId alone, so Distinct or a HashSet keeps one item per event id.
		/// </summary>
		public class CategoryItemComparer : IEqualityComparer<CategoryItem>
		{
			public bool Equals(CategoryItem x, CategoryItem y)
			{
				return x.EventId == y.EventId;
			}

			public int GetHashCode(CategoryItem x)
			{
				return x.EventId.GetHashCode();
			}

			public CategoryItemComparer() : base()
			{ }
		}

		/// <summary>
		/// A comparer which is meant for removing HR's that do not have a unique alias.
		/// This will make all aliased events unique, but will keep duplicate events (e.g. starting HR)
		/// </summary>
		public class UniqueAliasListComparer : IEqualityComparer<AnyViewItemType>
		{
			/// <summary>
			/// Items that are not drug events compare by event id. Drug events are decided by
			/// HasSameRoutes instead, so two drug entries with the same event id but different
			/// routes stay distinct.
			/// </summary>
			public bool Equals(AnyViewItemType me, AnyViewItemType other)
			{
				if (!me.IsDrugEvent())
					return me.EventId() == other.EventId();

				return me.HasSameRoutes(other);
			}

			/// <summary>
			/// The hash is taken from the event id for every item, drug or not.
			/// </summary>
			public int GetHashCode(AnyViewItemType x)
			{
				return x.EventId().GetHashCode();
			}

			public UniqueAliasListComparer() : base()
			{ }
		}

		/// <summary>
		/// Represents the direction in which when scenarios are merged
		/// </summary>
		public enum MergeDirection
		{
			/// <summary>
			/// Directs changes to be made to the import file
			/// </summary>
			MergeToHandler,
			/// <summary>
			/// Directs changes to be made to the original scenario file
			/// </summary>
			MergeToScenario,
			/// <summary>
			/// Directs changes to be made to both the scenario file and the import file
			/// </summary>
			MergeBoth
		}

		/// <summary>
		/// Signature shared by the unit conversion methods below. The absolute flag tells whether
		/// the value is a reading or a difference, and only matters for scales with an offset, such
		/// as CelsiusToFahrenheit.
		/// </summary>
		public delegate double UnitConverterDelegate(double value, bool absolute);


		/// <summary>
		/// Gets the values of the passed enum type as a collection of enums.
		/// </summary>
		public static List<Enum> GetNames(Type enumType)
		{
			// An enum's public static fields are exactly its named members, so parsing each field
			// name yields every value of the enum as a boxed Enum.
			var names = new List<Enum>();

			foreach (var field in enumType.GetFields(BindingFlags.Static | BindingFlags.Public))
			{
				names.Add((Enum)Enum.Parse(enumType, field.Name, true));
			}

			return names;
		}

		/// <summary>
		/// Generic form of GetNames. T is expected to be an enum type, because Enum.Parse throws
		/// for a non-enum type.
		/// </summary>
		public static List<T> GetNames<T>()
		{
			Type enumType = typeof(T);

			List<T> names = new List<T>();

			foreach (var field in enumType.GetFields(BindingFlags.Static | BindingFlags.Public))
			{
				names.Add((T)Enum.Parse(enumType, field.Name, true));
			}
			return names;
		}

		/// <summary>
		/// Turns a lambda such as () =&gt; Model.Title into the string "Title". Anything other than
		/// a plain member access (a method call, for example) fails with ArgumentException.
		/// </summary>
		public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T>> property)
		{
			var expression = property.Body as System.Linq.Expressions.MemberExpression;

			if (expression != null) { return expression.Member.Name; }
			throw new ArgumentException("Expression is not a lambda expression for a property", "property");
		}

		/// <summary>
		/// Takes in an instance of an object that implements INotifyPropertyChanged.
		/// Assign a property changed that will copy the value from the src to the dest.
		/// Both objects must have a property with the same name for this to work properly.
		/// </summary>
		public static void LinkAllPropertiesWithSameName(object dst, INotifyPropertyChanged src)
		{
			// Hooks a handler on src that mirrors each changed property into dst by name, using
			// reflection on every change. The handler is never detached here, so src holds a
			// reference to dst for as long as the subscription lives.
			src.PropertyChanged += (s, e) =>
			{
				var prop = dst.GetType().GetProperty(e.PropertyName);

				// Properties that dst does not declare are ignored, so dst only needs the subset
				// of names it cares about.
				if (prop == null)
					return;

				var val = s.GetType().GetProperty(e.PropertyName).GetValue(s, null);
				prop.SetValue(dst, val, null);
			};
		}

		/// <summary>
		/// A function to get the distance between two points.
		/// </summary>
		public static double Distance(Point a, Point b)
		{
			// Plain Euclidean distance. For (0,0) and (3,4), x=3 and y=4, so the result is
			// sqrt(9+16)=5.
			var x = b.X - a.X;
			var y = b.Y - a.Y;
			return Math.Sqrt(x*x + y*y);
		}

		/// <summary>
		/// Copies the choice type of the src to the choice type dst.
		/// Used primarily as a way to programmatically switch view items.
		/// Note that this deep copies the choice_selected type and does not keep references to the same object.
		/// </summary>
		public static void CopyChoiceType(XmlCommonBase src, XmlCommonBase dst)
		{
			// Liquid choice objects expose ChoiceSelectedElement, which holds the name of the
			// property that carries the active choice. That name is used to read the value from
			// src and to write a clone of it to dst through the same PropertyInfo, so dst must be
			// of the same type as src.
			var srcType = src.GetType();
			var choiceProperty = srcType.GetProperty("ChoiceSelectedElement");
			
			if (choiceProperty == null)
				throw new Exception("CopyChoiceType can only be used on Liquid choice type objects, e.g. AnyViewItemType or AnyConditionType");

			var choice = choiceProperty.GetValue(src, null) as string;
			var choiceObject = srcType.GetProperty(choice);
			var choiceVal = choiceObject.GetValue(src, null) as XmlCommonBase;

			// Cloning keeps dst from sharing the child object with src. An empty choice is copied
			// as null.
			object val = choiceVal == null ? null : choiceVal.Clone();
			choiceObject.SetValue(dst, val, null);
		}

		/// <summary>
		/// Forces a notification change to occur. This sets the underlying Liquid datatype.
		/// Used primarily as a hack to force notification values to be copied.
		/// </summary>
		public static void ForceChangeNotification(XmlCommonBase dst)
		{
			// Same lookup as CopyChoiceType, but it reads from and writes back to dst itself.
			// Assigning a clone of the current choice value runs the property setter again, which
			// is what raises the change notification.
			var srcType = dst.GetType();
			var choiceProperty = srcType.GetProperty("ChoiceSelectedElement");

			if (choiceProperty == null)
				throw new Exception("CopyChoiceType can only be used on Liquid choice type objects, e.g. AnyViewItemType or AnyConditionType");

			var choice = choiceProperty.GetValue(dst, null) as string;
			var choiceObject = srcType.GetProperty(choice);
			var choiceVal = choiceObject.GetValue(dst, null) as XmlCommonBase;

			object val = choiceVal == null ? null : choiceVal.Clone();
			choiceObject.SetValue(dst, val, null);
		}

		/// <summary>
		/// Copies the PrimitiveValues of the src to the dst object.
		/// Attempts to use the liquid clone function if the value is a liquid type.
		/// If this method copies a liquid type to a property that is not liquid, it will crash.
		/// </summary>
		public static void CopyProperties(XmlCommonBase src, XmlCommonBase dst)
		{
			// Copies every public property of src onto dst. Each Liquid property has a matching
			// IsValidX flag, and the code uses that flag to decide whether X is copied at all.
			var properties = src.GetType().GetProperties();
			foreach (var property in properties)
			{
				// IsValid.. properties should just be copied from src to dst.
				if (property.Name.StartsWith("IsValid"))
				{
					property.SetValue(dst, property.GetValue(src, null), null);
					continue;
				}

				// If src marks a property as not valid, it is skipped entirely and dst keeps
				// whatever value it already had for it.
				var isValid = properties.FirstOrDefault(p => p.Name == "IsValid" + property.Name);
				if (isValid != null && !(bool)isValid.GetValue(src, null))
				{
					continue;
				}
				
				var val = property.GetValue(src, null);
				var clone = val;
				// Liquid child objects are cloned rather than shared, so later edits to dst do not
				// reach into src.
				if (val is XmlCommonBase)
				{
					clone = (val as XmlCommonBase).Clone();
				}
				else if (val is System.Collections.IList)
				{
					// Clone each element.
					var list = val as System.Collections.IList;
					// Lists are not reassigned. The existing collection on dst is cleared and
					// refilled with clones, so dst must already hold a non-null list and every
					// source element is expected to be an XmlCommonBase.
					var target = property.GetValue(dst, null) as System.Collections.IList;
					target.Clear();

					foreach (var newVal in list)
					{
						target.Add((newVal as XmlCommonBase).Clone());
					}
					continue;
				}

				// Read-only plain values (strings, numbers) are skipped rather than failing on
				// SetValue.
				if (property.CanWrite)
				{
					property.SetValue(dst, clone, null);
				}
			}
		}

		/// <summary>
		/// Walks a property path one segment at a time. Through the ref parameter, root is replaced
		/// by the value of each intermediate property, so on return root is the object that owns
		/// the returned property. For path A.B.C, root becomes root.A, then root.A.B, and the
		/// PropertyInfo for C is returned. A missing segment or a null intermediate value gives
		/// null.
		/// </summary>
		public static PropertyInfo FindPropertyFromPath(ref object root, string[] path)
		{
			PropertyInfo prop = null;

			if (root != null && path.Length > 0)
			{
				// Only the first segment is resolved here; the rest of the path is handled by the
				// recursive call on the remaining segments.
				prop = root.GetType().GetProperty(path[0]);
				if (path.Length > 1 && prop != null)
				{
					root = prop.GetValue(root, null);
					return FindPropertyFromPath(ref root, path.Skip(1).ToArray());
				}
			}

			return prop;
		}

		/// <summary>
		/// Accesses a property on the root object and uses the path to access properties deeper into the object hierarchy.
		/// If no root is provided then the property will not be found.
		/// </summary>
		public static object GetPropertyFromPath(object root, string path)
		{
			if (root != null && !string.IsNullOrEmpty(path))
			{
				// After this call root no longer points at the caller's object but at the owner of
				// the final segment, which is why GetValue below is applied to root.
				var prop = FindPropertyFromPath(ref root, path.Split('.'));

				if (prop != null)
				{
					return prop.GetValue(root, null);
				}
			}

			// When the lookup fails, root may already have been advanced by FindPropertyFromPath.
			// For path "A.X", where A exists but X does not, this returns root.A; if an
			// intermediate value was null, it returns null.
			return root; // Return the root by default
		}


		/// <summary>
		/// Accesses a property on the root object and uses the path to access properties deeper into the object hierarchy.
		/// If no root is provided then the property will not be found.
		/// </summary>
		public static void SetPropertyFromPath(object root, string path, object value)
		{
			// Same traversal as GetPropertyFromPath. When any segment cannot be resolved, the call
			// does nothing and reports nothing.
			if (root != null && !string.IsNullOrEmpty(path))
			{
				var prop = FindPropertyFromPath(ref root, path.Split('.'));

				if (prop != null)
				{
					prop.SetValue(root, value, null);
				}
			}
		}

		/// <summary>
		/// Builds the response list offered to the user on the first read, then caches it. The
		/// scenario returned by Globals.Shell.GetScenario() must exist at that point, because its
		/// platform and manikin name decide which responses pass the feature check.
		/// </summary>
		public static List<AllResponsesEnum> AllResponseTypes
		{
			get
			{
				if (allResponseTypes == null)
				{
					allResponseTypes = new List<AllResponsesEnum>();

					var responseTypes = GetNames<AllResponsesEnum>();

					foreach (AllResponsesEnum response in responseTypes)
					{
						var responseStr = response.ToString();

						// Among responses whose names start with the CTG prefix, only Show, Hide,
						// MoveToFront and MoveToBack are kept; every other CTG response is
						// dropped.
						if (responseStr.StartsWith("ZalrevelResponseCTG") && (response != AllResponsesEnum.ZalrevelResponseCTGShow) &&
							(response != AllResponsesEnum.ZalrevelResponseCTGHide) && (response != AllResponsesEnum.ZalrevelResponseCTGMoveToFront) &&
							(response != AllResponsesEnum.ZalrevelResponseCTGMoveToBack))
							continue;

						// Responses whose names contain the localized trend min or max markers are
						// excluded, as are those the manikin capabilities classify as action
						// responses.
						if (responseStr.Contains(Localization.TrendMin) || responseStr.Contains(Localization.TrendMax) || Globals.ManikinCapabilities.IsActionResponse(response))
							continue;

						if (!Globals.ManikinCapabilities.HasFeature(response, Globals.Shell.GetScenario().Platform, Globals.Shell.GetScenario().ManikinName))
							continue;

						allResponseTypes.Add(response);
					}

					// Sorted by translated display text, so the order follows the UI language
					// active when the cache was built.
					allResponseTypes = allResponseTypes.OrderBy(r => Localization.TranslateResponse(r)).ToList();
				}

				return allResponseTypes;
			}
		}
		/// <summary>
		/// Collects the ids of user-defined variables that an event view touches. From frames it
		/// takes entry-response variable ids and the ids tested by user-defined value conditions;
		/// from handlers it takes exit-response variable ids and the same condition ids. Null
		/// frames, handlers or eventView give an empty sequence.
		/// </summary>
		public static IEnumerable<string> FindUserDefinedVariablesInUse(EventViewType eventView)
		{
			IEnumerable<string> vals = Enumerable.Empty<string>();
			if (eventView != null)
			{
				if (eventView.Frames != null)
				{
					var udvrs = (from ExecutionElementType xElement in eventView.Frames.ExecutionElementCol where xElement.EntryResponse != null && xElement.EntryResponse.Responses.UserDefinedVariableResponses != null select xElement.EntryResponse.Responses.UserDefinedVariableResponses.SingleValueResponseCol).SelectMany(value => value);
					
					var conditions = (from ExecutionElementType xElement in eventView.Frames.ExecutionElementCol where xElement.Conditions != null select xElement.Conditions.ConditionCol).SelectMany(value => value);
					// Each top-level condition is flattened with ConditionFacade so that nested
					// And/Or terms are searched too. The Union fold merges all the flattened lists
					// into one sequence without repeats.
					conditions = conditions.Aggregate(Enumerable.Empty<AnyConditionType>(), (running, next) => running.Union(ConditionFacade.FlattenCondition(next)));

					vals = vals.Union(udvrs.Select(svr => svr.Id));
					vals = vals.Union(conditions.Where(c1 => c1.UserDefinedValueCondition != null).Select(c2 => c2.UserDefinedValueCondition.IdToTest));
				}

				if (eventView.Handlers != null)
				{
					var udvrs = (from HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol
								 from xElement in handler.ExecutionElementCol
								 where xElement.ExitResponse != null && xElement.ExitResponse.Responses.UserDefinedVariableResponses != null
								 select xElement.ExitResponse.Responses.UserDefinedVariableResponses.SingleValueResponseCol).SelectMany(value => value);

					var conditions = (from HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol
									  from xElement in handler.ExecutionElementCol
									  where xElement.Conditions != null
									  select xElement.Conditions.ConditionCol).SelectMany(value => value);
					conditions = conditions.Aggregate(Enumerable.Empty<AnyConditionType>(), (running, next) => running.Union(ConditionFacade.FlattenCondition(next)));
					vals = vals.Union(udvrs.Select(svr => svr.Id));
					vals = vals.Union(conditions.Where(c1 => c1.UserDefinedValueCondition != null).Select(c2 => c2.UserDefinedValueCondition.IdToTest));
				}
			}

			return vals.Distinct();
		}

		/// <summary>
		/// Lists the input dialog ids used by the frames' entry responses and the handlers' exit
		/// responses. Any execution element without an input dialog response contributes the empty
		/// string "", so "" appears in the result whenever such an element exists.
		/// </summary>
		public static IEnumerable<string> FindInputDialogsInUse(EventViewType eventView)
		{
			IEnumerable<string> vals = Enumerable.Empty<string>();
			if (eventView != null)
			{
				if (eventView.Frames != null)
				{
					var idrs = eventView.Frames.ExecutionElementCol.Select(xElement => xElement.EntryResponse == null ||
																		  xElement.EntryResponse.Responses.InputDialogResponse == null
																			  ? null
																			  : xElement.EntryResponse.Responses.InputDialogResponse);

					vals = vals.Union(idrs.Select(svr => (svr != null) ? svr.Id : ""));
				}

				if (eventView.Handlers != null)
				{
					var idrs = (from HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol
								select
									handler.ExecutionElementCol.Select(
										xElement =>
										xElement.ExitResponse == null || xElement.ExitResponse.Responses.InputDialogResponse == null
											? null
											: xElement.ExitResponse.Responses.InputDialogResponse)).SelectMany(value => value);

					vals = vals.Union(idrs.Select(svr => (svr != null) ? svr.Id : ""));
				}
			}

			return vals.Distinct();
		}

		/// <summary>
		/// Selector for FindResponsesInUse. A null responses object or a missing response group
		/// yields an empty sequence, so elements without that kind of response are simply skipped.
		/// The selectors below follow the same pattern for their own response groups.
		/// </summary>
		public static IEnumerable<SingleValueResponseType> ResponseSelectSingleValueResponses(ResponsesType responses)
		{
			if (responses == null || responses.SingleValueResponses == null)
			{
				return Enumerable.Empty<SingleValueResponseType>();
			}

			return responses.SingleValueResponses.SingleValueResponseCol;
		}

		public static IEnumerable<SingleValueResponseType> ResponseSelectUserDefinedVariables(ResponsesType responses)
		{
			if (responses == null || responses.UserDefinedVariableResponses == null)
			{
				return Enumerable.Empty<SingleValueResponseType>();
			}

			return responses.UserDefinedVariableResponses.SingleValueResponseCol;
		}

		public static IEnumerable<HandlerType> ResponseSelectHandlers(ResponsesType responses)
		{
			if (responses == null || responses.HandlerResponse == null)
			{
				return Enumerable.Empty<HandlerType>();
			}

			return responses.HandlerResponse.HandlerCol;
		}

		public static IEnumerable<TrendType> ResponseSelectTrends(ResponsesType responses)
		{
			if (responses == null || responses.TrendResponse == null)
			{
				return Enumerable.Empty<TrendType>();
			}

			return responses.TrendResponse.TrendCol;
		}

		public static IEnumerable<MediaResponseType> ResponseSelectMediaFiles(ResponsesType responses)
		{
			if (responses == null || responses.MediaResponses == null)
			{
				return Enumerable.Empty<MediaResponseType>();
			}

			return responses.MediaResponses.MediaResponseCol;
		}

		public static IEnumerable<VocalSoundResponseType> ResponseSelectVocalSounds(ResponsesType responses)
		{
			if (responses == null || responses.VocalSoundResponses == null)
			{
				return Enumerable.Empty<VocalSoundResponseType>();
			}

			return responses.VocalSoundResponses.VocalSoundResponseCol;
		}

		/// <summary>
		/// Also used by MergeUserDefinedVars to find and rename timer ids in handler exit
		/// responses.
		/// </summary>
		public static IEnumerable<TimerVariableResponseType> ResponseSelectTimerVariable(ResponsesType responses)
		{
			if (responses == null || responses.TimerVariableResponses == null)
			{
				return Enumerable.Empty<TimerVariableResponseType>();
			}

			return responses.TimerVariableResponses.TimerVariableResponseCol;
		}

		/// <summary>
		/// Generic form of the scans above. The selector runs over every frame entry response and
		/// every handler exit response, and the results are merged with T's default equality.
		/// eventView is dereferenced without a null check, unlike FindUserDefinedVariablesInUse, so
		/// callers must pass a non-null view.
		/// </summary>
		public static IEnumerable<T> FindResponsesInUse<T>(this EventViewType eventView, Func<ResponsesType, IEnumerable<T>> selector)
			where T : class
		{
			IEnumerable<T> vals = Enumerable.Empty<T>();
			if (selector != null)
			{
				if (eventView.Frames != null)
				{
					vals = eventView.Frames.ExecutionElementCol.SelectMany(
						xElement => (xElement.EntryResponse != null) ? selector.Invoke(xElement.EntryResponse.Responses) : Enumerable.Empty<T>());
				}

				if (eventView.Handlers != null)
				{
					vals = vals.Union(
						from HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol
						from xElement in handler.ExecutionElementCol
						from items in (xElement.ExitResponse != null)
										  ? selector.Invoke(xElement.ExitResponse.Responses)
										  : Enumerable.Empty<T>()
						select items);
				}
			}

			return vals.Distinct();
		}

		/// <summary>
		/// Condition selector for FindConditionsInUse. It returns null for a null condition or a
		/// different condition kind, and the caller filters those nulls out; the two selectors
		/// below work the same way.
		/// </summary>
		public static SingleValueConditionType ConditionSelectUserDefinedValue(AnyConditionType condition)
		{
			return condition == null ? null : condition.UserDefinedValueCondition;
		}

		public static TimeoutConditionType ConditionSelectTimeout(AnyConditionType condition)
		{
			return condition == null ? null : condition.TimeoutCondition;
		}

		public static SingleValueConditionType ConditionSelectParamValue(AnyConditionType condition)
		{
			return condition == null ? null : condition.ParamValueCondition;
		}

		/// <summary>
		/// Returns the id tested by the first leaf condition found, checking kinds in the fixed
		/// order below. And/Or nodes are descended through their left term only, so
		/// And(Or(EventCondition "X", ...), ...) yields "X". The condition must not be null, and ""
		/// is returned when no kind is set.
		/// </summary>
		public static string ConditionGetRootCondition_IdToTest(AnyConditionType condition)
		{
			if (condition.CompositeEventCondition != null)
			{
				return condition.CompositeEventCondition.IdToTest;
			} 
			if (condition.DrugAmountCondition != null)
			{
				return condition.DrugAmountCondition.IdToTest;
			} 
			if (condition.DrugInfusionCondition != null)
			{
				return condition.DrugInfusionCondition.IdToTest;
			} 
			if (condition.EventCondition != null)
			{
				return condition.EventCondition.IdToTest;
			} 
			if (condition.EventCountCondition != null)
			{
				return condition.EventCountCondition.IdToTest;
			} 
			if (condition.EventValueCondition != null)
			{
				return condition.EventValueCondition.IdToTest;
			} 
			if (condition.EventValueSetCondition != null)
			{
				return condition.EventValueSetCondition.IdToTest;
			} 
			if (condition.ExpressionCondition != null)
			{
				return condition.ExpressionCondition.IdToTest;
			} 
			if (condition.ParamValueCondition != null)
			{
				return condition.ParamValueCondition.IdToTest;
			} 
			if (condition.UserDefinedValueCondition != null)
			{
				return condition.UserDefinedValueCondition.IdToTest;
			} 
			if (condition.AndCondition != null)
			{
				return GetLeftMostAndCondition_IdToTest(condition);
			} 
			if (condition.OrCondition != null)
			{
				return GetLeftMostOrCondition_IdToTest(condition);
			}

			return "";
		}

		/// <summary>
		/// Returns the id of the leftmost leaf under an And node by recursing into its LeftTerm, or
		/// "" when there is no And condition or no left term.
		/// </summary>
		public static string GetLeftMostAndCondition_IdToTest(AnyConditionType condition)
		{
			AndConditionType cond = null;
			if (condition.AndCondition != null)
			{
				cond = condition.AndCondition;
				if (cond.LeftTerm != null)
				{
					return ConditionGetRootCondition_IdToTest(cond.LeftTerm);
				}
			}

			return "";
		}

		/// <summary>
		/// Or-node counterpart of GetLeftMostAndCondition_IdToTest, with the same left-term-only
		/// descent and "" result.
		/// </summary>
		public static string GetLeftMostOrCondition_IdToTest(AnyConditionType condition)
		{
			OrConditionType cond = null;
			if (condition.OrCondition != null)
			{
				cond = condition.OrCondition;
				if (cond.LeftTerm != null)
				{
					return ConditionGetRootCondition_IdToTest(cond.LeftTerm);
				}
			}

			return "";
		}

		/// <summary>
		/// Renames oldId to newId in every leaf condition set directly on this node, then recurses
		/// into the LeftTerm of And and Or nodes. Leaves whose id differs from oldId are left
		/// untouched.
		/// </summary>
		public static void UpdateCondition_IdToTest(AnyConditionType condition, string oldId, string newId)
		{
			if (condition.CompositeEventCondition != null && condition.CompositeEventCondition.IdToTest == oldId)
				condition.CompositeEventCondition.IdToTest = newId;
			if (condition.DrugAmountCondition != null && condition.DrugAmountCondition.IdToTest == oldId)
				condition.DrugAmountCondition.IdToTest = newId;
			if (condition.DrugInfusionCondition != null && condition.DrugInfusionCondition.IdToTest == oldId)
				condition.DrugInfusionCondition.IdToTest = newId;
			if (condition.EventCondition != null && condition.EventCondition.IdToTest == oldId)
				condition.EventCondition.IdToTest = newId;
			if (condition.EventCountCondition != null && condition.EventCountCondition.IdToTest == oldId)
				condition.EventCountCondition.IdToTest = newId;
			if (condition.EventValueCondition != null && condition.EventValueCondition.IdToTest == oldId)
				condition.EventValueCondition.IdToTest = newId;
			if (condition.EventValueSetCondition != null && condition.EventValueSetCondition.IdToTest == oldId)
				condition.EventValueSetCondition.IdToTest = newId;
			if (condition.ExpressionCondition != null && condition.ExpressionCondition.IdToTest == oldId)
				condition.ExpressionCondition.IdToTest = newId;
			if (condition.ParamValueCondition != null && condition.ParamValueCondition.IdToTest == oldId)
				condition.ParamValueCondition.IdToTest = newId;
			if (condition.UserDefinedValueCondition != null && condition.UserDefinedValueCondition.IdToTest == oldId)
				condition.UserDefinedValueCondition.IdToTest = newId;
			if (condition.AndCondition != null)
				if (condition.AndCondition.LeftTerm != null)
					UpdateCondition_IdToTest(condition.AndCondition.LeftTerm, oldId, newId);
			if (condition.OrCondition != null)
				if (condition.OrCondition.LeftTerm != null)
					UpdateCondition_IdToTest(condition.OrCondition.LeftTerm, oldId, newId);
		}

		/// <summary>
		/// Touches only the user-defined value condition on this exact node and does not descend
		/// into And/Or terms.
		/// </summary>
		public static void UpdateUserDefinedValueCondition_IdToTest(AnyConditionType condition, string oldId, string newId)
		{
			if (condition.UserDefinedValueCondition != null && condition.UserDefinedValueCondition.IdToTest == oldId)
				condition.UserDefinedValueCondition.IdToTest = newId;
		}

		/// <summary>
		/// Flattens every condition in the frames and handlers and maps each one through the
		/// selector, keeping the non-null results without repeats. For example, passing
		/// ConditionSelectTimeout yields every TimeoutConditionType in use. eventView must be
		/// non-null.
		/// </summary>
		public static IEnumerable<T> FindConditionsInUse<T>(EventViewType eventView, Func<AnyConditionType, T> selector)
			where T : class
		{
			IEnumerable<T> vals = Enumerable.Empty<T>();
			if (selector != null)
			{
				if (eventView.Frames != null)
				{
					var conditions = eventView.Frames.ExecutionElementCol.SelectMany(xElement => (xElement.Conditions == null) ? Enumerable.Empty<AnyConditionType>() : xElement.Conditions.ConditionCol);
					conditions = conditions.Aggregate(Enumerable.Empty<AnyConditionType>(), (running, next) => running.Union(ConditionFacade.FlattenCondition(next)));
					IEnumerable<T> selectedConditions = conditions.Select(c => selector(c));
					vals = vals.Union(selectedConditions.Where(c => c != null));
				}

				if (eventView.Handlers != null)
				{
					var conditions = (from HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol
									  from xElement in handler.ExecutionElementCol
									  where xElement.Conditions != null
									  select xElement.Conditions.ConditionCol).SelectMany(value => value);
					conditions = conditions.Aggregate(Enumerable.Empty<AnyConditionType>(), (running, next) => running.Union(ConditionFacade.FlattenCondition(next)));
					IEnumerable<T> selectedConditions = conditions.Select(c => selector(c));
					vals = vals.Union(selectedConditions.Where(c => c != null));
				}
			}

			return vals.Distinct();
		}

		/// <summary>
		/// Depth-first, pre-order search that yields root itself when it matches and keeps
		/// descending below each match, so nested matches are returned too. As an iterator it does
		/// no work until enumerated, and it must then run on the thread that owns the elements.
		/// </summary>
		public static IEnumerable<T> SearchDownVisualTree<T>(DependencyObject root)
			where T : UIElement
		{
			if (root is T)
				yield return root as T;

			if (root != null)
			{
				var count = VisualTreeHelper.GetChildrenCount(root);
				for (int idx = 0; idx < count; ++idx)
				{
					foreach (var child in SearchDownVisualTree<T>(VisualTreeHelper.GetChild(root, idx)))
					{
						yield return child;
					}
				}
			}
		}

		/// <summary>
		/// Search up the tree of a visual element and return the first instance of the type specified
		/// </summary>
		public static T SearchUpVisualTree<T>(DependencyObject initial)
			where T : DependencyObject
		{
			// Walks parents starting with initial itself. The match compares exact runtime types,
			// so an element of a type derived from T is passed over. Null is returned when the
			// root is reached without a match.
			DependencyObject current = initial;

			while (current != null && current.GetType() != typeof(T))
			{
				current = VisualTreeHelper.GetParent(current);
			}

			return current as T;
		}

		/// <summary>
		/// Counts decimal places by repeatedly taking the fractional part and shifting it left one
		/// digit. For 2.375 the fractions are .375, .75, .5 and then 0, so the result is 3. Each
		/// step rounds to 9 places to absorb binary error, and values that never terminate, such as
		/// 1/3, stop at 9. The sign is ignored, and zero gives 0.
		/// </summary>
		public static int GetSignificantDigits(this double num)
		{
			if (num == 0)
				return 0;

			num = Math.Abs(num);

			const int max = 9;
			for (int n = 0; n < max; ++n)
			{
				var test = Math.Round(num - Math.Floor(num), max);

				if (test == 0.0)
					return n;

				num = test * 10.0;
			}

			return max;
		}

		/// <summary>
		/// Rounds a positive number to n digits counted from its most significant one. For 1234.5
		/// with n=2, log10 is 3.09, its ceiling is 4, power is -2 and the magnitude is 0.01. The
		/// shifted value rounds 12.345 to 12, and 12 / 0.01 returns 1200. Math.Round uses its
		/// default midpoint rule, which rounds halves to the even neighbour.
		/// </summary>
		public static double RoundToSignificantDigits(double num, int n)
		{
			if (num == 0)
				return 0;

			var d = Math.Log10(num);

			if (num > 0)
				d = Math.Ceiling(d);
			else
				d = Math.Floor(d);

			var power = -(int)d + n;
			
			var magnitude = Math.Pow(10, power);

			var shifted = Math.Round(num * magnitude);

			return shifted / magnitude;
		}

		/// <summary>
		/// Parses "RRGGBB" with alpha fixed at 255, or "AARRGGBB" when the text is 8 characters
		/// long, with "#" optional. "#80FF0000" gives A=128, R=255, G=0, B=0. Text shorter than 6
		/// hex characters makes Substring throw, and a non-hex pair makes byte.Parse throw.
		/// </summary>
		public static System.Windows.Media.Color HexColor(string hex)
		{
			hex = hex.Replace("#", "");
			byte a = 255;
			byte r = 255;
			byte g = 255;
			byte b = 255;

			int start = 0;
			if (hex.Length == 8)
			{
				a = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
				start = 2;
			}

			r = byte.Parse(hex.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
			g = byte.Parse(hex.Substring(start + 2, 2), System.Globalization.NumberStyles.HexNumber);
			b = byte.Parse(hex.Substring(start + 4, 2), System.Globalization.NumberStyles.HexNumber);
			return System.Windows.Media.Color.FromArgb(a, r, g, b);
		}

		/// <summary>
		/// Converts a value from the format appropiate for a scenario file to a value in unified format.
		/// </summary>
		public static double FromUnifiedFormat(string val, double defaultValue = 0)
		{
			double result;
			bool success = TryParseDouble(val, out result);
			if (success)
				return result;

			return defaultValue;
		}

		/// <summary>
		/// Only double and bool are handled, and any other T returns null. The boxed value must be
		/// exactly that type, because unboxing a boxed int as double throws InvalidCastException.
		/// </summary>
		public static string ToUnifiedFormat<T>(object value)
		{
			if (typeof(T) == typeof(double))
			{
				return ToUnifiedFormat((double)value);
			}
			else if (typeof(T) == typeof(bool))
			{
				return ToUnifiedFormat((bool)value);
			}

			return null;
		}

		public static string ToUnifiedFormat(double value)
		{
			return Conversions.r8ToString(value);
		}

		public static string ToUnifiedFormat(bool value)
		{
			return Conversions.booleanToString(value);
		}

		/// <summary>
		/// Turns every failure into false, including blank input and any exception from the Liquid
		/// parser. On failure result stays 0.
		/// </summary>
		public static bool TryParseDouble(string s, out double result)
		{
			result = 0;

			try
			{
				if (string.IsNullOrWhiteSpace(s))
					return false;

				result = Conversions.r8FromString(s, WhitespaceUtils.WhitespaceRule.Collapse);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool TryParseInt(string s, out int result)
		{
			// Uses the invariant culture with NumberStyles.Number, so "1,000" parses as 1000 and
			// "1.0" as 1. "1.5" fails because the fractional digits are not zero.
			return Int32.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out result);
		}

        /// <summary>
        /// True only for text that parses as an integer equal to zero in the current culture, such
        /// as "0" or "-0". "0.0", null and empty text return false.
        /// </summary>
        public static bool IsStringValueZero(string s)
        {
            int val;
            return int.TryParse(s, out val) && val == 0;
        }

        /// <summary>
        /// Full name is used to display the drug names in the event list on the patient tab
        /// </summary>
        public static string FullName(AnyViewItemType anyViewItem)
        {
            string val = string.Empty;

            if (anyViewItem != null)
            {
                var id = anyViewItem.EventId();
                string eventTranslation = Localization.TranslateEventId(id);
                var item = anyViewItem.IsUnsetEvent() ? anyViewItem.UnsetEvent() : anyViewItem.ViewItemType();
                val = item.IsValidAlias ? item.Alias + " [" + eventTranslation + "]" : eventTranslation;

                if (IdPrefix.IsCustomEvent(id))
                {
                    val += $" ({Resources.Application.EventLibraryViewModel_Custom})";
                }
            }

            return val;
        }

        /// <summary>
        /// This is used when the user edits a item to determine which name should show in a textbox for editing.Alias = empty if there is no Alias
        /// </summary>
        public static string EditName(AnyViewItemType anyViewItem)
        {
            string val = string.Empty;

            if (anyViewItem != null)
            {
                var eventTranslation = Localization.TranslateEventId(anyViewItem.EventId());
                var item = anyViewItem.IsUnsetEvent() ? anyViewItem.UnsetEvent() : anyViewItem.ViewItemType();
                val = item.IsValidAlias ? item.Alias : eventTranslation;
            }

            return val;
        }

        /// <summary>
        /// Checks whether any character lies above 127, that is, outside 7-bit ASCII. Empty text
        /// returns false, and null input throws.
        /// </summary>
        public static bool ContainsUnicodeCharacters(string input)
        {
            const int MaxAnsiCode = 127;

            foreach (char c in input.ToCharArray())
            {
                if (c > MaxAnsiCode) return true;
            }

            return false;
        }

        /// <summary>
        /// For a reading (absolute=true), 37 °C gives 37*9/5+32 = 98.6 °F. For a difference, only
        /// the scale applies, so a 1 °C change gives 1.8 °F.
        /// </summary>
        public static double CelsiusToFahrenheit(double celsius, bool absolute)
        {
	        var val = celsius * 9.0 / 5.0;
	        if (absolute)
		        val += 32;
	        return val;
        }

        /// <summary>
        /// Inverse of CelsiusToFahrenheit: the 32 offset is removed only for absolute readings, so
        /// 98.6 °F gives (98.6-32)*5/9 = 37 °C.
        /// </summary>
        public static double FahrenheitToCelsius(double fahrenheit, bool absolute)
        {
	        if (absolute)
				fahrenheit -= 32;
	        return fahrenheit * 5.0 / 9.0;
        }

        /// <summary>
        /// Both pressure scales share the same zero, so the absolute flag is ignored. A value of 10
        /// mmHg gives 10 / 0.735559 ≈ 13.6 cmH2O.
        /// </summary>
        public static double ICP_mmHg_To_cmH2O(double mmHg, bool absolute)
        {
	        const double factor = 0.735559;
	        return mmHg / factor;
        }

        /// <summary>
        /// Inverse of ICP_mmHg_To_cmH2O with the same factor, so 13.6 cmH2O gives about 10 mmHg.
        /// </summary>
        public static double ICP_cmH2O_To_mmHg(double cmH2O, bool absolute)
        {
	        const double factor = 0.735559;
	        return cmH2O * factor;
        }

        /// <summary>
        /// Delegates to CO2Helper through decimal, and the absolute flag is unused. Converting NaN
        /// or an infinity to decimal throws OverflowException.
        /// </summary>
        public static double CapnometerStorageToUnitValue(double val, bool abs)
        {
            return (double)CO2Helper.storageToPresentation((decimal)val);
        }

        public static double CapnometerUnitValueToStorage(double val, bool abs)
        {
            return (double)CO2Helper.presentationToStorage((decimal)val);
        }

        /// <summary>
        /// Stored temperatures are treated as Celsius. They are converted only when the user
        /// setting is Fahrenheit and rounded to one decimal either way, so "37" becomes "98.6" in
        /// Fahrenheit. Text that does not parse in the current culture is returned unchanged.
        /// </summary>
        public static string TemperatureStorageToPresentation(string storageValue)
        {
	        if (double.TryParse(storageValue, out var temperature))
	        {
		        if (Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Fahrenheit)
		        {
			        temperature = Math.Round(CelsiusToFahrenheit(temperature, true), 1);
		        }
		        else
		        {
			        temperature = Math.Round(temperature, 1);
		        }
				return temperature.ToString();
	        }
	        return storageValue;
        }


        /// <summary>
        /// Stored ICP is treated as mmHg. It is converted when the setting is cmH2O and rounded to
        /// a whole number, so "10" becomes "14". Text that does not parse is returned unchanged.
        /// </summary>
        public static string ICPStorageToPresentation(string storageValue)
        {
	        if (double.TryParse(storageValue, out var icp))
	        {
		        if (Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.cmH2O)
		        {
			        icp = Math.Round(ICP_mmHg_To_cmH2O(icp, true), 0);
		        }
		        else
		        {
			        icp = Math.Round(icp, 0);
		        }
				return icp.ToString();
	        }
	        return storageValue;
        }

        /// <summary>
        /// Merges user-defined variables between scenario and import. It returns false when any
        /// input is null, or when name conflicts had to be resolved by renaming; the merge still
        /// completes in that second case. Renamed variables also have their handler condition ids
        /// and timer response ids in the import updated to the new name.
        /// </summary>
        public static bool MergeUserDefinedVars(Scenario scenario, Scenario import, MergeDirection direction, string conflictName)
        {
            if (scenario == null || scenario.ScenarioFile == null || import == null || import.ScenarioFile == null)
                return false;

            bool success = true;

            // If we are merging into the scenario, delete all vars that are not in use
            if (direction == MergeDirection.MergeToScenario || direction == MergeDirection.MergeBoth)
            {
                // Variables referenced as timers count as in use too, so they survive the pruning
                // of unused import variables.
                var usedUDV = import.UserDefinedVariablesInUse;
                usedUDV = usedUDV.Union(import.TimerVariablesInUse);

                import.UserDefinedVariables
                    .Where(v => !usedUDV.Any(u => u == v.Name.PrimitiveValue))
                    .Apply(v => import.DeleteUserDefinedVariable(v));
            }

            // Assume that any item with the same name has been changed. We want to find an indentical variable first.
            var identicalVars = scenario.UserDefinedVariables.Where(v => import.UserDefinedVariables.Any(o => v.EqualsTo(o)));
            // identicalVars and conflictingVars are deferred LINQ queries, so they are evaluated
            // again against the current lists each time they are enumerated below. A conflict is a
            // scenario variable that shares its name with an import variable but is not EqualsTo
            // any import variable.
            var conflictingVars = scenario.UserDefinedVariables.Where(sudv => import.UserDefinedVariables.Any(iudv => iudv.Name.PrimitiveValue == sudv.Name.PrimitiveValue));
            conflictingVars = conflictingVars.Except(identicalVars);
            if (conflictingVars.FirstOrDefault() != null)
            {
                success = false;
                // Declared as null first so that the lambda can call itself through the variable
                // when a candidate name is already taken.
                Func<IEnumerable<VariableDefinitionType>, IEnumerable<VariableDefinitionType>, VariableDefinitionType, int, string> rename = null;
                rename = (completeScenarioList, completeImportList, var, ext) =>
                {
                    var newName = string.Empty;
                    if (var != null)
                    {
                        // The first attempt (ext=1) uses the "copy from handler" text with
                        // conflictName. Later attempts use the numbered form with ext, and the
                        // number rises by one each time the candidate name exists in either list.
                        newName = var.Name.PrimitiveValue +
                              " " + (ext <= 1 ? string.Format(Localization.PatchScenarioToTheme(Resources.Application.Text_CopyFromHandler), conflictName) : 
                                        string.Format(Localization.PatchScenarioToTheme(Resources.Application.Text_CopyNumberFromHandler), ext, conflictName));

                        if (completeScenarioList.Any(v => v.Name.PrimitiveValue == newName) ||
                            completeImportList.Any(v => v.Name.PrimitiveValue == newName))
                        {
                            return rename.Invoke(completeScenarioList, completeImportList, var, ext + 1);
                        }

                        // The new name is written onto the import variable itself, so later
                        // lookups by name in import see the renamed variable.
                        var.Name.PrimitiveValue = newName;
                    }

                    return newName;
                };

                foreach (var conflictingVar in conflictingVars)
                {
                    // The import variable with the conflicting name is renamed, never the scenario
                    // one. References inside the import's handler execution elements are then
                    // repointed to the new name.
                    var newName = rename.Invoke(scenario.UserDefinedVariables, import.UserDefinedVariables, import.UserDefinedVariables.FirstOrDefault(v => v.Name.PrimitiveValue == conflictingVar.Name.PrimitiveValue), 1);
                    import.ScenarioFile.EventViews.ForEach(eventView =>
                    {
                        eventView.Handlers.ForEach(xElements =>
                        {
                            foreach (ExecutionElementType xElement in xElements.ExecutionElementCol)
                            {
                                xElement.Conditions.ForEach(condition =>
                                {
                                    // Update all conditions for this element
                                    foreach (var c in ConditionFacade.FlattenCondition(condition))
                                    {
                                        if (c.UserDefinedValueCondition != null &&
                                        c.UserDefinedValueCondition.IdToTest == conflictingVar.Name.PrimitiveValue)
                                        {
                                            c.UserDefinedValueCondition.IdToTest = newName;
                                        }
                                    }

                                    // Update all exit responses for this element
                                    if (conflictingVar.IsTimer() && xElement.ExitResponse != null)
                                    {
                                        foreach (var timer in ResponseSelectTimerVariable(xElement.ExitResponse.Responses))
                                        {
                                            if (timer.Id == conflictingVar.Name.PrimitiveValue)
                                            {
                                                timer.Id = newName;
                                            }
                                        }
                                    }
                                });
                            }
                        });
                    });
                }
            }

            // Then add each variable to the import or the scenario if it is not already there.
            if (direction == MergeDirection.MergeToHandler || direction == MergeDirection.MergeBoth)
            {
                // Every scenario variable that is not identical to an import variable is added to
                // the import, and the branch below does the reverse. MergeBoth runs both branches
                // in this order.
                scenario.UserDefinedVariables.Where(v => !identicalVars.Any(iv => iv.EqualsTo(v))).Apply(
                    v => import.AddUserDefinedVariable(v));
            }
            if (direction == MergeDirection.MergeToScenario || direction == MergeDirection.MergeBoth)
            {
                import.UserDefinedVariables.Where(v => !identicalVars.Any(iv => iv.EqualsTo(v))).Apply(
                    v => scenario.AddUserDefinedVariable(v));
            }

            return success;
        }

        /// <summary>
        /// Prunes, detects conflicts and copies trends, media files and vocal sound names in the
        /// same pattern as MergeUserDefinedVars, plus handlers when fromHandlerEditor is false.
        /// Unlike variables, a conflicting import item is removed from the import rather than
        /// renamed, so the scenario's version wins. Any such removal makes the method return false.
        /// </summary>
        public static bool MergeExternalFiles(Scenario scenario, Scenario import, MergeDirection direction, string conflictName, bool fromHandlerEditor = true)
        {
            if (scenario == null || import == null)
                return false;

            bool success = true;
            // If we are merging into the scenario, delete all files that are not in use
            if (direction == MergeDirection.MergeToScenario || direction == MergeDirection.MergeBoth)
            {
                // ToList takes a snapshot before the removals, because the Where query reads the
                // same collection that Remove changes.
                var usedTrendFiles = import.TrendsInUse;
                import.Trends
                   .Where(v => !(usedTrendFiles).Any(u => u.FileName == v.FileName))
                   .ToList()
                   .Apply(v => import.Trends.Remove(v));

                // Handlers are left out of both pruning and merging when the call comes from the
                // handler editor.
                if(!fromHandlerEditor)
                {
                    IEnumerable<HandlerType> usedHandlerFiles = import.HandlersInUse;
                    import.Handlers
                        .Where(v => (!usedHandlerFiles.Any(u => u.Name == v.Name)))
                        .ToList()
                        .Apply(v => import.Handlers.Remove(v));
                }

                var usedMediaFiles = import.MediaFilesInUse;
                import.MediaFiles
                      .Where(v => !(usedMediaFiles).Any(u => u.FileName == v.FileName))
                      .ToList()
                      .Apply(v => import.MediaFiles.Remove(v));

                var usedVocalSoundFiles = import.VocalSoundsInUse;
                import.VocalSoundNames
                      .Where(v => !(usedVocalSoundFiles).Any(u => u == v))
                      .ToList()
                      .Apply(v => import.VocalSoundNames.Remove(v));
            }

            // Assume that any item with the same name has been changed. We want to find an indentical file first.
            var identicalTrends = import.Trends.Where(v => scenario.Trends.Any(o => v.EqualsTo(o)));
            // Conflicting trends are file names present on both sides, minus the names of import
            // trends that are EqualsTo some scenario trend.
            var conflictingTrends = from n in import.Trends.Select(v => v.FileName).Intersect(scenario.Trends.Select(v => v.FileName))
                                    select n;
            conflictingTrends = conflictingTrends.Except(identicalTrends.Select(v => v.FileName));

            if (conflictingTrends.FirstOrDefault() != null)
            {
                success = false;
                // For each conflicting name, the first import trend with that file name is
                // removed, so only the scenario's trend remains for it.
                conflictingTrends.ToList().Apply(n => import.Trends.Remove(import.Trends.FirstOrDefault(t => t.FileName == n)));
            }

            // Stays null when fromHandlerEditor is true. Every later use is guarded by the same
            // flag.
            IEnumerable<HandlerType> identicalHandlers = null;
            if (!fromHandlerEditor)
            {
                identicalHandlers = import.Handlers.Where(v => scenario.Handlers.Any(o => v.EqualsTo(o)));
                var conflictingHandlers = from n in import.Handlers.Select(v => v.Name).Intersect(scenario.Handlers.Select(v => v.Name))
                                          select n;
                conflictingHandlers = conflictingHandlers.Except(identicalHandlers.Select(v => v.Name));

                if (conflictingHandlers.FirstOrDefault() != null)
                {
                    success = false;
                    conflictingHandlers.ToList().Apply(n => import.Handlers.Remove(import.Handlers.FirstOrDefault(t => t.Name == n)));
                }
            }

            var identicalMediaFiles = import.MediaFiles.Where(v => scenario.MediaFiles.Any(o => v.EqualsTo(o)));
            var conflictingMediaFiles = from n in import.MediaFiles.Select(v => v.FileName).Intersect(scenario.MediaFiles.Select(v => v.FileName))
                                        select n;
            conflictingMediaFiles = conflictingMediaFiles.Except(identicalMediaFiles.Select(v => v.FileName));

            if (conflictingMediaFiles.FirstOrDefault() != null)
            {
                success = false;
                conflictingMediaFiles.ToList().Apply(n => import.MediaFiles.Remove(import.MediaFiles.FirstOrDefault(t => t.FileName == n)));
            }


            var identicalVocalSoundFiles = import.VocalSoundNames.Where(v => scenario.VocalSoundNames.Any(o => v == o));
            var conflictingVocalSoundFiles = (from n in import.VocalSoundNames.Intersect(scenario.VocalSoundNames)
                                              select n);
            conflictingVocalSoundFiles = conflictingVocalSoundFiles.Except(identicalVocalSoundFiles);

            if (conflictingVocalSoundFiles.FirstOrDefault() != null)
            {
                success = false;
                conflictingVocalSoundFiles.ToList().Apply(n => import.VocalSoundNames.Remove(import.VocalSoundNames.FirstOrDefault(t => t == n)));
            }

            // Then add each file to the import or the scenario if it is not already there.
            if (direction == MergeDirection.MergeToHandler || direction == MergeDirection.MergeBoth)
            {
                // Non-identical trends, media files and sound names are copied to the import, and
                // handlers too outside the handler editor.
                scenario.Trends.Where(t => !identicalTrends.Any(iv => iv.EqualsTo(t))).Apply(t => import.Trends.Add(t));
                if(!fromHandlerEditor)
                    scenario.Handlers.Where(t => !identicalHandlers.Any(iv => iv.EqualsTo(t))).Apply(t => import.Handlers.Add(t));
                scenario.MediaFiles.Where(t => !identicalMediaFiles.Any(iv => iv.EqualsTo(t))).Apply(
                    t => import.MediaFiles.Add(t));
                scenario.VocalSoundNames.Where(t => !identicalVocalSoundFiles.Any(iv => iv == t)).Apply(
                    t => import.VocalSoundNames.Add(t));
            }

            if (direction == MergeDirection.MergeToScenario || direction == MergeDirection.MergeBoth)
            {
                import.Trends.Where(t => !identicalTrends.Any(iv => iv.EqualsTo(t))).Apply(t => scenario.Trends.Add(t));
                if(!fromHandlerEditor)
                    import.Handlers.Where(t => !identicalHandlers.Any(iv => iv.EqualsTo(t))).Apply(t => scenario.Handlers.Add(t));
                import.MediaFiles.Where(t => !identicalMediaFiles.Any(iv => iv.EqualsTo(t))).Apply(
                    t => scenario.MediaFiles.Add(t));
                import.VocalSoundNames.Where(t => !identicalVocalSoundFiles.Any(iv => iv == t)).Apply(
                    t => scenario.VocalSoundNames.Add(t));
            }

            return success;
        }
/// <summary>
/// Converts each chosen audio file and adds the result to the storage sound folder, and on success
/// registers it on the scenario. Failed conversions and files already in storage produce a dialog
/// and are skipped, while any other storage result is passed over silently.
/// </summary>
internal static void AddVocalSound(Scenario scenario, List<FileInfo> fileInfoList, Action<string> foreachAction = null)
		{
			Result result;

			foreach (var item in fileInfoList)
			{
				// ConvertAudio returns the path of the converted file, or null when conversion
				// fails; the new FileInfo is built from that path, not from the original.
				var newFile = Launch.ConvertAudio(item.FullName);

				// null is returned if the conversion process did not work... We display a message about this.
				if (newFile == null)
				{
					Dialogs.ShowAudioCouldNotBeConvertedDialog(item.Name);
					continue;
				}

				var fileInfo = new FileInfo(newFile);

				UndoManager.PushIgnore();
				UndoManager.PopIgnore();

				// The callback receives the converted file name before it is stored, whatever the
				// storage result turns out to be.
				if (foreachAction != null)
				{
					foreachAction.Invoke(fileInfo.Name);
				}

				result = Storage.AddResourceFile(fileInfo, RootFolder.Sounds, "");

				// Only a successful store registers the sound with the scenario, which keeps the
				// scenario's list in step with the stored files.
				if (result == Result.Ok)
				{
					scenario.AddVocalsoundResource(fileInfo.Name);
				}
				else if (result == Result.FileAlreadyExists)
				{
					Dialogs.ShowResourceAlreadyExistsDialog(fileInfo.Name);
				}
			}
		}
    }
}
