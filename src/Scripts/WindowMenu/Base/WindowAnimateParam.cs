/*
 * Runs a window's enter or exit animation and then hands the window to onAnimateEnd, if one is
 * set. The base class and the _None variant call the callback at once. The slide variants first
 * disable the window's buttons and play a whoosh sound. They then tween the window's local
 * position with LeanTween between a shown point and one 700 units lower, and the tween's
 * completion fires the callback.
 */
using System;
using UnityEngine;

public class WindowAnimateParam
{
	/// <summary>
	/// The slide variants read this window's zOrder, transform and gameObject, so it must be
	/// assigned before startAnimate; the parameterless constructors leave it null.
	/// </summary>
	public CustomWindow window;
	public Action<CustomWindow> onAnimateEnd;

	public WindowAnimateParam (CustomWindow window, Action<CustomWindow> onAnimateEnd)
	{
		this.window = window;
		this.onAnimateEnd = onAnimateEnd;
	}

	public WindowAnimateParam ()
	{
	}

	public virtual void startAnimate ()
	{
		if (onAnimateEnd != null) {
			onAnimateEnd (window);
		}
	}
}

public class WindowAnimateParam_None : WindowAnimateParam
{
	public WindowAnimateParam_None ()
	{
	}

	public override void startAnimate ()
	{
		slideInCompleted ();
	}

	private void slideInCompleted ()
	{
		if (onAnimateEnd != null) {
			onAnimateEnd (window);
		}
	}
}

public class WindowAnimateParam_SlideIn : WindowAnimateParam
{
	public Vector3 showPosition = Vector3.zero;
	public Vector3 hidePosition = Vector3.zero;
	public float animationSpeed = 1f;

	public WindowAnimateParam_SlideIn (CustomWindow window, Action<CustomWindow> onAnimateEnd, Vector3 showPosition, Vector3 hidePosition, float animationSpeed) : base (window, onAnimateEnd)
	{
		this.hidePosition = hidePosition;
		this.showPosition = showPosition;
		this.animationSpeed = animationSpeed;
	}

	public WindowAnimateParam_SlideIn ()
	{
	}

	public override void startAnimate ()
	{
		// Both points are recomputed on every call, replacing any values given to the constructor.
		// They keep the window's zOrder as z, so only y moves: 0 when shown, -700 when hidden.
		showPosition = new Vector3 (0, 0, window.zOrder);
		hidePosition = new Vector3 (0, -700, window.zOrder);

		// Nothing in these classes re-enables the buttons after the tween ends.
		window.EnableButtons (false);
		window.transform.localPosition = hidePosition;
		window.transform.localScale = Vector3.one;
		// animationSpeed is used as the tween's duration in seconds, so the default of 1 gives a
		// one-second slide and larger values slow it down.
		LeanTween.moveLocal (window.gameObject, showPosition, animationSpeed).setEase (LeanTweenType.easeOutCubic).setOnComplete (slideInCompleted);
		AudioManager.Instance.PlaySound ("menu_whoosh");
	}

	private void slideInCompleted ()
	{
		if (onAnimateEnd != null) {
			onAnimateEnd (window);
		}
	}
}

public class WindowAnimateParam_SlideOut : WindowAnimateParam
{
	public Vector3 showPosition = Vector3.zero;
	public Vector3 hidePosition = Vector3.zero;
	public float animationSpeed = 1f;

	public WindowAnimateParam_SlideOut (CustomWindow window, Action<CustomWindow> onAnimateEnd, Vector3 showPosition, Vector3 hidePosition, float animationSpeed) : base (window, onAnimateEnd)
	{
		this.hidePosition = hidePosition;
		this.showPosition = showPosition;
		this.animationSpeed = animationSpeed;
	}

	public WindowAnimateParam_SlideOut ()
	{
	}

	public override void startAnimate ()
	{
		showPosition = new Vector3 (0, 0, window.zOrder);
		hidePosition = new Vector3 (0, -700, window.zOrder);

		window.EnableButtons (false);
		// Slide-out snaps to the shown point first, so the tween always runs the full 700 units
		// down, wherever the window was.
		window.transform.localPosition = showPosition;
		window.transform.localScale = Vector3.one;
		LeanTween.moveLocal (window.gameObject, hidePosition, animationSpeed).setEase (LeanTweenType.easeOutCubic).setOnComplete (slideOutCompleted);
		AudioManager.Instance.PlaySound ("menu_whoosh");
	}

	private void slideOutCompleted ()
	{
		if (onAnimateEnd != null) {
			onAnimateEnd (window);
		}
	}
}
