/*
 * Builds the text shown for a composite event condition: one line per event inside the composite,
 * each holding the translated event id after a "- " prefix. The constructor checks that the view
 * item is a composite with its event data present and throws otherwise. The text is computed once
 * at construction and only read afterwards.
 */
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{ 
    public class CompositeEventConditionViewModel : SimpleConditionViewModel
    {
        private DataModels.ViewItem viewItem;
        private string compositeContentsText;

        public CompositeEventConditionViewModel(ConditionColumn container, AnyConditionType anyCondition, DataModels.ViewItem viewItem)
                    : base(container, anyCondition)
        {
            if (viewItem.Type != DataModels.ViewItem.ViewItemType.CompositeViewItem)
            {
                throw new System.Exception("CompositeEventConditionViewModel called with invalid argument (must be of type DataModels.ViewItem.ViewItemType.CompositeViewItem");
            }

            this.viewItem = viewItem;

            if (viewItem.CompositeEvent == null)
            {
                throw new System.Exception("Given view item must be of type CompositeViewItemType");
            }

            // Lines keep the composite's item order and are joined with the platform newline, e.g.
            // two items give "- A" and "- B" on separate lines.
            List<string> eventNames = new List<string>();
            foreach (var composedItem in viewItem.CompositeEvent.ViewItems.ViewItemCol)
            {
                eventNames.Add("- " + Localization.TranslateEventId(composedItem.EventId()));
            }

            this.compositeContentsText = string.Join(System.Environment.NewLine, eventNames.ToArray());
        }

        public string CompositeContentsText
        {
            get { return compositeContentsText; }
        }

    }
}
