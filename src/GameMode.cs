/// <summary>
/// The game modes in ModeSelector's order: SelectMode casts its page number to this.
/// </summary>
public enum GameMode {
	career,
	survival,
	timeattack,
	tournament,
	multiplayer,
	MissionMode
}
