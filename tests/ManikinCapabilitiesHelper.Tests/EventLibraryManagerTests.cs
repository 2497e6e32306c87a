/*
 * Checks EventLibraryManager lookups. The instance from Get resolves standard events and their
 * units, including an event inside a composite, and gives no unit entry for a bool event. A newly
 * constructed manager that loads the same session view twice keeps a single session event, and its
 * unit replaces the standard one.
 */
using ManikinCapabilitiesHelperCsNet;
using Xunit;
using Zalrevel.ScenarioFileLib;

namespace ManikinCapabilitiesHelper.Tests
{
    public class EventLibraryManagerTests
    {
        [Fact]
        public void StandardEventIsFoundByIdWithItsUnit()
        {
            // This test uses the manager from Get, while the second test builds its own instance
            // to load session events into.
            EventLibraryManager manager = EventLibraryManager.Get();

            AnyViewItemType item = manager.FindEvent("Zalrevel.Event.Cpr.CompressionDepth");

            Assert.Equal("mm", manager.GetUnit(item));
            var units = manager.GetEventValueUnits();
            Assert.Equal("ml", units["Zalrevel.Event.Cpr.VentilationVolume"]);   // inside a composite
            Assert.False(units.ContainsKey("Zalrevel.Event.Cpr.CompressionStarted")); // bool event, no unit
        }

        [Fact]
        public void SessionEventReplacesStandardEventWithSameId()
        {
            EventLibraryManager manager = new EventLibraryManager();
            EventViewType view = new EventViewType { Categories = new CategoriesType() };
            CategoryType category = new CategoryType();
            ViewItemsType items = new ViewItemsType();
            // Same id as the standard CompressionDepth event, whose unit is "mm", but with the
            // unit "cm".
            AnyViewItemType item = new AnyViewItemType { DoubleEvent = new DoubleEventType { Id = "Zalrevel.Event.Cpr.CompressionDepth", Unit = "cm" } };
            items.ViewItemCol.Add(item);
            category.ViewItemsCol.Add(items);
            view.Categories.CategoryCol.Add(category);

            manager.LoadScenarioEvents(view.ToXml());
            // Loading a second time must not add a duplicate: ScenarioEventTypeList stays at one
            // item.
            manager.LoadScenarioEvents(view.ToXml());

            Assert.Single(manager.ScenarioEventTypeList);
            Assert.Equal("cm", manager.GetUnit(manager.FindEvent("Zalrevel.Event.Cpr.CompressionDepth")));
            Assert.Equal("cm", manager.GetEventValueUnits()["Zalrevel.Event.Cpr.CompressionDepth"]);
        }
    }
}
