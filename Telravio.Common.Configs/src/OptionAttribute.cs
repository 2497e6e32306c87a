using System;

namespace Telravio.Common.ConfigsStore.Core
{
    /// <summary>
    /// Marks a property of a configuration interface that ConfigStore fills. DefaultValue is used
    /// when no setting is found; a string default may hold environment variables (%TEMP%).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OptionAttribute : Attribute
    {
        public object DefaultValue { get; set; }
    }
}
