/*
 * Plain record for a machine's name, manufacturer, model and SKU.
 */
namespace Telravio.Common.Logger.Utils.Models
{
    public class SystemInfo
    {
        public string Name { set; get; }
        public string Manufacturer { set; get; }
        public string Model { set; get; }
        public string SKU { set; get; }
    }
}
