/*
 * Lists the selectable layout methods, each paired with a variant suffixed _NoCon.
 */
namespace SimDesigner.ViewModels
{
	public enum LayoutMethodEnum
	{
		Dot,
		Dot_NoCon,
		Neato,
		Neato_NoCon,
		Sfdp,
		Sfdp_NoCon
	};
}
