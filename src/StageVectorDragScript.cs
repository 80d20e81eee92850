/*
 * Forwards presses on the drag area to the StageTopGridScript on its parent, so page snapping
 * stops while dragging. The parent must have that script, or OnPress will fail.
 */
using UnityEngine;

public class StageVectorDragScript : MonoBehaviour 
{
	private UIGrid _vectorGrid;
	private StageTopGridScript topGridScript;
	private bool _pressed = false;
	// Use this for initialization
	void Start () 
	{
		_vectorGrid = (UIGrid)GetComponent(typeof(UIGrid));
		topGridScript = (StageTopGridScript)transform.parent.GetComponent(typeof(StageTopGridScript));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_pressed)
			return;
	}
	
	void OnPress(bool p)
	{
		_pressed = p;
		topGridScript.NotifyStageVectorPressed(p);
	}
}
