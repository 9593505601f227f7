using UnityEngine;

/// <summary>
/// A bunch of enum declarations that are used by components.
/// </summary>

namespace AnimationOrTween
{
	/// <summary>
	/// Input events that can start a tween or animation.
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
	/// Play direction; the numeric values serve as signs, with Toggle meaning neither.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle  =  0,
		Forward =  1,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Signed like Direction, so a disable condition can be compared with the direction that just
	/// finished.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
