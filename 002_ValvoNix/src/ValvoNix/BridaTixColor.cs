/*
 * Integer values, each within 0 to 255, named for colour roles.
 */
namespace ValvoNix
{
	public enum BridaTixColor : int
	{
		/// <summary>
		/// The values are distinct but not ordered by declaration, so code should cast to int
		/// rather than rely on member position.
		/// </summary>
		kBridaTixColorBackground = 0,
		kBridaTixColorMiddleground = 47,
		kBridaTixColorForeground = 78,
		kBridaTixColorForegroundText = 175,
		kBridaTixColorForegroundTextMouseOver = 218,
		kBridaTixColorLightText = 255,
		kBridaTixColorDarkText = 148,
		kBridaTixColorScrollbar = 195,
		kBridaTixColorHairline = 142,
		kBridaTixColorToolbarFill = 39,
		kBridaTixColorToolbarHairline = 63,
		kBridaTixColorDisabledText = 36
	}
}
