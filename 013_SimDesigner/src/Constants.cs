/*
 * Names of embedded image resources and related prefixes. CategoryIconMapPath joins the icon
 * prefix with the map file name, giving
 * "SimDesigner.Resources.Images.CategoryIcons.category_icon_map.xml".
 */
namespace SimDesigner
{
	public static class Constants
    {
        public const string CategoryIconResourcePrefix = "SimDesigner.Resources.Images.CategoryIcons.";
        public const string CategoryIconMapPath = CategoryIconResourcePrefix + "category_icon_map.xml";
        public const string CategoryIconNamePrefix = "icon_event_";
        public const string CategoryMapNamePrefix = "CategoryMapName_";
        public const string NoIconResource = "SimDesigner.Resources.Images.Icons.noicon.png";
        public const string NoImageResource = "SimDesigner.Resources.Images.noimage.png";
        public const string PatientImageName = "PatientImage";
        /// <summary>
        /// Static readonly rather than const, so it is read at run time and not copied into
        /// callers.
        /// </summary>
        public static readonly int DoubleClickSpeed = 400;
    }
}
