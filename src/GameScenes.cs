using UnityEngine;

// This class contains the basic scene data
// Note: as this is an Android game these scenes are passed by their ID
// The 0 ID is normally the first scene and going straight to the last plus one gives the total number
public class GameScenes {
	
	// This is the start scene with the logo and second screen
	public const int LOGO = 0;
	// Menu scene
    public const int MENU = 1;
	
	/// <summary>
	/// Each level follows its own loading scene, so LOAD_n is 2n+2 and LEVELn is 2n+3; these IDs
	/// are build indices.
	/// </summary>
	public const int LOAD_0 = 2;
    public const int LEVEL0 = 3;
	public const int LOAD_1 = 4;
    public const int LEVEL1 = 5;
	public const int LOAD_2 = 6;
	public const int LEVEL2 = 7;
	
	// This is the last level in the game
	public const int LAST_LEVEL = 7;
}
