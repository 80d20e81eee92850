/// <summary>
/// The kind of game a stage plays, kept in StageManager.StageMode.
/// </summary>
public enum GameMode {
	One = 1,
	Two = 2
}
