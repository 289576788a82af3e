public class MApplication {

	// The level being played; the level scene is loaded with it.
	public static int CurrentLevel;
}
