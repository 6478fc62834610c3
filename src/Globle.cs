/// <summary>
/// State shared across the scene: isPlaying is on only while a run takes taps.
/// </summary>
public class Globle {
	public static bool isPlaying = false;
}
