namespace AnimationOrTween
{
	#region enums

	/// <summary>
	/// Type of event that will make the tween happen.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Which direction to play the animation in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so a direction can act as a sign; Toggle is zero and
		/// has no direction of its own.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Some animations should be disabled when they finish.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values pair with Direction: -1 matches a finished Reverse play and 1 matches a
		/// finished Forward play.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Some animations need to be enabled before they will play.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	#endregion
}
