// Stand-in for the NGUI plug-in's widgets, buttons and tap handling: plain state, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative;
	}

	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	float fill = 1f;
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect { }

/// <summary>A callback that the scene wires to a button or a tween.</summary>
public class EventDelegate
{
	public delegate void Callback();
	readonly Callback call;
	public EventDelegate(Callback call) { this.call = call; }
	public void Execute() { call(); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

/// <summary>Takes the host's taps: in the next frame, after its Starts, the tapped object becomes
/// currentTouch.current, onClick is raised and the object gets OnClick, unless a disabled UIButton is on it.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
	}

	public delegate void VoidDelegate(GameObject go);

	public static MouseOrTouch currentTouch;
	public static VoidDelegate onClick;

	static readonly List<GameObject> taps = new List<GameObject>();

	/// <summary>Host: a tap on the object.</summary>
	public static void Tap(GameObject go)
	{
		if (taps.Count == 0) Engine.FrameStarted += ProcessTaps;
		taps.Add(go);
	}

	static void ProcessTaps()
	{
		Engine.FrameStarted -= ProcessTaps;
		GameObject[] now = taps.ToArray();
		taps.Clear();
		foreach (GameObject go in now)
		{
			if (!go || !go.activeInHierarchy) continue;
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) continue;
			currentTouch = new MouseOrTouch { current = go };
			if (onClick != null) onClick(go);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			if (button != null) EventDelegate.Execute(button.onClick);
			currentTouch = null;
		}
	}
}

public static class NGUITools
{
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}
