/*
 * Draws a start screen and an options screen with immediate-mode GUI buttons, and main_menu
 * switches between them. Start loads the shared settings through GlobalController before any frame
 * reads them. Update and OnGUI then read and change the music and sound counters on
 * GlobalController.gameEnvManager. Every settings change is written back to option.xml in the
 * persistent data path.
 */
using UnityEngine;

public class Menu_Script : MonoBehaviour
{
    public bool main_menu;
    public byte[] bytes;
    public string file_name;
    public string directPath;
    public string sub_dir_path;
    public bool music_on_off;
    public bool sounds_on_off;
    public GUISkin facebook;
    public GUISkin twitter;
    public GUISkin shop;
    public GUISkin option;
    public GUISkin music_on;
    public GUISkin music_off;
    public GUISkin sounds_on;
    public GUISkin sounds_off;
    public GUISkin taptoplay;
    public GUISkin menu;
    public GUISkin watch_coin;
    public GUISkin play;
    public string dataPath;
    public bool scoreshare;

	
    public void Start()
    {
        main_menu = true;
        dataPath = Application.persistentDataPath;
        // Runs before the first Update and OnGUI, which read GlobalController.gameEnvManager every
        // frame.
        GlobalController.LoadGameEnvironment();
		print( Application.dataPath);
        directPath = "/gui_stuff/";
        sub_dir_path = "iPad/";
        file_name = "button_facebook.png";
        music_on_off = true;
        sounds_on_off = true;
    }
	
	
    public void Update()
    {
        // An odd musicon_off means music on. The AudioSource on the object named GameObject is
        // muted or unmuted every frame to match, so a toggle made in OnGUI takes effect on the
        // next frame.
        if ((GlobalController.gameEnvManager.musicon_off%2)==1)
        {
            GameObject.Find("GameObject").GetComponent<AudioSource>().mute=false;
        }
        else
        {
            GameObject.Find("GameObject").GetComponent<AudioSource>().mute=true;
        }
    }
	
	
    public void OnGUI()
    {
        // When main_menu is true the start screen is shown; when it is false the options screen is
        // shown.
        if (main_menu)	
        {
			GUI.skin = facebook;
            // Buttons are laid out as fractions of the screen, e.g. x = 0.02 × 1000 = 20 px on a
            // 1000 px wide screen.
            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.9f, Screen.width * 0.15f, Screen.height * 0.1f), string.Empty))
            	{
                    // Sets the share flag and saves it at once, so the flag is stored in
                    // option.xml.
                    GlobalController.gameEnvManager.scoreshare = 1;
                    GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");
				}
            
			GUI.skin = twitter;
            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.9f, Screen.width * 0.15f, Screen.height * 0.1f), string.Empty))
            {
				Application.OpenURL("WWW.twitter.com");
            }
            
			GUI.skin = shop;
            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.6f, Screen.width * 0.45f, Screen.height * 0.4f), string.Empty))
            {
				// Loads the scene named shop and leaves this menu.
				Application.LoadLevel("shop");
            }
            GUI.skin = watch_coin;
            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.9f, Screen.width * 0.2f, Screen.height * 0.1f), string.Empty))
            {
				Application.OpenURL("www.facebook.com");
            }
			
            GUI.skin = option;
            if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.05f, Screen.width * 0.2f, Screen.height * 0.1f), string.Empty))
            {
				main_menu = false;
            }
			
            GUI.skin = taptoplay;
            if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.15f), string.Empty))
            {
				Application.LoadLevel("game_scene");
            }
			
            GUI.skin = play;
            // This last button spans the whole screen, Screen.width by Screen.height from the
            // top-left corner, and also loads game_scene.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height)
            , string.Empty))
            {
				Application.LoadLevel("game_scene");
            }
        }
        else
        {
            // The counter's parity picks the skin, so the button shows the current state.
            if ((GlobalController.gameEnvManager.musicon_off%2)==1)
            {
                GUI.skin = music_on;
            }
            else
            {
                GUI.skin = music_off;
            }
			
            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.1f, Screen.width * 0.4f, Screen.height * 0.1f), string.Empty))
            {
				GlobalController.gameEnvManager.musicon_off = GlobalController.gameEnvManager.musicon_off + 1;
                // The counter wraps after 11 to 0. Because 0 to 11 holds twelve values, each press
                // still flips parity: 11 (odd, on) becomes 12, which wraps to 0 (even, off).
                if (GlobalController.gameEnvManager.musicon_off > 11)
                {
                    GlobalController.gameEnvManager.musicon_off = 0;
                }

				// Each press is saved right away, so the file matches the last toggle.
				GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");
            }
            
            
            if ((GlobalController.gameEnvManager.soundson_off%2)==1)
            {
                GUI.skin = sounds_on;
            }
                else
            {
                GUI.skin = sounds_off;
            }
            
			if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.1f), string.Empty))
            {
                // This is the same wrapping counter as music: odd means on, and 11 wraps to 0.
                GlobalController.gameEnvManager.soundson_off = GlobalController.gameEnvManager.soundson_off + 1;
                if (GlobalController.gameEnvManager.soundson_off > 11)
                {
                    GlobalController.gameEnvManager.soundson_off = 0;
                }

				GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");
            }
			
            GUI.skin = menu;
            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), string.Empty))
            {
				// Returns to the start screen on the next OnGUI pass.
				main_menu = true;
            }
        }
    }
}
