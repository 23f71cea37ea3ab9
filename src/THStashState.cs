/// <summary>
/// User.stashState values; 0 means the stash is not built yet, and harvests are then not limited
/// by its space.
/// </summary>
public static class THStashState
{
	public const int NOT_AVAILABLE = GFConstants.StashState.NotBuiltYet;
}
