// Stand-in for the NGUI kit: widgets that hold their state, buttons with onClick delegates, the UI
// camera's input switches, a centring grid, and tweens that run on game time and call their
// onFinished delegates when a play ends. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray()) d.callback();
	}
}

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public int width = 100, height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

// While useMouse and useTouch are off, no tap reaches a button.
public class UICamera : MonoBehaviour
{
	public bool useMouse = true, useTouch = true;

	public static UICamera eventHandler => FindObjectOfType<UICamera>();
}

// Centres its children at x = 0 by moving itself.
public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x - target.position.x, p.y, p.z);
	}

	public void CenterThisObject()
	{
		Transform nearest = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf && (nearest == null || System.Math.Abs(child.position.x) < System.Math.Abs(nearest.position.x)))
				nearest = child;
		}
		if (nearest != null) CenterOn(nearest);
	}
}

// Plays while enabled on an active object: forward from 'from' to 'to', or in reverse.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	bool forward = true;

	public void PlayForward() { forward = true; enabled = true; }
	public void PlayReverse() { forward = false; enabled = true; }

	public void ResetToBeginning()
	{
		factor = forward ? 0 : 1;
		Sample(factor);
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + (forward ? 1 : -1) * (duration > 0 ? Time.deltaTime / duration : 1));
		Sample(factor);
		if (factor == (forward ? 1 : 0))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		var widget = GetComponent<UIWidget>();
		if (widget) widget.alpha = Mathf.Lerp(from, to, f);
	}
}
