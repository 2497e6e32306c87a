/*
 * Produces a tool-tip text for an event item: the auto-detected text when the item's event id is
 * listed among the valid auto-detected events, the sub-event text when its serialized XML holds
 * one of those ids inside an Id attribute, and null in every other case. Plain strings are
 * translated as GUI text instead.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.Converters
{
    public class AutoDetectedToolTipConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                return Localization.TranslateGUI(value as string);
            }

            if (value is AnyViewItemType)
            {
                bool isAutodetected = Globals.EventLibrary.ValidAutodetectedEvents.Contains((value as AnyViewItemType).EventId());
                if (isAutodetected)
                {
                    return Resources.Application.EventLibrary_AutodetectedEvent;
                }
                else
                {
                    // The XML check finds auto-detected events nested anywhere inside this item;
                    // an id "X" matches any text Id="X…, so longer ids that begin with it match as
                    // well.
                    var xml = (value as AnyViewItemType).ToXml();
                    bool nested = false;
                    foreach ( var validEvent in Globals.EventLibrary.ValidAutodetectedEvents)
                    {
                        nested |= xml.Contains("Id=\"" + validEvent);
                        if (nested)
                        {
                            break;
                        }
                    }

                    if (nested)
                    {
                        return Resources.Application.EventLibrary_AutodetectedSubevent;
                    }
                }
            }

            return null;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
