/*
 * Log record that serializes itself to single-line JSON and compares entries by their identifying
 * fields only.
 */
using System;
using Newtonsoft.Json;

namespace Telravio.Common.Logger.Models
{
    public class LogEntry
    {
        public string SpecVersion { get; set; }
        public string Source { get; set; }
        public string Subject { get; set; }
        public string Id { get; set; }
        public string DataContentType { get; set; }
        public string SessionId { get; set; }
        public string CallerName { get; set; }
        public object Data { get; set; }

        public override string ToString()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            // Null properties are left out, so an entry without Data produces JSON with no "Data"
            // key.
            settings.NullValueHandling = NullValueHandling.Ignore;
            return JsonConvert.SerializeObject(this, Formatting.None, settings);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            LogEntry entry = obj as LogEntry;
            // Only SpecVersion, Source, Id and SessionId take part; Subject, DataContentType,
            // CallerName and Data are ignored.
            if (entry != null && SpecVersion.Equals(entry.SpecVersion) && Source.Equals(entry.Source)  && Id.Equals(entry.Id) && SessionId.Equals(entry.SessionId))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
