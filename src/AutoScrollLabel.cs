/*
 * Scrolls the parent UI panel upward at a fixed speed and moves the panel's clip range the
 * opposite way, so the clipped window stays put while the content slides through it. Start records
 * the panel's starting position and clip Y, and ScrollFromStart restores them before turning
 * scrolling on. Update advances the scroll each frame until the panel passes a fixed Y, then
 * clamps it there. A static reference to the last started instance is exposed through GetInstance.
 */
using UnityEngine;

public class AutoScrollLabel : MonoBehaviour {
	
	private static AutoScrollLabel _instance;
	
	bool scrolling = false;
	
	float scrollSpeed = 20;
	/// <summary>
	/// Local Y of the parent panel at which scrolling stops; the panel is clamped here rather than
	/// left past it.
	/// </summary>
	float scrollYLevel = 2624;
	
	Vector3 _panelOrigPosition;
	UIPanel _panel;
	
	float _origClipY;
	
	float _yGap;
	
	// Use this for initialization
	void Start () {
		// ScrollFromStart depends on the position, panel and clip values captured here, so it must
		// not run before Start.
		_instance = this;
		
		_panelOrigPosition = this.transform.parent.localPosition;
		_panel = this.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
		
		_origClipY = _panel.clipRange.y;
		
		_yGap = _panelOrigPosition.y - _origClipY;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (scrolling)
		{
			// The check runs before the move, so the frame that crosses the limit leaves the panel
			// a little past it, and the next frame clamps it back.
			if(this.transform.parent.localPosition.y > scrollYLevel)
			{
				this.transform.parent.localPosition = new Vector3(this.transform.parent.localPosition.x, scrollYLevel, this.transform.parent.localPosition.z);
				
				scrolling = false;
			}
			else
			{
				this.transform.parent.localPosition = new Vector3(this.transform.parent.localPosition.x, this.transform.parent.localPosition.y + scrollSpeed*Time.deltaTime, this.transform.parent.localPosition.z);
				
				 // Shifts the clip Y by the negative of the panel's travel. For example, after the
				 // panel rises 100 units the clip Y is the original value minus 100, which keeps
				 // the visible area fixed on screen.
				 _panel.clipRange =  new Vector4(_panel.clipRange.x,  _origClipY -(this.transform.parent.localPosition.y - _panelOrigPosition.y) , _panel.clipRange.z, _panel.clipRange.w) ;
			}
		}
	}
	
	public static AutoScrollLabel GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Resets the position and clip first, so calling this in the middle of a scroll restarts from
	/// the beginning instead of continuing.
	/// </summary>
	public void ScrollFromStart()
	{
		this.transform.parent.localPosition = _panelOrigPosition;
		_panel.clipRange =  new Vector4(_panel.clipRange.x,  _origClipY , _panel.clipRange.z, _panel.clipRange.w) ;
		scrolling = true;
	}
}
