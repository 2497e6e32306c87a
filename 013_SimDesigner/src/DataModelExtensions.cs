using System.Linq;
using System.Reflection;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner
{
    /// <summary>
    /// Extension methods over the scenario data types that the view models call.
    /// </summary>
    public static class DataModelExtensions
    {
        /// <summary>
        /// Copies the choice held by this item (which member is set, and its content) into dst, so
        /// references to dst stay valid. Members unset here are unset in dst.
        /// </summary>
        public static void CopyChoiceType(this AnyConditionType src, AnyConditionType dst) => CopyMembers(src, dst);

        public static void CopyChoiceType(this AnyViewItemType src, AnyViewItemType dst) => CopyMembers(src, dst);

        static void CopyMembers(XmlObjectBase src, XmlObjectBase dst)
        {
            if (src == null || dst == null || ReferenceEquals(src, dst))
                return;
            var properties = src.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                var value = property.GetValue(src, null);
                if (value is XmlObjectBase child)
                    value = child.Clone();
                property.SetValue(dst, value, null);
            }
        }

        /// <summary>Tells the bindings of the item that every property may have changed.</summary>
        public static void ForceChangeNotification(this AnyViewItemType item)
        {
            var notify = typeof(XmlObjectBase).GetMethod("NotifyPropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            notify?.Invoke(item, new object[] { string.Empty });
        }

        /// <summary>The rhythm as the scenario file writes it.</summary>
        public static string ToCustomString(this BasicRhythmEnum rhythm) => Zalrevel.ScenarioFileLib.Enumerations.BasicRhythmEnumToString(rhythm);

        /// <summary>The extrasystole kind as the scenario file writes it.</summary>
        public static string ToCustomString(this ExtraSystoleEnum extraSystole) => Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnumToString(extraSystole);
    }
}
