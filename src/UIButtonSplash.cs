/*
 * Tints the child "Background" sprite 70% grey while the button is pressed and sets it back to
 * white on release.
 */
using UnityEngine;

public class UIButtonSplash : MonoBehaviour {

	private const int SPLASH_FRAME = 60;
	
	private bool _splash = false;
	private int _splashIndex = 0;
	
	private UISprite _sprite;
	
	private Color _orignalColor;
	
	// Use this for initialization
	void Start () {
		_splash = false;
		_sprite = (UISprite)transform.FindChild("Background").GetComponent(typeof(UISprite));
		_orignalColor = _sprite.color;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnPress(bool pressed)
	{
		if(pressed)
		{
			// A press also sets _splash and restarts _splashIndex at 0.
			_splash = true;
			_splashIndex = 0;
		}
		
		if(pressed)
			_sprite.color = new Color(.7f, .7f, .7f, 1f);
		else
			_sprite.color = new Color(1, 1, 1, 1f);
	}
}
