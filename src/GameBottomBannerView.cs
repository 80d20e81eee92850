using UnityEngine;

/// <summary>
/// The bottom banner of the game view. Its booster counts are GamePropsPanel's, kept in that
/// panel's records, so every buyer and reader sees one count per booster.
/// </summary>
public class GameBottomBannerView : MonoBehaviour {

	public GamePropsPanel propsPanel;

	private static GameBottomBannerView _instance;

	void Start () {
		_instance = this;
	}

	public static GameBottomBannerView GetInstance()
	{
		return _instance;
	}

	public int Boost1Num { get { return propsPanel.GetPropCount(1); } }
	public int Boost2Num { get { return propsPanel.GetPropCount(2); } }
	public int Boost3Num { get { return propsPanel.GetPropCount(3); } }
	public int Boost4Num { get { return propsPanel.GetPropCount(4); } }
	public int Boost5Num { get { return propsPanel.GetPropCount(5); } }

	public void AddBoostByNumber(int i, int n, GameObject fromObj)
	{
		AddBoostByNumberEx(i, n);
	}

	public void AddBoostByNumberEx(int i, int n)
	{
		propsPanel.AddProp(i, n);
	}

	/// <summary>
	/// True, with the booster-unlock window shown, when the stage unlocks a pre-game booster.
	/// </summary>
	public bool DisplayBoostUnlockMessage(int stage)
	{
		if (stage != JMBoosterPanel.BOOSTER_1_UNLOCK_LEVEL && stage != JMBoosterPanel.BOOSTER_2_UNLOCK_LEVEL
			&& stage != JMBoosterPanel.BOOSTER_3_UNLOCK_LEVEL && stage != JMBoosterPanel.BOOSTER_4_UNLOCK_LEVEL)
			return false;
		MessageWindow.GetInstance().ShowBoostUnlockWindow();
		return true;
	}

	public void HideWindow()
	{
		gameObject.active = false;
	}
}
