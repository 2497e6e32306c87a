using App.Text;
using TELRAVIO.Configuration;

namespace TELRAVIO.ScenarioCloud
{
    /// <summary>
    /// Class for API configuration
    /// </summary>
    [VersionAttribute((byte)1)]
    [Group((byte)0)]
    public class APIConfig
    {
        /// <summary>
        /// URL for the image base.
        /// </summary>
        public string imageBaseUrl { get; set; }

        /// <summary>
        /// URL for the file base.
        /// </summary>
        public string fileBaseUrl { get; set; }
    }
}
