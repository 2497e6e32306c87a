/*
 * A scenario condition that refers to a text event stored by its index in the editor's shared
 * UsedTextEvents list. UnPackAttributes turns the index into the event id, and getAttributeString
 * turns the id back into its current index.
 */
using System;
using System.Collections;

using Zalrevel.ScenarioFileLib;

namespace SimMan
{
	public class TextEvent : ScenarioElement
	{
		private string eventId;
		
		public TextEvent()
		{
		}

		public override void UnPackAttributes(string attributes)
		{
			if (attributes == null)
			{
				attributes = string.Empty;
			}
			// The index is resolved against the list at unpack time, so the attribute is only
			// meaningful while the list keeps the same order.
			ArrayList events = ScenEdit.Get().UsedTextEvents;
			if (!attributes.Equals(string.Empty)
				&& events.Count > 0)
			{
				try
				{
					// int.ParseInt is replaced with int.Parse to work with c#    
					eventId = (string) events[int.Parse(attributes)];
				}
				catch (Exception e)
				{
                    Unified.log(Unified.LogCategoryEnum.Conversion, "UnPackAttributes() " + e.Message);
				}
			}

		}

		public override void setAttributes()
		{
			// Saves the current attributes into the inherited theCancelAttributes as a snapshot.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes()
		{
			return getAttributeString();
		}

		public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			if (null != eventId)
                return Unified.getConditionFromCustomId(conditions, eventId, "");
            else
                return null;
		}

        public override string getAssociatedCode()
        {
            string retVal = "BXX ";
            try
            {
                // A null eventId adds nothing, giving "BXX ".
                retVal += eventId;
            }
            catch (Exception e)
            {
                Unified.log(Unified.LogCategoryEnum.Conversion, "getAssociatedCode() " + e.Message);
            }
            return retVal;
        }

		public override string getIdentification()
		{
			if (eventId != null)
			{
				string retval = eventId;
				if (retval.Equals(string.Empty))
				{
					// An empty id is shown as "Error Event!" so the entry stays visible; an unset
					// id shows as empty.
					retval = "Error Event!";
				}
				return retval;
			}
			return string.Empty;
		}

        private string getAttributeString()
        {
            string retval = string.Empty;

            if (eventId != null)
                retval = ScenEdit.Get().UsedTextEvents.IndexOf(eventId).ToString();
            return retval;
        }
	}
}
