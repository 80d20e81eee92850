using UnityEngine;

/// <summary>
/// The stage-pass panel's next-stage button: closes the result and goes back to the map, whose fade
/// end moves the avatar on and unlocks the next stage.
/// </summary>
public class NextStageButton : MonoBehaviour
{
	private void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MainView.GetInstance().stagePassPanelObj.active = false;
		UIManager.GetInstance().TweenToNextStageFlag = true;
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
	}
}
