// Stand-in for the iTween animation library: MoveTo and ColorTo run in engine frames (linear) and
// send "onComplete" to "onCompleteTarget" at the end.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { spring }

	private string _kind;
	private Hashtable _args;
	private float _elapsed;
	private Vector3 _fromPosition;
	private readonly List<KeyValuePair<UIWidget, Color>> _fromColors = new List<KeyValuePair<UIWidget, Color>>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves the object (its local position with "islocal") to "position" over "time".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "move", args);
		t._fromPosition = t.Local ? target.transform.localPosition : target.transform.position;
	}

	/// <summary>Moves the colour of the object's widgets, and its children's, to "color" over "time".</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "color", args);
		foreach (UIWidget w in Widgets(target.transform))
			t._fromColors.Add(new KeyValuePair<UIWidget, Color>(w, w.color));
	}

	/// <summary>A new tween of a kind replaces the one of that kind still running on the object.</summary>
	private static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old._kind == kind)
				Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t._kind = kind;
		t._args = args;
		return t;
	}

	private bool Local { get { return _args.ContainsKey("islocal") && (bool)_args["islocal"]; } }

	private static IEnumerable<UIWidget> Widgets(Transform t)
	{
		foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
			yield return w;
		for (int i = 0; i < t.childCount; i++)
			foreach (UIWidget w in Widgets(t.GetChild(i)))
				yield return w;
	}

	void Update()
	{
		float time = _args.ContainsKey("time") ? System.Convert.ToSingle(_args["time"]) : 1f;
		_elapsed += Time.deltaTime;
		float f = time <= 0f ? 1f : System.Math.Min(1f, _elapsed / time);
		if (_kind == "move")
		{
			Vector3 p = Vector3.Lerp(_fromPosition, (Vector3)_args["position"], f);
			if (Local)
				transform.localPosition = p;
			else
				transform.position = p;
		}
		else
		{
			foreach (KeyValuePair<UIWidget, Color> w in _fromColors)
				w.Key.color = Color.Lerp(w.Value, (Color)_args["color"], f);
		}
		if (f < 1f)
			return;
		Destroy(this);
		if (_args.ContainsKey("onComplete"))
		{
			GameObject target = _args.ContainsKey("onCompleteTarget") ? (GameObject)_args["onCompleteTarget"] : gameObject;
			target.SendMessage((string)_args["onComplete"]);
		}
	}
}
