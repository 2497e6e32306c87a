/*
 * Translates WPF window text and simulation terms (enums, events, responses, drugs) into the
 * user's languages. LocalizeWindow walks a window's visual tree and, for each element not yet
 * marked through LocData, replaces plain, unbound text with the result of TranslateGUI. The other
 * Translate methods look in resource files first and then fall back to the UnifiedTranslation
 * Translator, which works against one lazily created SessionTranslationData; the methods set its
 * LookupLanguage just before using it. Two languages are kept apart: the display language
 * (DisplayLanguage) drives the user interface, and the scenario language (DefaultLang, held in the
 * settings) tags content; both are synced with the registry by the last two setup methods.
 */
using UnifiedTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using static Zalrevel.DrugFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ManikinCapabilitiesHelper;
using UnifiedTranslation;
using Zalrevel.ScenarioFileLib;
using System.Threading;
using System.Windows;
using System.Globalization;

using SimDesigner.Resources;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SimDesigner
{
    public static class Localization
    {
        /// <summary>
        /// Attached marker property. It defaults to an empty string and its change callback does
        /// nothing. LocalizeControl stores "+" here on each element it visits, so a second
        /// LocalizeWindow over the same tree skips those elements. Without the marker, text that
        /// had already been translated would be passed to TranslateGUI again as if it were a key.
        /// </summary>
        public static readonly DependencyProperty LocData = DependencyProperty.RegisterAttached(
            "LocData",
            typeof(string),
            typeof(DependencyObject),
            new PropertyMetadata("", (o, e) => { return; }));

        private static object _localizationLock = new object();

        /// <summary>
        /// Localizes the provided window
        /// </summary>
        /// <param name="window"></param>
        public static void LocalizeWindow(FrameworkElement window)
        {
            // With IgnoreCase set, lookups in the GUI resources match keys regardless of casing,
            // so "save" finds a "Save" entry. It is set before the tree walk so that every
            // TranslateGUI call during the walk sees it.
            SimDesigner.Resources.GUI.ResourceManager.IgnoreCase = true;

            LocalizeWindowOnGUI(window);
        }

        /// <summary>
        /// Main implementation
        /// </summary>
        /// <param name="window"></param>
        private static void LocalizeWindowOnGUI(DependencyObject window)
        {
            // Exceptions are written to the console and swallowed, so a localization failure
            // leaves the window partly or wholly untranslated instead of failing the caller.
            try
            {
                // Handle display language setting
                if (DisplayLanguage != "en")
                {
                    // The walk runs only when DisplayLanguage is exactly "en" is not the case. The
                    // text in the controls is itself the lookup key, so English needs no work. A
                    // value such as "en-US" still triggers the walk.
                    LocalizeControls(FindVisualChildren<DependencyObject>(window));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Depth-first, pre-order and lazy: the root is yielded first if it is a T, then each child
        /// subtree in VisualTreeHelper order, as the caller enumerates. A null root yields nothing.
        /// Only elements already present in the visual tree are reached.
        /// </summary>
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject != null)
            {
                if (dependencyObject is T) { yield return (T)dependencyObject; }

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
                {
                    var child = VisualTreeHelper.GetChild(dependencyObject, i);
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private static void LocalizeControls(IEnumerable<DependencyObject> controlList)
        {
            foreach (var control in controlList)
            {
                LocalizeControl(control);
            }
        }

        /// <summary>
        /// Marks the element, then applies at most one of the type-specific branches below, then
        /// always checks the tooltip. Each content branch requires string content that is not empty
        /// and not data-bound, so bound or object content is left alone.
        /// </summary>
        private static void LocalizeControl(DependencyObject control)
        {
            string LocDataVal = "+";

            {
                // Check and set of the marker happen before any translation, so an element whose
                // translation throws is still marked and is not retried on later passes.
                var value = control.GetValue(LocData);
                if (value != null && value is string && (string)value == LocDataVal)
                {
                    return;
                }

                control.SetValue(LocData, LocDataVal);
            }


            // For a TextBlock, an empty Text means the Run inlines are translated one by one.
            // Otherwise the whole Text is passed to TranslateGUI as a single key.
            if (control is TextBlock && (control as TextBlock).GetBindingExpression(TextBlock.TextProperty) == null)
            {
                var textBlock = control as TextBlock;
                if (string.IsNullOrEmpty(textBlock.Text))
                {
                    foreach (var inline in textBlock.Inlines)
                    {
                        if (inline is Run)
                            (inline as Run).Text = TranslateGUI((inline as Run).Text);
                    }
                }
                else
                {
                    textBlock.Text = TranslateGUI(textBlock.Text);
                }
            }
            else if (control is CheckBox && (control as CheckBox).Content is string && !string.IsNullOrEmpty((control as CheckBox).Content as string) && (control as CheckBox).GetBindingExpression(ContentControl.ContentProperty) == null)
            {
                (control as CheckBox).Content = TranslateGUI((control as CheckBox).Content as string);
            }
            else if (control is ContentPresenter && (control as ContentPresenter).Content is string && !string.IsNullOrEmpty((control as ContentPresenter).Content as string) && (control as ContentPresenter).GetBindingExpression(ContentPresenter.ContentProperty) == null)
            {
                (control as ContentPresenter).Content = TranslateGUI((control as ContentPresenter).Content as string);
            }
            else if (control is ComboBoxItem && (control as ComboBoxItem).Content is string && !string.IsNullOrEmpty((control as ComboBoxItem).Content as string) && (control as ComboBoxItem).GetBindingExpression(ContentControl.ContentProperty) == null)
            {
                (control as ComboBoxItem).Content = TranslateGUI((control as ComboBoxItem).Content as string);
            }
            else if (control is RadioButton && (control as RadioButton).Content is string && !string.IsNullOrEmpty((control as RadioButton).Content as string) && (control as RadioButton).GetBindingExpression(ContentControl.ContentProperty) == null)
            {
                (control as RadioButton).Content = TranslateGUI((control as RadioButton).Content as string);
            }
            else if (control is Button && (control as Button).Content is string && !string.IsNullOrEmpty((control as Button).Content as string) && (control as Button).GetBindingExpression(ContentControl.ContentProperty) == null)
            {
                (control as Button).Content = TranslateGUI((control as Button).Content as string);
            }
            else if (control is TabItem && (control as TabItem).Header is string && (control as TabItem).GetBindingExpression(HeaderedContentControl.HeaderProperty) == null)
            {
                (control as TabItem).Header = TranslateGUI((control as TabItem).Header.ToString());
            }
            else if (control is DataGrid)
            {
                // DataGrid columns are not visual children, so the walk never reaches them on its
                // own. Their string headers are translated here, with no binding check.
                foreach (DataGridColumn column in (control as DataGrid).Columns)
                {
                    if (column.Header is string)
                        column.Header = TranslateGUI(column.Header.ToString());
                }
            }

            // Tooltips are checked for every element, whatever branch ran above, and only plain
            // string tooltips are translated. A failure here is shown in a message box instead of
            // the console.
            try
            {
                var tip = ToolTipService.GetToolTip(control);
                if (tip != null && tip is string)
                {
                    ToolTipService.SetToolTip(control, TranslateGUI(tip as string));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Public backing field for TranslationSession. Setting it to null makes the next access
        /// build a fresh session.
        /// </summary>
        public static SessionTranslationData _translationSessionUnsafe = null;

        public static UnifiedTranslation.SessionTranslationData TranslationSession
        {
            get
            {
                // On first access the session is created and loaded with the response value units
                // from ManikinCapabilitiesModel, which the response unit translations depend on.
                if (_translationSessionUnsafe == null)
                {
                    _translationSessionUnsafe = new UnifiedTranslation.SessionTranslationData();
                    _translationSessionUnsafe.SetResponseValueUnits(ManikinCapabilitiesModel.Get().GetResponseValueUnits());
                }
                return _translationSessionUnsafe;
            }
        }

        /// <summary>
        /// Tags the message with the scenario language from the settings, not the display language.
        /// </summary>
        public static TranslatableStringType CreateDefaultTranslatableStringType(string message)
        {
            return new TranslatableStringType { Lang = DefaultLang, PrimitiveValue = message };
        }

        /// <summary>
        /// Language used for scenario content, read from the settings on every access. It is
        /// independent of DisplayLanguage.
        /// </summary>
        public static string DefaultLang
        {
            get
            {
                return Globals.SettingsManager.Settings.Language;
            }
        }

        public static string Translate(string str)
        {
            // With no culture argument, ResourceManager looks strings up in the thread's
            // CurrentUICulture, which SetLanguageSettingFromRegistry sets.
            var resourceString = SimDesigner.Resources.Application.ResourceManager.GetString(str);
            if (resourceString == null)
            {
                // Missing keys come back marked, for example "OpenFile" becomes "¤OpenFile", so
                // untranslated text stands out in the user interface.
                return "¤" + str;
            }

            return PatchScenarioToTheme(resourceString);
        }

        public static string TranslateResponse(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id)
        {
            // The three response lookups use the display culture, unlike the string overload of
            // TranslateResponse further down, which uses EventAndResponseCulture.
            TranslationSession.LookupLanguage = DisplayLanguageCulture;
            return Translator.TranslateResponse(id.AllResponsesEnumToString(), false, TranslationSession);
        }

        public static string TranslateResponseMappingEnum(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id, string mappingEnum)
        {
            TranslationSession.LookupLanguage = DisplayLanguageCulture;
            return Translator.TranslateResponseMappingEnum(id.AllResponsesEnumToString(), mappingEnum, false, TranslationSession);
        }

        public static string TranslateResponseUnit(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id)
        {
            TranslationSession.LookupLanguage = DisplayLanguageCulture;
            return Translator.TranslateResponseValueUnit(id.AllResponsesEnumToString(), TranslationSession);
        }

        public static readonly string TrendMin = "TrendMin";
        public static readonly string TrendMax = "TrendMax";

        /// <summary>
        /// Resolves an enum value to text or throws. With enumName "ColorEnum", enumValue "Red" and
        /// shortText, the key is "ColorEnum_Red_Short". The key is looked up first in the Enums
        /// resources, then in the Translator's session, presentation, response-value and
        /// event-value tables. Each later source is tried only while the result still equals the
        /// key. Response enums are rejected because they need TranslateResponse.
        /// </summary>
        public static string TranslateEnum(string enumName, string enumValue, bool shortText = false)
        {
            if (enumName.StartsWith("AllResponsesEnum"))
            {
                throw new Exception("Please use the TranslateResponse function to get response translations");
            }

            string formatted_key = string.Format("{0}_{1}", enumName, enumValue);
            if (shortText)
            {
                formatted_key += "_Short";
            }
            string text = SimDesigner.Resources.Enums.ResourceManager.GetString(formatted_key);
            if (text == null)
            {
                // The shared session's language is switched to the display culture only when the
                // resources miss.
                TranslationSession.LookupLanguage = DisplayLanguageCulture;
                text = Translator.TranslateSession(formatted_key, shortText, null, TranslationSession);
                if (text == formatted_key)
                    text = Translator.TranslatePresentation(formatted_key, TranslationSession.LookupLanguage);
                if (text == formatted_key)
                    text = Translator.TranslateResponseValue(enumName, enumValue, shortText, TranslationSession);
                if (text == formatted_key)
                    text = Translator.TranslateEventValue(enumName, enumValue, shortText, TranslationSession);
            }

            // A result that is still the bare key means every source missed. Callers must expect
            // this ApplicationException instead of a fallback string.
            if (text == null || text == formatted_key)
            {
                throw new ApplicationException(string.Format("Unable to find enumeration translation for key '{0}'", (object)formatted_key));
            }

            return PatchScenarioToTheme(text);
        }
        /// <summary>
        /// Culture for event, drug and response lookups, invariant by default.
        /// TranslateDrugCategoryFromEnglishName swaps it for the duration of one call.
        /// </summary>
        public static CultureInfo EventAndResponseCulture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Works like TranslateEnum but looks up in EventAndResponseCulture, passes false for short
        /// text to the Translator (shortText only changes the key), and never throws: on a miss it
        /// returns enumValue unchanged.
        /// </summary>
        public static string TranslateEventEnum(string enumName, string enumValue, bool shortText = false)
        {

            if (enumName.StartsWith("AllResponsesEnum"))
            {
                throw new Exception("Please use the TranslateResponse function to get response translations");
            }

            string formatted_key = string.Format("{0}_{1}", enumName, enumValue);
            if (shortText)
            {
                formatted_key += "_Short";
            }
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            string text = Translator.TranslateSession(formatted_key, false, null, TranslationSession);
            // When enumName begins with "Custom.Event.", the Translator can return the key without
            // that prefix. Such a result is also treated as a miss.
            if (text == formatted_key || "Custom.Event." + text == formatted_key)
            {
                text = Translator.TranslatePresentation(formatted_key, TranslationSession.LookupLanguage);
            }
            if (text == formatted_key || "Custom.Event." + text == formatted_key)
            {
                text = Translator.TranslateEventValue(enumName, enumValue, false, TranslationSession);
            }
            if (text == enumName + "_" + enumValue || "Custom.Event." + text == enumName + "_" + enumValue)
            {
                return enumValue;
            }
            // For a dotted name, a result made of the last segment and the value is also a miss.
            // For example, enumName "A.B.Kind" with value "X" and result "Kind_X" returns "X".
            if (enumName.Contains('.') && enumName.Substring(enumName.LastIndexOf('.') + 1) + "_" + enumValue == text)
                return enumValue;
            else
                return text;
        }

        /// <summary>
        /// Uses the runtime type name and ToString, so ColorEnum.Red becomes
        /// TranslateEnum("ColorEnum", "Red").
        /// </summary>
        public static string TranslateEnum<T>(this T e, bool shortText = false)
        {
            return TranslateEnum(e.GetType().Name, e.ToString(), shortText);
        }
        public static string TranslateViewItem(Zalrevel.ScenarioFileLib.AnyViewItemType e)
        {
            return TranslateEventId(e.EventId());
        }
        /// <summary>
        /// A name that matches a drug category in the display language comes back translated in
        /// EventAndResponseCulture. Anything else is looked up as an event id.
        /// </summary>
        public static string TranslateCategory(string categoryId)
        {
            string tCategoryId = TranslateDrugCategoryFromEnglishName(categoryId);

            if (tCategoryId.Equals(categoryId))
            {
                tCategoryId = Translator.TranslateEvent(categoryId, session: Localization.TranslationSession);
            }
            return tCategoryId;
        }

        /// <summary>
        /// Translates every DrugCategoryEnum name in the display culture and compares each with
        /// categoryId. On a match, the enum name is translated again in the restored culture. Both
        /// return paths put the culture and the session language back to their earlier values, and
        /// an unmatched name is returned unchanged.
        /// </summary>
        public static string TranslateDrugCategoryFromEnglishName(string categoryId)
        {
            CultureInfo tmp_ci = EventAndResponseCulture;
            EventAndResponseCulture = DisplayLanguageCulture;
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            foreach (string drugCategoryEnumName in Enum.GetNames(typeof(DrugCategoryEnum)))
            {
                if (TranslateDrugCategory(drugCategoryEnumName.ToString()) == categoryId)
                {
                    EventAndResponseCulture = tmp_ci;
                    TranslationSession.LookupLanguage = EventAndResponseCulture;
                    return TranslateDrugCategory(drugCategoryEnumName.ToString());
                }
            }
            EventAndResponseCulture = tmp_ci;
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return categoryId;
        }

        /// <summary>
        /// This and the following lookup helpers all set the shared session to
        /// EventAndResponseCulture before each Translator call.
        /// </summary>
        public static string TranslateDrugCategory(string categoryId)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateDrugCategory(categoryId, session: TranslationSession);
        }

        public static string TranslateDrugName(string drugId)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateDrugName(drugId, session: TranslationSession);
        }

        public static string TranslateDrugRoute(string routeId)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateDrugRoute(routeId, TranslationSession);
        }

        public static string TranslateDrug(string text)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateDrug(text, session: TranslationSession);
        }

        public static string TranslateEventId(this string id)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateEvent(id, session: TranslationSession);
        }

        /// <summary>
        /// The presentation lookup takes the culture directly, so only the session's language
        /// setting is used from the shared session.
        /// </summary>
        public static string TranslatePresentation(string id)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslatePresentation(id, TranslationSession.LookupLanguage);
        }

        // gets called if translating response from display, in spots not aware of correct enumeration usage
        public static string TranslateResponse(string text)
        {
            TranslationSession.LookupLanguage = EventAndResponseCulture;
            return Translator.TranslateResponse(text, session: TranslationSession);
        }

        /// <summary>
        /// Returns text in the display language, or the input itself when nothing is found. The
        /// input is returned untouched in these cases: paths beginning "/SimDesigner;", ids
        /// beginning "?", and any string that parses as a number in the invariant culture. With
        /// NumberStyles.Any, strings such as "12.5" and "1,000" both count as numbers.
        /// </summary>
        public static string TranslateGUI(String id)
        {
            if (id == null)
            {
                return null;
            }

            if (id.StartsWith("/SimDesigner;"))
            {
                return id;
            }
            //Handle direct numbers
            if (id.StartsWith("?"))
            {
                return id;
            }
            double aNumber;
            if (Double.TryParse(id, NumberStyles.Any, CultureInfo.InvariantCulture, out aNumber))
            {
                return id;
            }

            string str = SimDesigner.Resources.GUI.ResourceManager.GetString(id, DisplayLanguageCulture);

            if (str == null)
            {
                // The fallback uses its own session in the display culture, so the shared
                // TranslationSession is left unchanged.
                var sessionData = new SessionTranslationData() { LookupLanguage = DisplayLanguageCulture };
                str = Translator.Translate(id, session: sessionData, doTrace: true);
                // The Translator returns the id itself on a miss, so that result counts as not
                // found.
                if (str == id)
                    str = null;
            }

            if (str == null)
            {
                // Each missing id is recorded once and the id is returned, so the control keeps
                // its original text.
                if (!MissingGUITranslations.Contains(id))
                    MissingGUITranslations.Add(id);
                return id;
            }

            return str;

        }

        private static Dictionary<string, string> eventNames = new Dictionary<string, string>();

        /// <summary>
        /// Public collection of every GUI id that TranslateGUI failed to translate. It is only
        /// added to here.
        /// </summary>
        public static HashSet<string> MissingGUITranslations = new HashSet<string>();

        /// <summary>
        /// Joins words with ", " and puts lastSeparator before the last word. For words a, b, c and
        /// lastSeparator "and", the separators are ", ", " and " and "", which gives "a, b and c".
        /// An empty sequence gives "". The sequence is enumerated several times, so a lazily
        /// generated one is evaluated again each time.
        /// </summary>
        public static string SeparateWords(IEnumerable<string> words, string lastSeparator)
        {
            var separators = Enumerable.Concat(Enumerable.Concat(Enumerable.Repeat(", ", Math.Max(words.Count() - 2, 0))
                                                                , Enumerable.Repeat(" " + lastSeparator + " ", words.Count() > 1 ? 1 : 0))
                                                , Enumerable.Repeat("", 1));
            // In the case there are less than 2 words, lastSeparator will not be included.
            // In the case there is only one word, the Max will still leave the other separator list empty so the lastSeparator is still not included.
            return Enumerable.Zip(words, separators, (w, s) => w + s).Aggregate("", (running, next) => running + next);
        }

        private static string _displayLanguage = "en";
        private static CultureInfo _displayLanguageCulture = new CultureInfo("en");
        /// <summary>
        /// Access the language string. When set also updates the CultureInfo used for the GUI language.
        /// </summary>
        public static string DisplayLanguage
        {
            get { return _displayLanguage; }
            set
            {
                // The name is stored before the CultureInfo is built, so an unknown culture name
                // throws after DisplayLanguage has already changed.
                _displayLanguage = value;
                _displayLanguageCulture = new CultureInfo(value);
            }
        }
        /// <summary>
        /// Returns the CultureInfo of the current GUI language
        /// </summary>
        public static CultureInfo DisplayLanguageCulture
        {
            get { return _displayLanguageCulture; }
        }
        /// <summary>
        /// Reads the current language setting from the registry and updated the Settings.Language value
        /// </summary>
        public static void SetLanguageSettingFromRegistry()
        {
            try
            {
                var SimDesignerProductInfo = UnifiedTools.InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.SimDesigner);
                string global_result_language_key = "Languages\\Default language for scenarios in SimDesigner and Content Converter\\Selected";
                string simdesigner_language_key = "Languages\\SimDesigner\\Selected";

                string simdesigner_language = SimDesignerProductInfo.GetProductRegistryEntry(simdesigner_language_key);
                if (simdesigner_language == null || string.IsNullOrEmpty(simdesigner_language))
                {
                    simdesigner_language = "en";
                }
                DisplayLanguage = simdesigner_language;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(simdesigner_language);
                if (Globals.SettingsManager != null && Globals.SettingsManager.Settings != null)
                {
                    string result_language = SimDesignerProductInfo.GetProductRegistryEntry(global_result_language_key);
                    if (result_language == null || string.IsNullOrEmpty(result_language))
                    {
                        result_language = "en";
                    }
                    if (result_language != Globals.SettingsManager.Settings.Language)
                    {
                        Globals.SettingsManager.Settings.Language = result_language;
                        Globals.SettingsManager.Save(false);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sets the current language setting in the settings and updates the current registry values
        /// </summary>
        public static void SetRegistryFromLanguageSettings()
        {
            var SimDesignerProductInfo = UnifiedTools.InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.SimDesigner);
            // The per-user path is the product's main registry path with the HKEY_LOCAL_MACHINE
            // hive swapped for HKEY_CURRENT_USER, plus the scenario language subkey.
            string result_language_registry_key = SimDesignerProductInfo.MainRegistryPath.Replace(@"HKEY_LOCAL_MACHINE", @"HKEY_CURRENT_USER") + @"\Languages\Default language for scenarios in SimDesigner and Content Converter\Selected";
            if (Globals.SettingsManager != null && Globals.SettingsManager.Settings != null)
            {
                // Writes only when the stored value, read with "en" as its default, differs from
                // Settings.Language. Errors are not caught here.
                if (Globals.SettingsManager.Settings.ReadRegistryKey(result_language_registry_key, "en") != Globals.SettingsManager.Settings.Language)
                    Globals.SettingsManager.Settings.WriteRegistryKey(result_language_registry_key, Globals.SettingsManager.Settings.Language);
            }
        }
        /// <summary>
        /// In theme mode, replaces the substrings "Scenario" and "scenario", so "Open scenario"
        /// becomes "Open theme" and "Scenarios" becomes "Themes". Other casings such as "SCENARIO"
        /// are left as they are.
        /// </summary>
        public static string PatchScenarioToTheme(string text)
        {
            if (Globals.HasShell && Globals.Shell.IsTheme)
                return text.Replace("Scenario", "Theme").Replace("scenario", "theme");
            return text;
        }
    }
}
