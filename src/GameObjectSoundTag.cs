/// <summary>
/// Tags a sound effect with what plays it.
/// </summary>
public enum GameObjectSoundTag {
	None = 0,
	ClassicSpark = 1
}
