/*
 * Steps through a list of editable pages one at a time, tracking the active page by index and
 * exposing the step number and button states for binding. Moving forward or back requires the
 * current page to be valid, and Ok sends the user to the first invalid page instead of closing.
 */
using System;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class WizardViewModel : DialogViewModelBase
    {
        private readonly List<IEditViewable> items;
        private int activeIndex;

        public WizardViewModel(List<IEditViewable> item)
        {
            items = item;
        }

        /// <summary>
        /// Values outside 0 to Count-1 are ignored, so Next on the last page and Back on the first
        /// do nothing; a valid value refreshes every property derived from the index.
        /// </summary>
        public int ActiveIndex
        {
            get { return activeIndex; }
            set
            {
                if (value >= 0 && value < items.Count)
                {
                    activeIndex = value;

                    NotifyOfPropertyChange(() => ActiveIndex);
                    NotifyOfPropertyChange(() => ActiveItem);
                    NotifyOfPropertyChange(() => IsNextEnabled);
                    NotifyOfPropertyChange(() => IsSkipEnabled);
                    NotifyOfPropertyChange(() => IsBackEnabled);
                    NotifyOfPropertyChange(() => Step);
                }
            }
        }

        /// <summary>
        /// One-based for display: index 0 is step 1 of MaxSteps.
        /// </summary>
        public int Step => ActiveIndex + 1;
        public int MaxSteps => items.Count;
        public IEditViewable ActiveItem => items[ActiveIndex];

        /// <summary>
        /// Going back is also blocked while the current page is invalid.
        /// </summary>
        public void Back()
        {
            if (ActiveItem.IsValid)
            {
                ActiveIndex--;
            }
        }

        public void Next()
        {
            if (ActiveItem.IsValid)
            {
                ActiveIndex++;
            }
        }

        public void Skip()
        {
        }

        public bool IsBackEnabled => ActiveIndex != 0;
        public bool IsNextEnabled => ActiveIndex < items.Count - 1;
        public bool IsSkipEnabled => IsNextEnabled;

        /// <summary>
        /// Pages are checked in order and the first invalid one becomes active; for example, if
        /// page 2 of 3 is invalid, the wizard jumps to index 1 and stays open.
        /// </summary>
        public void Ok()
        {
            var i = 0;
            foreach (var item in items)
            {
                if (!item.IsValid)
                {
                    ActiveIndex = i;
                    return; // Stay in dialog
                }

                i++;
            }

            foreach (var item in items)
            {
                throw new NotImplementedException(
                    "Check that learning objective and equipment list are copied correctly here");
            }

            base.Ok();
        }
    }
}
