// Replacement for the Z.Linq MoveType the quest-line viewport names: its Default passes as the
// int "no limit" (0) argument of Control.MoveToTop / MoveToLeft.
namespace Z.Linq
{
	public static class MoveType
	{
		public const int Default = 0;
	}
}
