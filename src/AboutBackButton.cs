using UnityEngine;

public class AboutBackButton : MonoBehaviour {

	void OnClick()
	{
		// View 1 is the screen this button goes back to.
		UIManager.GetInstance().ShowView(1);
	}
}
