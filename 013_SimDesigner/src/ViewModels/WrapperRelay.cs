/*
 * Bundles public delegate fields so that one component can reach another's event queries,
 * event-view change registration, lifecycle view model, manual event list, category drop handling
 * and icon browsing only through assigned functions. Every field starts out null, and invoking one
 * that was never assigned throws a NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class WrapperRelay
    {
        public Func<IEnumerable<string>> GetUsedEvents;
        public Func<Dictionary<string, int>> GetUsedEventRefCount;
        public Func<WrapperHandler.EventViewChanged, bool> GetRegisterEventViewChanged;
        public Func<WrapperHandler.EventViewChanged, bool> GetUnregisterEventViewChanged;
        public Action<bool> GetTriggerEventViewChanged;

        public Func<LifeCycleViewModel> GetLifeCycleViewModel;

        public Func<ICollection<SpecialEventPresentationWrapper>> getManualEvents;
        public Func<SpecialEventPresentationWrapper, bool> addManualEvent;
        public Func<SpecialEventPresentationWrapper, bool> deleteManualEvent;
        public Func<SpecialEventPresentationWrapper, bool> existManualEvent;
        public Action refreshManualEvents;

        public Func<StandardCategoryPresentationWrapper, IEnumerable<StandardCategoryPresentationWrapper>, bool> getDropCategory;
        public Func<string, Func<string, bool>, bool> browseIcons;
    }
}
