using UnityEngine;

/// <summary>
/// Shows the free-spin countdown, or zeros while a free spin is ready.
/// </summary>
public class SpinWindowTimeLabel : MonoBehaviour {

	
	UILabel _label;
	
	// Use this for initialization
	void Start () {
		_label = this.GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (SpinManager.GetInstance().IsFreeSpinReady())
		{
			_label.text = "00:00:00";
		}
		else
		{
			_label.text = SpinManager.GetInstance().GetTimeLeftString();
		}
	
	}
}
