/// <summary>
/// The sounds that SoundManager plays; each value indexes its clip in lstSound.
/// </summary>
public enum SoundType {
	jump,
	score,
	deal
}
