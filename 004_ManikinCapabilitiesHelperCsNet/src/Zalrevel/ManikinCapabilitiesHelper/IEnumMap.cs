using System.Collections.Generic;

namespace Zalrevel.ManikinCapabilitiesHelper
{
    /// <summary>
    /// A mapping between the enumeration names of a setting and the values stored for them,
    /// independent of the value type (see <see cref="EnumMap{T}"/>).
    /// </summary>
    public interface IEnumMap
    {
        /// <summary><c>true</c> if the map holds no choices</summary>
        bool IsEmpty { get; }

        /// <summary>The choices for a GUI to render</summary>
        List<ChoiceItem> GetChoices();

        /// <summary>Enum name to stored value; null if the name is not mapped</summary>
        string LookUp(string key);

        /// <summary>Stored value to enum name; null if no name matches</summary>
        string ReverseLookUp(string value);

        /// <summary>True if the map supports the stored value</summary>
        bool ValueExist(string value);
    }
}
