/*
 * WPF value converters used by the designer's view bindings turn model objects and enums into what
 * a view shows: a Visibility, a translated label, a brush, a number, a Thickness, a resource or a
 * new view object. The classes are independent of each other. Only
 * ResponseTypeTranslationConverter keeps state: each instance builds a map from every label it has
 * produced back to its enum, so its ConvertBack can only resolve strings that the same instance
 * returned earlier. Many classes take their options from the ConverterParameter string, and
 * several read global settings or theme state each time they convert. Most ConvertBack methods
 * throw NotImplementedException, so those converters suit one-way bindings only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Legacy;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using SimDesigner.Views;

namespace SimDesigner.Converters
{
    /// <summary>
    /// Returns the visibility for the Header of EventCategories:
    /// The ViewTreatment for Correct Response is not visible
    /// </summary>
    public class CategoryHeaderVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The view treatment is not visible for the Correct Response
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value type, and any parameter other than View or Edit, falls through to
            // UnsetValue, so the binding uses its fallback value.
            if (value is ViewItemsCollectionWrapperBase)
            {
                bool isCorrect = (value as ViewItemsCollectionWrapperBase).ViewItemsType == ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment;
                // The parameter pairs two elements: View shows for every collection type except
                // the correct treatment, and Edit shows only for the correct treatment, so exactly
                // one of the pair is visible. The parameter must be a non-null string, because a
                // null parameter throws here.
                if ((parameter as string).Equals("View", StringComparison.OrdinalIgnoreCase))
                    return isCorrect ? Visibility.Collapsed : Visibility.Visible;
                if ((parameter as string).Equals("Edit", StringComparison.OrdinalIgnoreCase))
                    return isCorrect ? Visibility.Visible : Visibility.Collapsed;
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Returning UnsetValue instead of throwing means a two-way binding leaves its source
        /// unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
    /// <summary>
    /// TimeInX Events should show TimeInX
    /// </summary>
    public class TimeInXVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is StandardEventPresentationWrapper)
            {
                // Any string parameter that starts with Neg, ignoring case, inverts the result so
                // that a sibling element shows only for the other events. A parameter that is not
                // a string counts as not inverted.
                bool isNegativeCondition = parameter is string ? (parameter as string).StartsWith("Neg", StringComparison.OrdinalIgnoreCase) : false;
                // The event's Id is mapped to a SpecialEventId through IdPrefix. Only the four
                // TimeIn kinds and Timer count as timed events.
                var id = IdPrefix.ToEnum((value as StandardEventPresentationWrapper).Id);
                if (id == SpecialEventId.TimeInState || id == SpecialEventId.TimeInHandler || id == SpecialEventId.TimeInPhase || id == SpecialEventId.TimeInScenario || id == SpecialEventId.Timer)
                    return isNegativeCondition ? Visibility.Collapsed : Visibility.Visible;
                else
                    return isNegativeCondition ? Visibility.Visible : Visibility.Collapsed;
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Produces the translated timeout name for a timed special event, for use next to the elements
    /// that TimeInXVisibilityConverter shows.
    /// </summary>
    public class TimeInXConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is SpecialEventPresentationWrapper)
            {
                // Each timed event maps to one TimeoutEnum member, and TimeInPhase maps to
                // RELATIVE_VIEW. Any other id leaves the switch and returns UnsetValue.
                switch (IdPrefix.ToEnum((value as SpecialEventPresentationWrapper).Id))
                {
                    case SpecialEventId.TimeInState:
                        return Localization.TranslateEnum(TimeoutEnum.RELATIVE_EXECUTION_ELEMENT, true);
                    case SpecialEventId.TimeInHandler:
                        return Localization.TranslateEnum(TimeoutEnum.RELATIVE_HANDLER, true);
                    case SpecialEventId.TimeInPhase:
                        return Localization.TranslateEnum(TimeoutEnum.RELATIVE_VIEW, true);
                    case SpecialEventId.TimeInScenario:
                        return Localization.TranslateEnum(TimeoutEnum.RELATIVE_SCENARIO, true);
                    case SpecialEventId.Timer:
                        return Localization.TranslateEnum(TimeoutEnum.RELATIVE_TIMER, true);
                }
            }
            
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Response conversion 
    /// </summary>
    public class ResponseTypeTranslationConverter : IValueConverter
    {
        // Store a map of indents to enum, used in convert back
        private Dictionary<string, AllResponsesEnum> map = new Dictionary<string, AllResponsesEnum>();
        /// <summary>
        /// Replaces the bracketed unit suffix of a translated label with the unit currently chosen,
        /// for CO2, both temperatures and ICP; every other response is returned unchanged. The
        /// label is cut at the first '[' only when that bracket is past index 0. For example, "CO2
        /// [x]" has '[' at index 4, is cut to "CO2 " and becomes "CO2 [" + the CO2 unit text + "]".
        /// A label with no '[' simply gets the unit appended.
        /// </summary>
        private string convertUnitName(string response, AllResponsesEnum responseEnum)
        {
            // CO2 Unit
            if (responseEnum == AllResponsesEnum.CO2)
            {
                int separatorIndex = response.IndexOf('[');
                if (separatorIndex > 0)
                    response = response.Substring(0, separatorIndex);
                
                // The CO2 unit text comes from CO2Helper, while the temperature and ICP units
                // below are translated from the settings.
                response = response + "[" + CO2Helper.CO2UnitText + "]";

            }
            // Temperature Unit
            else if (responseEnum == AllResponsesEnum.TemperatureBody || responseEnum == AllResponsesEnum.TemperatureEndTidalGas)
            {
                string unitString = Localization.TranslateEnum(Globals.SettingsManager.Settings.TemperatureUnit, false);
                int separatorIndex = response.IndexOf('[');
                if (separatorIndex > 0)
                    response = response.Substring(0, separatorIndex);

                response = response + "[" + unitString + "]";

            }

            // ICP Unit
            else if (responseEnum == AllResponsesEnum.ICPLevel)
            {
                string unitString = Localization.TranslateEnum(Globals.SettingsManager.Settings.ICPUnit, false);
                int separatorIndex = response.IndexOf('[');
                if (separatorIndex > 0)
                    response = response.Substring(0, separatorIndex);

                response = response + "[" + unitString + "]";

            }

            return response;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each label is recorded so that ConvertBack can recover its enum. The first enum to
            // produce a label keeps that entry, and entries are never removed, so labels built
            // with an earlier unit setting stay in the map next to the new ones.
            if (value is AllResponsesEnum)
            {
                // Implement special reading of response translation:
                var response = Localization.TranslateResponse((AllResponsesEnum)value);
                response = convertUnitName(response, (AllResponsesEnum)value);
                if (!map.ContainsKey(response))
                    map.Add(response, (AllResponsesEnum)value);

                return response;
            }
            return DependencyProperty.UnsetValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only strings this instance has returned from Convert are known. Any other value
            // gives UnsetValue, so the source is not updated.
            if (value is string && map.ContainsKey(value as string))
                return map[value as string];
            return DependencyProperty.UnsetValue;
        }
    }

    // gets the correct sound preset view
    public class SoundViewConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null preset yields no view. A non-null value that is not a SoundPreset is treated
            // as a binding error and throws.
            if (value == null)
                return null;

            SoundPreset soundPreset = value as SoundPreset;

            if (soundPreset == null)
                throw new Exception("This converter requires a SoundPreset as binding");

            // Each conversion creates a new view whose DataContext is the bound preset itself, so
            // the view works on the same object. A Part other than these four yields null.
            if (soundPreset.Part == SoundPresetEnum.Heart)
                return new SoundPresetHeartView() { DataContext = soundPreset } as object;
            if (soundPreset.Part == SoundPresetEnum.Bowel)
                return new SoundPresetBowelView() { DataContext = soundPreset } as object;
            if (soundPreset.Part == SoundPresetEnum.LungLeft)
                return new SoundPresetLungLeftView() { DataContext = soundPreset } as object;
            if (soundPreset.Part == SoundPresetEnum.LungRight)
                return new SoundPresetLungRightView() { DataContext = soundPreset } as object;

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Provides conversion of a value to a resource of the appropriate
    /// type and value.
    /// </summary>
    public class ResourceConverter : IValueConverter
    {
        private ResourceDictionary _resourceDictionary;

        /// <summary>
        /// This must be set, for example in the XAML that declares the converter, before Convert
        /// runs, because Convert uses it without a null check.
        /// </summary>
        public ResourceDictionary ResourceDictionary
        {
            get { return _resourceDictionary; }
            set { _resourceDictionary = value; }
        }

        /// <summary>
        /// Looks up the resource named by the parameter prefix followed by the value's text. For
        /// example, parameter "Icon" with value 3 looks up "Icon3". A null value or a null
        /// parameter throws.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert
            string paramString = parameter as string;
            string valueString = value.ToString();

            // mod syntax (value is divided and the rest is returned)
            string[] paramAndMod = paramString.Split(',');
            // The mod part applies only to int values; for any other type the whole parameter,
            // comma included, stays the prefix. With "Icon,mod4" and value 6, the prefix becomes
            // "Icon" and the remainder 2 gives "Icon2". If the second part does not start with mod
            // or does not parse, the prefix is still cut and the value is used unreduced. A suffix
            // of mod0 throws on division by zero.
            if (paramAndMod.Length > 1 && value is int)
            {
                paramString = paramAndMod[0];
                int mod;
                // Substring(3) skips the three letters of "mod" so that only the divisor is
                // parsed.
                if (paramAndMod[1].StartsWith("mod", StringComparison.OrdinalIgnoreCase) && int.TryParse(paramAndMod[1].Substring(3), out mod))
                    valueString = ((int)value % mod).ToString();
            }

            // Resource look up
            string resourceName = paramString + valueString;

            // A name missing from the dictionary falls back to the prefix followed by UNKNOWN, so
            // each prefix needs its own UNKNOWN entry.
            if (!ResourceDictionary.Contains(resourceName))
            {
                return ResourceDictionary[paramString + "UNKNOWN"];
            }

            return ResourceDictionary[resourceName];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Provides conversion of a bool value to the int values. The inverted mode is also supported.
    /// </summary>
    public class BoolToIntConverter : IValueConverter
    {
        /// <summary>
        /// With no parameter, false maps to 0 and true to 1. A parameter of "5,10" maps false to 5
        /// and true to 10, parsed with the invariant culture. Any other number of comma parts
        /// throws, and a value that is not a bool fails the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool valueBool = (bool)value;
            int valueFalse = 0;
            int valueTrue = 1;
            var parameterString = parameter as string;
            if (parameterString != null)
            {
                var parameterParts = parameterString.Split(',');
                if (parameterParts.Length != 2)
                    throw new Exception("Expected two parameters in BoolToIntConverter");
                valueFalse = int.Parse(parameterParts[0], System.Globalization.CultureInfo.InvariantCulture);
                valueTrue = int.Parse(parameterParts[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            return valueBool ? valueTrue : valueFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Uses the same parameter scheme as BoolToIntConverter, but each number sets a uniform
    /// Thickness on all four sides. For example, "0,2" gives no border for false and 2 on every
    /// side for true. Decimals must use '.', because parsing uses the invariant culture.
    /// </summary>
    public class BoolToThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool valueBool = (bool)value;
            Thickness valueFalse = new Thickness(0);
            Thickness valueTrue = new Thickness(1);
            var parameterString = parameter as string;
            if (parameterString != null)
            {
                var parameterParts = parameterString.Split(',');
                if (parameterParts.Length != 2)
                    throw new Exception("Expected two parameters in BoolToThicknessConverter");
                valueFalse = new Thickness(double.Parse(parameterParts[0], System.Globalization.CultureInfo.InvariantCulture));
                valueTrue = new Thickness(double.Parse(parameterParts[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            return valueBool ? valueTrue : valueFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Uses the same scheme with doubles, for example "0.3,1" for opacity when false and when true.
    /// </summary>
    public class BoolToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool valueBool = (bool)value;
            double valueFalse = 0d;
            double valueTrue = 1d;
            var parameterString = parameter as string;
            if (parameterString != null)
            {
                var parameterParts = parameterString.Split(',');
                if (parameterParts.Length != 2)
                    throw new Exception("Expected two parameters in BoolToDoubleConverter");
                valueFalse = double.Parse(parameterParts[0], System.Globalization.CultureInfo.InvariantCulture);
                valueTrue = double.Parse(parameterParts[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            return valueBool ? valueTrue : valueFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class PrintColorConverter : IValueConverter
    {
        /// <summary>
        /// The colour comes from the parameter, not from the bound value, which is ignored. A
        /// parameter starting with # goes to Tools.HexColor; anything else is parsed as the content
        /// of a XAML Color element, so named colours such as Red also work. A null parameter
        /// throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var colorString = parameter as string;
            Color color;
            if (colorString.StartsWith("#"))
            {
                color = Tools.HexColor(colorString);
            }
            else
            {
                color = (Color)System.Windows.Markup.XamlReader.Parse("<Color xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + colorString + "</Color>");
            }
            // In black-and-white mode, opaque black becomes white and every other colour,
            // including transparent ones, becomes opaque black.
            if (Globals.SettingsManager.Settings.ShowVitalsInBW)
            {
                if (color == Color.FromArgb(255, 0, 0, 0)) 
                {
                    color = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    color = Color.FromArgb(255, 0, 0, 0);
                }
            }
            return new SolidColorBrush(color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TimeUpDownSecondsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Seconds may arrive as uint, int, double (truncated toward zero) or string. A string
            // that does not parse gives 0, any other type throws, and a null value throws on
            // GetType.
            var type = value.GetType();
            int totalSeconds = 0;
            if (type == typeof(uint))
                totalSeconds = (int)(uint)value;
            else if (type == typeof(string))
                int.TryParse(value as string, out totalSeconds);
            else if (type == typeof(int))
                totalSeconds = (int)value;
            else if (type == typeof(double))
                totalSeconds = (int)(double)value;
            else
                throw new Exception("TimeUpDownSecondsConverter: unable to handle target type " + type.ToString());

            // The seconds are added to DateTime's minimum value, so 3725 gives 01:02:05 on the
            // first day. A negative total throws in AddSeconds, and a total of a day or more
            // spills into the date part, which ConvertBack drops.
            DateTime time = new DateTime();
            return time.AddSeconds(totalSeconds);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return 0;
            DateTime time = (DateTime)value;
            // The hour, minute and second parts are read back, so a picker showing 01:02:05
            // returns 3725. The result is always uint, while a null input returns a boxed int 0.
            return (uint)(time.Hour * 3600 + time.Minute * 60 + time.Second);

        }
    }

    public class AddConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string addval = parameter as string;

            // The parameter may hold two offsets separated by §: the second is used while
            // Globals.Shell.IsTheme is true, and the first otherwise. For example, "-4§-8"
            // subtracts 8 under the theme. A null parameter throws.
            if (addval.Contains('§')) {
                addval = Globals.Shell.IsTheme ? addval.Split('§')[1] : addval.Split('§')[0];
            }

            double add = double.Parse(addval, System.Globalization.CultureInfo.InvariantCulture);
            // The bound value must be a boxed double for this cast. The sum is clamped at 0, so an
            // offset of -10 applied to 6 gives 0.
            double res = (double)value + add;
            if (res < 0) res = 0;
            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class TranslationEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The general enum translation is tried first. If it throws, the key TypeName_Value is
            // looked up in the unified translator, so a value Fast of an enum Mode looks up
            // "Mode_Fast". A result equal to the key is taken as a miss and throws.
            object translatedValue;
            if (value != null)
            {
                try
                {
                    translatedValue = Localization.TranslateEnum(value, false);
                }
                catch
                {
                    var lookUpKey = value.GetType().Name + "_" + value.ToString();
                    string resource = UnifiedTranslation.Translator.Translate(lookUpKey, false);
                    if (lookUpKey.Equals(resource))
                    {
                        throw new Exception("Translation for Enum not found");
                    }
                    else
                    {
                        translatedValue = resource;
                    }
                }
            }
            else
            {
                return null;
            }
            return translatedValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class TranslationEventEnumConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// Uses the same two-step lookup as TranslationEnumConverter, with the group and value
        /// texts forming the key, so group "Alarm" and value "High" fall back to "Alarm_High". A
        /// null array or a null element returns null, and an array with fewer than two elements
        /// throws on the index.
        /// </summary>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value[0] is expected to hold the group
            // value[1] is expected to hold the value
            object translatedValue;
            if (value != null && value[0] != null && value[1] != null)
            {
                try
                {
                    translatedValue = Localization.TranslateEventEnum(value[0].ToString(), value[1].ToString(), false);
                }
                catch
                {
                    var lookUpKey = value[0].ToString() + "_" + value[1].ToString();
                    string resource = UnifiedTranslation.Translator.Translate(lookUpKey, false);
                    if (lookUpKey.Equals(resource))
                    {
                        throw new Exception("Translation for Enum not found");
                    }
                    else
                    {
                        translatedValue = resource;
                    }
                }
                
            }
            else
            {
                return null;
            }
            return translatedValue;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
