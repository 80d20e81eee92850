using UnityEngine;

/// <summary>
/// Empty lifecycle hooks, so this component does nothing at runtime.
/// </summary>
public class PureMVCMain : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
