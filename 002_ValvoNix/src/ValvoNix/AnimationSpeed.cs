/*
 * Integer animation speed levels: the value rises as the named speed falls, from High at 1 to Low
 * at 3.
 */
namespace ValvoNix
{
	public enum AnimationSpeed : int
	{
		Low = 3,
		Medium = 2,
		High = 1,
		NoAnimation = 0
	}
}
