/*
 * Integer constants for a shadow's colour, alpha, offsets and blur radius.
 */
namespace ValvoNix
{
	public enum BridaTixShadowDefine : int
	{
		kBridaTixShadowColor = 0,
		kBridaTixShadowAlpha = 255,
		/// <summary>
		/// XOffset and YOffset both equal 1, so converting 1 back to a member name cannot tell them
		/// apart.
		/// </summary>
		kBridaTixShadowXOffset = 1,
		kBridaTixShadowYOffset = 1,
		kBridaTixShadowBlurRadius = 2,
	}
}
