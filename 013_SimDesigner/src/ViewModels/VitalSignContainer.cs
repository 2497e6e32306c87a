/*
 * Holds the vital sign view models for one response set, keyed by Id, and lets callers refresh all
 * of them at once.
 */
using System.Collections.Generic;
using SimDesigner.DataModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class VitalSignContainer
    {
        SingleValueResponses data;
        
        /// <summary>
        /// Keys are view-model Ids, so each sign in a container must have a distinct Id.
        /// </summary>
        Dictionary<string, VitalSignBaseViewModel> signs = new Dictionary<string, VitalSignBaseViewModel>();

        public VitalSignContainer(SingleValueResponses data)
        {
            this.data = data;
        }

        public void Add(VitalSignBaseViewModel vitalSign)
        {
            // Dictionary.Add throws on a duplicate Id rather than replacing the entry.
            signs.Add(vitalSign.Id, vitalSign);
        }

        /// <summary>
        /// Returns null for an unknown Id instead of throwing.
        /// </summary>
        public VitalSignBaseViewModel this[string id]
        {
            get
            {
                VitalSignBaseViewModel result;
                if (!signs.TryGetValue(id, out result))
                    return null;
                return result;
            }
        }

        public void NotifyChanged()
        {
            foreach (var sign in this.signs)
            {
                sign.Value.Changed();
            }
        }
    }
}
