using UnityEngine;

/// <summary>
/// Button that adds a disabled state to the color-tweening behaviour of UIButtonColor.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Color for the disabled state.
	/// </summary>
	
	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		// A button enabled while disabled takes the grey colour at once, with no tween.
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			// Set the visual state to disabled
			UpdateColor(false, true);
		}
	}

	/// <summary>
	/// Used to when hovering over this object.
	/// </summary>

	public override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	/// <summary>
	/// Used to prevent pressing behaviour if the button is disabled.
	/// </summary>

	public override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	/// <summary>
	/// While the button has a valid boxCollider, the 'isEnabled' property is a helper that activates and deactivates
	/// the collider based on whether it is enabled. This function can also adjust the button's color to the specified one.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			// The enabled state lives in the collider. Without a collider the button reads as
			// disabled.
			Collider col = collider;
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			// Without a collider the setter does nothing.
			if (!col) return;

			// The colour tweens only on a real state change.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Update the button's visuals with the specified transition.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Init runs once first, so defaultColor is captured before a tween changes the colour.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}

			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			// 0.15 s colour tween toward the enabled or disabled colour.
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);

			if (immediate)
			{
				// Immediate mode applies the final colour and stops the tween.
				tc.color = c;
				tc.enabled = false;
			}
		}
	}
}
