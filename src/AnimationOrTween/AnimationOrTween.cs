using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// The negative, zero and positive values line up with Direction, so a tween direction can be
/// compared against them.
/// </summary>
public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// When an object is enabled, action can be performed on it.
/// </summary>

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}

/// <summary>
/// What triggers the tween action.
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
	/// Tween direction.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
} // namespace
