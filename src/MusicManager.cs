using UnityEngine;

/// <summary>
/// Background music and sound effects. It keeps the current background track; each sound is
/// logged, as there is no audio device here.
/// </summary>
public class MusicManager : MonoBehaviour {

	private const int BUTTON_CLICK_SE = 1;

	private static MusicManager _instance;

	private int _bgmTrack;

	void Start () {
		_instance = this;
	}

	public static MusicManager GetInstance()
	{
		return _instance;
	}

	public int CurrentBGM
	{
		get { return _bgmTrack; }
	}

	public void PlayBGM(int track, int volume)
	{
		_bgmTrack = track;
		Debug.Log("MusicManager  PlayBGM  " + track + " volume " + volume);
	}

	public void PlaySE(int id, int volume, int tag)
	{
		Debug.Log("MusicManager  PlaySE  " + id + " volume " + volume + " tag " + tag);
	}

	public void PlayButtonClickSound()
	{
		PlaySE(BUTTON_CLICK_SE, 100, (int)GameObjectSoundTag.None);
	}
}
