/*
 * Builds a read-only settings object for a configuration interface. Build reads all appSettings
 * once, either from the running program's configuration or from the mapped file given to the
 * constructor. For each property of the interface it looks up the key "Section:Property" and
 * converts the text found there. When the key is missing it falls back to the property's
 * OptionAttribute default, or to the type's default when there is none. The results go into a
 * dictionary, and a RealProxy answers the interface's getters from it, so later changes to the
 * settings do not reach an object that is already built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Telravio.Common.ConfigsStore.Core;

namespace Telravio.Common.Configs
{
    /// <summary>
    /// Builds a configuration interface from the appSettings of the running program (or of the
    /// given .config file). Each property is read from the key "Section:Property", where Section is
    /// the interface name without its leading "I" (e.g. "BaseFolders:LogFolder"); a missing key
    /// takes the property's OptionAttribute.DefaultValue. Environment variables in string values
    /// are expanded.
    /// </summary>
    public class ConfigStore
    {
        private readonly Action<string> log;
        private readonly string configFilePath;

        public ConfigStore(Action<string> log = null, string configFilePath = null)
        {
            this.log = log;
            this.configFilePath = configFilePath;
        }

        public T Build<T>() where T : class
        {
            Type type = typeof(T);
            // The proxy returned at the end stands in for an interface, so a class type is refused
            // before any setting is read.
            if (!type.IsInterface)
                throw new ArgumentException(type.FullName + " is not an interface");

            // Type.Name of a nested type leaves out the outer class, so
            // SharedConfigurations.IBaseFolders gives the section "BaseFolders" and its LogFolder
            // the key "BaseFolders:LogFolder".
            string section = type.Name.StartsWith("I") ? type.Name.Substring(1) : type.Name;
            var settings = ReadSettings();
            var values = new Dictionary<string, object>();
            foreach (PropertyInfo property in type.GetProperties())
            {
                string key = section + ":" + property.Name;
                // A key that is present with an empty value still counts as found and goes through
                // Convert; only an absent key takes the default.
                settings.TryGetValue(key, out string text);
                object value;
                if (text != null)
                {
                    // A value the converter cannot parse throws out of Build, so no partly filled
                    // object is returned.
                    value = Convert(text, property.PropertyType);
                    log?.Invoke($"Config {key} = {value}");
                }
                else
                {
                    var option = property.GetCustomAttribute<OptionAttribute>();
                    // A string default such as "%TEMP%\…" is expanded and converted like a read
                    // value; a non-string default such as BasePort's 5500 is used as it is; with
                    // no attribute an int property gets 0 and a string property gets null.
                    value = option?.DefaultValue == null ? DefaultOf(property.PropertyType)
                        : option.DefaultValue is string s ? Convert(s, property.PropertyType)
                        : option.DefaultValue;
                    log?.Invoke($"Config {key} = {value} (default)");
                }
                values[property.Name] = value;
            }
            return (T)new SettingsProxy(type, values).GetTransparentProxy();
        }

        private Dictionary<string, string> ReadSettings()
        {
            var settings = new Dictionary<string, string>();
            if (configFilePath == null)
            {
                var appSettings = ConfigurationManager.AppSettings;
                foreach (string key in appSettings.AllKeys)
                    settings[key] = appSettings[key];
                return settings;
            }
            // The file at configFilePath is read as if it were the program's own .config file;
            // only its appSettings section is used.
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFilePath }, ConfigurationUserLevel.None);
            foreach (KeyValueConfigurationElement element in config.AppSettings.Settings)
                settings[element.Key] = element.Value;
            return settings;
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return Environment.ExpandEnvironmentVariables(text);
            // The invariant culture makes "1.5" parse the same way whatever the machine's regional
            // settings are.
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, Environment.ExpandEnvironmentVariables(text));
        }

        private static object DefaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

        /// <summary>Answers the interface's property getters from the values read at Build.</summary>
        private class SettingsProxy : RealProxy
        {
            private readonly Dictionary<string, object> values;

            public SettingsProxy(Type type, Dictionary<string, object> values) : base(type)
            {
                this.values = values;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // A getter call arrives as the method "get_BasePort"; cutting the first four
                // characters gives the dictionary key "BasePort".
                if (call.MethodName.StartsWith("get_") && values.TryGetValue(call.MethodName.Substring(4), out object value))
                    return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
                // Setters, methods and unknown getters return this exception to the caller instead
                // of a value.
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
