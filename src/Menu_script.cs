/*
 * Draws a main menu and an options panel with immediate-mode GUI, and the main_menu flag chooses
 * which one OnGUI shows. Start reads the saved character ID and calls
 * GlobalController.LoadGameEnvironment, which sets up the shared gameEnvManager. Update then mutes
 * or unmutes the scene's music source every frame from musicon_off. The options buttons advance
 * that counter and its sound counterpart, then write them to option.xml. Plugin enable and disable
 * calls are forwarded, and a profile picture passed to the callback is drawn once it is set.
 */
using UnityEngine;


using Prime31;

public class Menu_script : MonoBehaviour {

	public bool main_menu;
	public bool music_on_off, sounds_on_off;
	public GUISkin facebook,twitter;
	public GUISkin[] shop;
	public GUISkin option, music_on, music_off, sounds_on, sounds_off, taptoplay, menu, watch_coin;
	public string dataPath;
	private Texture2D m_tFacebookProfilePicture;
	private int characterID;
	void OnEnable()
	{
		SS_PluginManager.Instance().OnEnable();
	}
	void OnDisable()
	{
		SS_PluginManager.Instance().OnDisable();
	}
	// Use this for initialization
	void Start () {
		// Defaults to 1 when nothing is saved. The value indexes shop in OnGUI, so it must lie
		// within that array's bounds.
		characterID = PlayerPrefs.GetInt ("curCharacterID", 1);
		main_menu = true;
		dataPath = Application.persistentDataPath; 
		GlobalController.LoadGameEnvironment ();
		music_on_off = true;
		sounds_on_off = true;
	}
	void Awake()
	{
	}
	
	// Update is called once per frame
	void Update () {

		// Odd counter values mean on and even values mean off, so 3 unmutes and 4 mutes. The
		// object named "GameObject" is looked up again on every frame.
		if (GlobalController.gameEnvManager.musicon_off % 2 == 1) {
		
			GameObject.Find ("GameObject").GetComponent<AudioSource> ().mute = false;
		} else {
			
			GameObject.Find ("GameObject").GetComponent<AudioSource> ().mute = true;
		}

	}

	void OnGUI()
	{

		// While the invite view flag is set, no button is drawn at all.
		if(!GameStateManager.m_bShowInviteView){
				if(main_menu)
				{
					GUI.skin=facebook;
					// Rectangles are fractions of the screen size, so the layout scales with
					// resolution. The empty label leaves the skin's images to show each button.
					if(GUI.Button( new Rect( Screen.width * 0.02f , Screen.height * 0.9f , Screen.width * 0.15f  , Screen.height * 0.1f  ) , "" ))
					{
						SS_PluginManager.Instance().OnLogin(0 ,null);
					}
					if(m_tFacebookProfilePicture != null)
					{
						// Drawn at a fixed 200 by 200 pixels in the top-left corner, unlike the
						// scaled buttons.
						GUI.DrawTexture(new Rect(0,0,200,200), m_tFacebookProfilePicture);
					}
					GUI.skin=twitter;
					if(GUI.Button( new Rect( Screen.width * 0.2f , Screen.height * 0.9f , Screen.width * 0.15f  , Screen.height * 0.1f  ) , "" ))
					{
						SS_PluginManager.Instance().PostToTwitter("Testing Twitter");
					}
						GUI.skin=shop[characterID];
					if(GUI.Button( new Rect( Screen.width * 0.55f , Screen.height * 0.6f , Screen.width * 0.45f  , Screen.height * 0.4f  ) , "" ))
					{
						Application.LoadLevel("shop");
					}
						GUI.skin=watch_coin;
					if(GUI.Button( new Rect( Screen.width * 0.35f , Screen.height * 0.9f , Screen.width * 0.2f  , Screen.height * 0.1f  ) , "" ))
					{
						Adcolony_insert.ad_colony.Watch_For_Coin();
					}
					GUI.skin=option;
					if(GUI.Button( new Rect( Screen.width * 0.8f , Screen.height * 0.05f , Screen.width * 0.2f  , Screen.height * 0.1f  ) , "" ))
					{
						main_menu = false;
					}
						GUI.skin=taptoplay;
					if(GUI.Button( new Rect( Screen.width * 0.5f , Screen.height * 0.25f , Screen.width * 0.4f  , Screen.height * 0.15f  ) , "" ))
					{
						Application.LoadLevel("game_scene");
					}
				}else
				{

					if(GlobalController.gameEnvManager.musicon_off % 2 ==1)
					{
						GUI.skin=music_on;
					}else
					{
						GUI.skin=music_off;
					}

					if(GUI.Button( new Rect( Screen.width * 0.02f , Screen.height * 0.1f , Screen.width * 0.4f  , Screen.height * 0.1f  ) , "" ))
					{
						GlobalController.gameEnvManager.musicon_off++;
						// Wrapping keeps the parity flip intact: 11 (on) becomes 12, which resets
						// to 0 (off), and the next click gives 1 (on).
						if(GlobalController.gameEnvManager.musicon_off > 11)
						{
							GlobalController.gameEnvManager.musicon_off = 0;
						}
						
						// Saved under persistentDataPath after every click, not only when leaving
						// the panel.
						GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");
					}

					// Here this counter only chooses the button skin.
					if(GlobalController.gameEnvManager.soundson_off % 2 ==1)
					{
						GUI.skin=sounds_on;
					}else
					{
						GUI.skin=sounds_off;
					}
					if(GUI.Button( new Rect( Screen.width * 0.02f , Screen.height * 0.2f , Screen.width * 0.4f  , Screen.height * 0.1f  ) , "" ))
					{
						GlobalController.gameEnvManager.soundson_off++;
						if(GlobalController.gameEnvManager.soundson_off > 11)
						{
							GlobalController.gameEnvManager.soundson_off = 0;
						}
						
						GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");
					}
					GUI.skin=menu;
					if(GUI.Button( new Rect( Screen.width * 0.02f , Screen.height * 0.8f , Screen.width * 0.2f  , Screen.height * 0.1f  ) , "" ))
					{
						main_menu = true;
					}

				}
		
		}


	}
	public void OnFacebookProfilePictureCallback( Texture2D p_tProfilePic )
	{
		// OnGUI draws the stored texture on its next pass while the main menu is shown.
		m_tFacebookProfilePicture = p_tProfilePic;
	}
}
