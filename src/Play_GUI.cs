/*
 * Draws the in-run HUD and runs the continue-run popup. OnGUI uses immediate-mode GUI to draw a
 * pause button, power-up buttons that spend stored counts and save them to option.xml, the
 * distance and coin boxes, a growing lose-life effect and a draining bar for each active power-up.
 * Update counts frames while each GameAttribute power-up flag is set. showPopup pauses the game
 * and picks a continue mode from m_nPopIndex. OnClickContinue then either starts the mode's action
 * or, once m_bShowVideo is true, calls resumeGame, which unpauses, grants a life and moves on to
 * the next mode.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class Play_GUI : MonoBehaviour {

	public GUISkin coinSkin;
	public GUISkin scoreSkin;
	public GUISkin pauseSkin;
	public GUISkin savemSkin;
	
	public GUISkin pocketSkin;    // pocket_key
	public GUISkin louisSkin;     // Louis Bag
	public GUISkin maseSkin;      // hair nymph
	public GUISkin shoesSkin;     // Shoes
	
	public GUISkin bonusSkin;	
	public GUISkin life_pack;
	public GUISkin minus_life;	
	
	public int bonus_show=0;
	
	/// <summary>
	/// Update adds one to each of these per frame while the matching GameAttribute flag is true and
	/// sets it to 0 otherwise; the bars in OnGUI use GameAttribute's own timers.
	/// </summary>
	public int pocket_time = 0;	
	public int shoes_time  = 0;
	public int louis_time  = 0;	
	public int fly_time    = 0;
	public int mase_time   = 0;
	/// <summary>
	/// Setting this to true starts the lose-life effect in OnGUI, which sets it back to false when
	/// the effect ends.
	/// </summary>
	public bool decrease_life = false;
	
	/// <summary>
	/// Size and position of the lose-life box, grown by each OnGUI call and reset to 0 when the
	/// effect ends.
	/// </summary>
	float minusLifeWidth = 0;
	float minusLifeHeight = 0;
	float minusLifeX = 0;
	float minusLifeY = 0;
	
	private string     directPath;
    private string     sub_dir_path;
    private string     file_name;
	public string dataPath;
	
	public GUISkin NumberSkin;
	public GUISkin CountSkin;
	string str;
	
	/// <summary>
	/// Set in Start to the instance that started most recently.
	/// </summary>
	public static Play_GUI	playgui;	

	public GameObject 		m_wndPopup;	
	public Text				m_btnContinue;

	public int				m_nPopIndex;        // 0: reward advert_1, 1: reward advert_2; 2: Facebook sharing; 3: Normal Game Ranking;
	/// <summary>
	/// 0 after Start or resumeGame, 1 after OnClickEnd.
	/// </summary>
	public int				m_nSelAnswer;

	/// <summary>
	/// True once the popup's action has started (video or login callback). While it is true the
	/// next Continue click resumes the run, and OnGUI draws nothing.
	/// </summary>
	bool                    m_bShowVideo = false;

	void Start ()
	{
		playgui = this;
		bonus_show = 0;
		dataPath = Application.persistentDataPath;
			
		directPath   = "/gui_stuff/";
		sub_dir_path = "iPad/";
        file_name    = "shop_back.png";
		
		GlobalController.LoadGameEnvironment();
		// Integer math scales the font to screen width: a 1920-pixel-wide screen gives
		// 80*1920/1000 = 153.
		NumberSkin.label.fontSize = 80 * Screen.width/1000;
		CountSkin.label.fontSize = 80 * Screen.width/1000;
		m_nSelAnswer		=	0;

	}


	/// <summary>
	/// Copies the run distance into the score and raises the high score if needed, then pauses the
	/// game before choosing what the popup offers.
	/// </summary>
	public void showPopup()
	{
		GlobalController.gameEnvManager.score = (int)GameAttribute.gameAttribute.distance;
		GameStateManager.Score = GlobalController.gameEnvManager.score;
		if(GameStateManager.HighScore < GameStateManager.Score)
			GameStateManager.HighScore = GameStateManager.Score;
		
		GameAttribute.gameAttribute.pause = true;
		// Video modes fall through when no video can play: index 0 with no video becomes 1, then
		// 2, so the popup offers invites instead.
		if (m_nPopIndex == 0) {
			if(!Adcolony_insert.ad_colony.canPlayVieo())
				m_nPopIndex++;
		}
		if (m_nPopIndex == 1) {
			if(!Adcolony_insert.ad_colony.canPlayVieo())
				m_nPopIndex++;			
		}
		if(m_nPopIndex == 0 || m_nPopIndex == 1) 
		{
			m_btnContinue.text	=	"Watch video to continue run";			
		} 
		else if (m_nPopIndex == 2) 
		{
			m_btnContinue.text	=	"Invite friends to continue run";
			
		}
		else 
		{
			// Mode 3 starts a login with FBLoginSuccess as the callback and returns before the
			// popup is activated.
			Prime31.SS_PluginManager.Instance().OnLogin (1,FBLoginSuccess);		
			m_btnContinue.text	=	"Watch ranking to continue run";
			return;
		}

		m_wndPopup.SetActive(true);
	}

	public void OnClickContinue()
	{
		// In video modes the flag is set as soon as the video is started, so the next click
		// resumes without any further check.
		if ((!m_bShowVideo) && Adcolony_insert.ad_colony.canPlayVieo ()) {
			if (m_nPopIndex == 0 || m_nPopIndex == 1) {
				m_bShowVideo = true;
				m_btnContinue.text	=	"Continue";
				Adcolony_insert.ad_colony.Watch_For_Coin();
				return;
			}

		}
		
		// Invite mode waits for FBLoginSuccess to set m_bShowVideo before a later click can
		// resume.
		if((!m_bShowVideo) && m_nPopIndex == 2) 
		{
			Prime31.SS_PluginManager.Instance().OnLogin(0,FBLoginSuccess);
			return;
		} 
		
		if(!m_bShowVideo && m_nPopIndex == 3)
			return;
		
		if(m_bShowVideo) 
		{
			resumeGame();      // when choose yes, go back;
			return;
		}
	}
	
	void FBLoginSuccess()
	{
		m_bShowVideo = true;
		m_btnContinue.text	=	"Continue";
	}

	/// <summary>
	/// Declines to continue: hides the popup and unpauses without granting a life or advancing
	/// m_nPopIndex.
	/// </summary>
	public void OnClickEnd()
	{
		m_nSelAnswer = 1;
		m_wndPopup.SetActive(false);
		GameAttribute.gameAttribute.pause = false;
	}

	/// <summary>
	/// Cycles the continue mode 0→1→2→3→0, so each successful continue offers the next kind of
	/// action next time.
	/// </summary>
	void resumeGame()
	{
		m_nPopIndex++;
		m_nPopIndex %= 4;
		m_bShowVideo = false;

		m_nSelAnswer		=	0;
		m_wndPopup.SetActive(false);
		GameAttribute.gameAttribute.pause = false;

		GameAttribute.gameAttribute.life ++;        // player increase life;
	}
	
	/// <summary>
	/// Each counter measures how many frames its power-up flag has stayed on.
	/// </summary>
	void Update()
	{
		if(GameAttribute.gameAttribute.run_with_shoes)
			shoes_time ++;
		else
			shoes_time = 0;		
		if(GameAttribute.gameAttribute.pocket_bag)
			pocket_time ++;
		else
			pocket_time = 0;
		if(GameAttribute.gameAttribute.louis_bag)
			louis_time ++;
		else
			louis_time = 0;
		
		if(GameAttribute.gameAttribute.fly_with_hero)
			fly_time ++;
		else
			fly_time = 0;
		
		if(GameAttribute.gameAttribute.mase)
			mase_time ++;
		else
			mase_time = 0;
	}
	
	void OnGUI()
	{	
		// The whole HUD is hidden while a continue is pending.
		if(!m_bShowVideo)
		{
			GUI.skin = pauseSkin;
			// The first press pauses the game. A second press unpauses it only if the popup is not
			// showing, so the popup cannot be bypassed.
			if(GUI.Button(new Rect(0,0 , Screen.width*0.12f , Screen.height*0.07f),""))
			{
				if(!GameAttribute.gameAttribute.pause)
					GameAttribute.gameAttribute.pause = true;
				else if(!m_wndPopup.activeSelf)
					GameAttribute.gameAttribute.pause = false;
			}
			
			// Each power-up button appears only while its stored count is above zero. A click
			// turns the effect on, restarts its GameAttribute timer, spends one and saves the file
			// at once, and the count is drawn beside the button.
			if(GlobalController.gameEnvManager.pocket_have>0)
			{
				GUI.skin = pocketSkin;
				if(GUI.Button(new Rect(Screen.width*0.22f , 0 , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					GameAttribute.gameAttribute.pocket_bag = true;	
					GameAttribute.gameAttribute.pocket_time = 0;
					GlobalController.gameEnvManager.pocket_have --;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}
				
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.pocket_have;
				GUI.Label(new Rect(Screen.width*0.29f,Screen.height*0.02f, Screen.width*0.05f,Screen.height*0.05f),str);	
			}	
			
			if(GlobalController.gameEnvManager.mase_have>0)
			{
				GUI.skin = maseSkin;
				if(GUI.Button(new Rect(Screen.width*0.34f , 0 , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					GameAttribute.gameAttribute.mase = true;	
					GameAttribute.gameAttribute.mase_time = 0;
					GlobalController.gameEnvManager.mase_have -- ;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}
				
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.mase_have;
				GUI.Label(new Rect(Screen.width*0.41f,Screen.height*0.02f, Screen.width*0.05f,Screen.height*0.05f),str);	
			}	
			
			if(GlobalController.gameEnvManager.fly_have>0)
			{
				GUI.skin = savemSkin;
				if(GUI.Button(new Rect(Screen.width*0.46f , 0 , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					GameAttribute.gameAttribute.fly_with_hero = true;	
					GameAttribute.gameAttribute.fly_time = 0;
					GlobalController.gameEnvManager.fly_have -- ;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}
				
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.fly_have;
				GUI.Label(new Rect(Screen.width*0.53f,Screen.height*0.02f, Screen.width*0.05f,Screen.height*0.05f),str);	
			}	
			
			if(GlobalController.gameEnvManager.shoes_have>0)
			{
				GUI.skin = shoesSkin;
				if(GUI.Button(new Rect(Screen.width*0.58f , 0 , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					GameAttribute.gameAttribute.run_with_shoes = true;	
					GameAttribute.gameAttribute.run_shoes_time = 0;
					GlobalController.gameEnvManager.shoes_have -- ;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}	
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.shoes_have;
				GUI.Label(new Rect(Screen.width*0.65f,Screen.height*0.02f, Screen.width*0.05f,Screen.height*0.05f),str);
			}
			
			if(GlobalController.gameEnvManager.louis_have>0)
			{
				GUI.skin = louisSkin;
				if(GUI.Button(new Rect(Screen.width*0.58f , Screen.height*0.08f , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					GameAttribute.gameAttribute.louis_bag = true;	
					GameAttribute.gameAttribute.louis_time = 0;
					GlobalController.gameEnvManager.louis_have -- ;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}
				
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.louis_have;
				GUI.Label(new Rect(Screen.width*0.65f,Screen.height*0.1f, Screen.width*0.05f,Screen.height*0.05f),str);
			}
				
			if(GlobalController.gameEnvManager.life_pack>0)
			{
				GUI.skin = life_pack;
				if(GUI.Button(new Rect(Screen.width*0.46f , Screen.height*0.08f , Screen.width*0.12f , Screen.height*0.07f),""))
				{
					// A life pack adds three lives at once, so the label beside it shows packs
					// times three: 2 packs show 6.
					GameAttribute.gameAttribute.life_pack = true;
					GameAttribute.gameAttribute.life += 3;
					GlobalController.gameEnvManager.life_pack -- ;
					GlobalController.gameEnvManager.SaveXml(dataPath + "/option.xml");	
				}
					
				GUI.skin = CountSkin;
				str = "" + GlobalController.gameEnvManager.life_pack*3;
				GUI.Label(new Rect(Screen.width*0.53f,Screen.height*0.1f, Screen.width*0.05f,Screen.height*0.05f),str);
			}
			
			scoreSkin.box.fontSize = 80 * Screen.width/1000;
			GUI.skin =scoreSkin;
			str = "" + (int)GameAttribute.gameAttribute.distance;
			GUI.Box(new Rect(Screen.width*0.7f , 0 , Screen.width*0.3f , Screen.height*0.07f),str);
			
			coinSkin.box.fontSize = 80 * Screen.width/1000;
			GUI.skin =coinSkin;
			str = "" + GameAttribute.gameAttribute.coin;
			GUI.Box(new Rect(Screen.width*0.7f , Screen.height*0.08f , Screen.width*0.3f , Screen.height*0.07f),str);



			GUI.skin = minus_life;			
			// Each OnGUI call grows the box by 1% of the screen in each direction and keeps it
			// centred horizontally, with its bottom edge at mid-screen. Once its top edge goes
			// above the screen, after about 51 calls, the effect resets.
			if(decrease_life)
			{
				minusLifeWidth = minusLifeWidth + Screen.width*0.01f;
				minusLifeHeight = minusLifeHeight + Screen.height*0.01f;
				minusLifeX = Screen.width/2f - minusLifeWidth/2;
				minusLifeY = Screen.height/2f - minusLifeHeight;
				GUI.Box(new Rect(minusLifeX , minusLifeY , minusLifeWidth , minusLifeHeight),"");
				if(minusLifeY<0)
				{
					minusLifeWidth = 0; minusLifeHeight = 0; minusLifeX = 0;	minusLifeY = 0;
					decrease_life = false;
				}
			}

			if(GameAttribute.gameAttribute.run_with_shoes)
			{
				GUI.skin = shoesSkin;
				GUI.Box(new Rect(Screen.width*0.02f , Screen.height*0.9f , Screen.width*0.08f , Screen.height*0.08f),"");
				GUI.skin = bonusSkin;
				// The bar shrinks from 20% of the screen width as the timer rises. At 0.002 per
				// tick it is full at 0, half at 250 and empty at 500; past that the width turns
				// negative.
				GUI.Box(new Rect(Screen.width*0.1f , Screen.height*0.9f,Screen.width*0.2f*(1-GameAttribute.gameAttribute.run_shoes_time*0.002f) , Screen.height*0.03f),"");
			}
			
			if(GameAttribute.gameAttribute.pocket_bag)
			{
				GUI.skin = pocketSkin;
				GUI.Box(new Rect(Screen.width*0.02f , Screen.height*0.8f , Screen.width*0.08f , Screen.height*0.08f),"");
				GUI.skin = bonusSkin;
				GUI.Box(new Rect(Screen.width*0.1f , Screen.height*0.8f,Screen.width*0.2f*(1-GameAttribute.gameAttribute.pocket_time*0.002f) , Screen.height*0.03f),"");
			}
			
			if(GameAttribute.gameAttribute.louis_bag)
			{
				GUI.skin = louisSkin;
				GUI.Box(new Rect(Screen.width*0.02f , Screen.height*0.7f , Screen.width*0.08f , Screen.height*0.08f),"");
				GUI.skin = bonusSkin;
				// The rates differ per power-up: 0.001428 empties at about 700, fly's 0.0025 at
				// 400 and mase's 0.005 at 200.
				GUI.Box(new Rect(Screen.width*0.1f , Screen.height*0.7f,Screen.width*0.2f*(1-GameAttribute.gameAttribute.louis_time*0.001428f) , Screen.height*0.03f),"");
			}
			
			if(GameAttribute.gameAttribute.fly_with_hero)
			{
				GUI.skin = savemSkin;
				GUI.Box(new Rect(Screen.width*0.02f , Screen.height*0.6f , Screen.width*0.08f , Screen.height*0.08f),"");
				GUI.skin = bonusSkin;
				GUI.Box(new Rect(Screen.width*0.1f , Screen.height*0.6f,Screen.width*0.2f*(1-GameAttribute.gameAttribute.fly_time*0.0025f) , Screen.height*0.03f),"");
			}
			if(GameAttribute.gameAttribute.mase)
			{
				GUI.skin = maseSkin;
				GUI.Box(new Rect(Screen.width*0.02f , Screen.height*0.5f , Screen.width*0.08f , Screen.height*0.08f),"");
				GUI.skin = bonusSkin;
				GUI.Box(new Rect(Screen.width*0.1f , Screen.height*0.5f,Screen.width*0.2f*(1-GameAttribute.gameAttribute.mase_time*0.005f) , Screen.height*0.03f),"");
			}
		}
	}
}
