/*
 * Wraps an AnyViewItemType and caches its composite item, event, value event and two instructor
 * flags when it is constructed. A composite item takes precedence: when one exists, no event is
 * cached, and both Id and Type come from the composite. Otherwise Type parses the name of the
 * chosen element.
 */
using System;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.DataModels
{
	public class ViewItem
	{
		/// <summary>
		/// The member names must match the ChoiceSelectedElement text exactly, because Type
		/// converts that text with Enum.Parse, which throws on any other value.
		/// </summary>
		public enum ViewItemType
		{
			BoolEvent,
			CompositeViewItem,
			DoubleEvent,
			DrugEvent,
			EnumEvent,
			event_,
			IntEvent,
			StringEvent
		}

		private AnyViewItemType anyViewItem;
		private CompositeViewItemType compositeViewItem;
		private IEventType iEvent;
		private IValueEventType vEvent;

		public AnyViewItemType AnyViewItem
		{
			get { return anyViewItem; }
		}

		/// <summary>
		/// Each flag is false unless the instructor properties exist and mark that flag as valid.
		/// </summary>
		public ViewItem(AnyViewItemType anyViewItem)
		{
			this.anyViewItem = anyViewItem;
			compositeViewItem = anyViewItem.CompositeViewItem;
			if (compositeViewItem == null)
			{
				iEvent = anyViewItem.EventType();
			}
			vEvent = anyViewItem.ValueEvent();
            InstructorPropertiesType instructorProperties = anyViewItem.InstructorProperties();
            IsSingle = instructorProperties != null && instructorProperties.IsValidShowOnceInView ? instructorProperties.ShowOnceInView : false;
            IsCheckable = instructorProperties != null && instructorProperties.IsValidCheckable ? instructorProperties.Checkable : false;
		}

		/// <summary>
		/// The constructor runs again on the cloned data, so the cached fields refer to the copy
		/// and not to the original.
		/// </summary>
		public ViewItem Clone()
		{
			return new ViewItem((AnyViewItemType)anyViewItem.Clone());
		}

		public string Id
		{ get { return (compositeViewItem != null) ? compositeViewItem.Id : iEvent.Id; } }

		public CompositeViewItemType CompositeEvent
		{ get { return compositeViewItem; } }

		public IEventType Event
		{
			get { return iEvent; }
		}

		public IValueEventType ValueEvent
		{
			get { return vEvent; }
		}

		public ViewItem.ViewItemType Type
		{
			get { return (compositeViewItem != null) ? 
					ViewItem.ViewItemType.CompositeViewItem : 
					(ViewItem.ViewItemType)Enum.Parse(typeof(ViewItem.ViewItemType), anyViewItem.ChoiceSelectedElement); }
		}

		public bool IsSingle { get; private set; }

		public bool IsCheckable { get; private set; }
	}
}
