/*
 * Runs a Unity immediate-mode main menu. On each GUI pass, OnGUI draws one of six full-screen
 * screens, chosen by the doWindow0 to doWindow5 flags. Buttons switch screens by clearing every
 * other flag and setting one. They also set the static playMenuA or playMenuB flags, which Update
 * turns into a single sound and then clears. Most main-menu buttons show the current interstitial
 * ad and replace it with a freshly requested one. Start restores the saved player name, sizes the
 * windows and loads the first ad, and level buttons load a scene after switching to the loading
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using GoogleMobileAds.Api;

[Serializable]
public class MainMenu: MonoBehaviour{

	public GUISkin skin;
	/// <summary>
	/// Start creates the first instance. Most buttons call Show on it and then assign a new
	/// instance with its own request, so every show uses whichever instance was loaded last.
	/// </summary>
	public InterstitialAd interstitial;

	//Windows
	public bool doWindow0 = true;
	/// <summary>
	/// OnGUI tests these flags from 0 to 5, and each drawn branch clears the others. If several are
	/// set at once, the lowest-numbered one wins that pass and the rest are cleared.
	/// </summary>
	public bool doWindow1;
	public bool doWindow2;
	public bool doWindow3;
	public bool doWindow4;
	public bool doWindow5;

	//Fancy menu
	private object leafOffset;
	/// <summary>
	/// These fields hold floats boxed as object. The drawing helpers store float arithmetic into
	/// them and unbox with (float), so storing any other numeric type here would make those casts
	/// throw InvalidCastException.
	/// </summary>
	private object frameOffset;
	private object skullOffset;
	private object RibbonOffsetX;
	private object FrameOffsetX;
	private object SkullOffsetX;
	private object RibbonOffsetY;
	private object FrameOffsetY;
	private object SkullOffsetY;
	private object WSwaxOffsetX;
	private object WSwaxOffsetY;
	private object WSribbonOffsetX;
	private object WSribbonOffsetY;
	/// <summary>
	/// Number of middle spike pieces, set by AddSpikes on each call.
	/// </summary>
	private int spikeCount;


	//Window Rectangles
	private Rect windowRect0 ;
	/// <summary>
	/// Start sets all six rectangles to the same oversized rect. GUI.Window returns them again each
	/// pass, so a window that moves keeps its new place.
	/// </summary>
	private Rect windowRect1 ;
	private Rect windowRect2 ;
	private Rect windowRect3 ;
	private Rect windowRect4 ;
	private Rect windowRect5 ;

	//Menu Textures
	public Texture playTexture;
	public Texture loadGameTexture;
	public Texture helpTexture;
	public Texture optionsTexture;
	public Texture creditsTexture;
	public Texture quitTexture;
	[NonSerialized]
	public static bool ToggleBTN = false; 
	//Names
	public string PlayerNAME = "Player";
	/// <summary>
	/// Holds the name read from PlayerPrefs in Start, before it is copied into PlayerNAME.
	/// </summary>
	public string SavedNAME;
	public string gameName = "Saudia With Love";


	//Tips
	public string[] helps = new string[] {
		"Background Story:",
		"A Arab Saudi Guy goes near to his girl house and try to talk with her from the Window and give ",
		"her the message that he wants from her to read but the father sees this and close the window ",
		"and start shouting on the guy and the girl closes the window and grab the girl from her hand to ",
		"take her to unknown location.",
		" ",
		"While the father is grabbing his daughter he starts shouting on his people to go and give the hero ",
		"a lesson and stop him from delivering the message and here the game starts…",
		" ",
		"Game Controls:",
		"Run: Use right & Left arrow to move the character left & right.",
		"Jump: Use Jump Button",
		"Gun Fire: Use Gun Fire button, it will fire only when enemy is firing towards you.",
		"Shoe Throw: Any time you can throw shoe towards the enemy who are in side view.",
		"Kick: Use kick button.",
		"Punch: Use the punch button.",
		"Ghotra: Use this to fight with special ability. Hero uses this for face-to-face fight.",
		"Kabsa Time: Special power where hero will get lot of energy."
		};

	// Game Credits
	public string[] credits = new string[] {
		"A Sollevan Initiative",
		"Developed by Sollevan"
	};

	/// <summary>
	/// DoMyWindow3 indexes entries 0 and 1 here and in credits, so both arrays need at least two
	/// entries or the credits screen throws IndexOutOfRangeException.
	/// </summary>
	public Texture[] creditIcons;

	public AudioClip menuA;
	public AudioClip menuB;
	/// <summary>
	/// Static one-shot sound requests. Whatever sets them, the next Update plays the matching clip
	/// once and clears the flag, so setting one several times in a frame still gives one sound.
	/// </summary>
	[NonSerialized]
	public static bool playMenuA = false;
	[NonSerialized]
	public static bool playMenuB = false;

	/// <summary>
	/// Number of saved-game entries seen in the current DoMyWindow2 pass. OnGUI resets it to 0 just
	/// before drawing window 2, so it never grows across passes.
	/// </summary>
	private int count;
	public Texture2D loadingScreen;
	/// <summary>
	/// Full-screen picture drawn by the window 5 branch when level is 0; loadingScreen is drawn for
	/// any other level.
	/// </summary>
	public Texture level1LoadingScreen;

	private int loadGameTimer;
	/// <summary>
	/// Set by the Load Game button. When the window 5 branch sees it, it clears it and switches to
	/// window 2, so Load Game shows the loading picture for one GUI pass and then the saved-games
	/// screen.
	/// </summary>
	private bool isLoadGame;
	/// <summary>
	/// The Play button sets this from ConstantScript.getLevelCompleted and the Level 1 button sets
	/// it to 0. The other level buttons leave it as it was, and it only affects which loading
	/// picture window 5 draws.
	/// </summary>
	private int level;

	/// <summary>
	/// Together with adCounter, this gates the single CBUIManager.ShowInterstitial call made from
	/// Update; both are reset in Start.
	/// </summary>
	private bool showAd;
	private int adCounter;

	public Texture moreGames;
	public Texture vicGames;
	public Texture rateNow;
	/// <summary>
	/// Passed to every InterstitialAd created here, in Start and after each show.
	/// </summary>
	public string adUnitId; 

	/// <summary>
	/// Builds the request used by every LoadAd call in this class. It adds the simulator and one
	/// device as test devices, a keyword, targeting fields, a child-directed flag of false and a
	/// background-colour extra, so a change here affects every ad load.
	/// </summary>
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	/// <summary>
	/// Draws a row made of a left cap, spikeCount middle pieces and a right cap. The count is
	/// floor(winX - 152) / 22, truncated to int; for example, winX 400 gives 248 / 22 = 11.27,
	/// which becomes 11 middle pieces. Any winX below 174 gives 0, and a negative result also skips
	/// the loop.
	/// </summary>
	public virtual void AddSpikes(float winX){
		spikeCount = (int)(Mathf.Floor(winX-152)/22);
		GUILayout.BeginHorizontal();
		GUILayout.Label(string.Empty, "SpikeLeft");
			for (int i = 0; i < spikeCount; i++) {
				GUILayout.Label(string.Empty, "SpikeMid");
			
			}
		
		GUILayout.Label(string.Empty, "SpikeRight");
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// Places three decorations around the horizontal centre topX / 2. For topX 800 the leaf lands
	/// at x 336, the frame at 373 and the skull at 380, at fixed heights of 18, 3 and 12. Drawing
	/// order puts the skull on top.
	/// </summary>
	public virtual void FancyTop(float topX){
		leafOffset = topX/2-64;
		frameOffset = topX/2-27;
		skullOffset = topX/2-20;
		GUI.Label(new Rect((float)leafOffset, 18, 0, 0), string.Empty, "GoldLeaf");
		GUI.Label(new Rect((float)frameOffset, 3, 0, 0), string.Empty, "IconFrame");
		GUI.Label(new Rect((float)skullOffset, 12, 0, 0), string.Empty, "Skull");
	}

	/// <summary>
	/// Offsets are taken back from the point (x, y). For (500, 400) the wax goes at (380, 285) and
	/// the ribbon at (386, 317). The ribbon is drawn first so the seal paints over it.
	/// </summary>
	public virtual void WaxSeal(float x, float y){
		WSwaxOffsetX = x-120;
		WSwaxOffsetY = y-115;
		WSribbonOffsetX = x-114;
		WSribbonOffsetY = y-83;
		GUI.Label(new Rect((float)WSribbonOffsetX, (float)WSribbonOffsetY, 0, 0), string.Empty, "RibbonBlue");
		GUI.Label(new Rect((float)WSwaxOffsetX, (float)WSwaxOffsetY, 0, 0), string.Empty, "WaxSeal");
	}

	/// <summary>
	/// Anchors a badge at (x, y) with the ribbon 22 pixels lower, the frame 3 to the right and the
	/// skull at (x + 10, y + 9). Drawing ribbon, frame and skull in that order stacks the skull on
	/// top.
	/// </summary>
	public virtual void DeathBadge(float x, float y){
		RibbonOffsetX = x;
		FrameOffsetX = x+3;
		SkullOffsetX = x+10;
		RibbonOffsetY = y+22;
		FrameOffsetY = y;
		SkullOffsetY = y+9;
		GUI.Label(new Rect((float)RibbonOffsetX, (float)RibbonOffsetY, 0, 0), string.Empty, "RibbonRed");
		GUI.Label(new Rect((float)FrameOffsetX, (float)FrameOffsetY, 0, 0), string.Empty, "IconFrame");
		GUI.Label(new Rect((float)SkullOffsetX, (float)SkullOffsetY, 0, 0), string.Empty, "Skull");
	}
	
	//Main Menu
	public virtual void DoMyWindow0(int windowID){
		// Only the title and spacing use automatic layout. The menu buttons use GUI.Button with
		// absolute rects built from the screen size, so they ignore the layout groups around them.
		// On a 1280x720 screen, Play sits at (320, 205.7) and is 426x120, because the int division
		// width / 3 drops the fraction.
		GUILayout.BeginVertical();
			GUILayout.Space(2);
			// A null or empty name shows the title alone; otherwise the title is followed by a
			// welcome with the name.
			if (PlayerNAME == string.Empty || PlayerNAME == null) {
				GUILayout.Label("Saudia With Love");
			} else {
				GUILayout.Label("Saudia With Love" + " " + "Welcome "  + PlayerNAME);
			}

			GUILayout.BeginHorizontal();

			GUILayout.Space(Screen.width/6);

			GUILayout.BeginVertical();
				GUILayout.BeginHorizontal();
				// Play shows the current ad and requests a new one, switches to the loading screen
				// and queues sound A. It then loads a scene chosen from the completed-level value.
				if(GUI.Button(new Rect (Screen.width/4, Screen.height/3.5f, Screen.width/3, Screen.height/6), playTexture,GUIStyle.none)){
				interstitial.Show();
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
					doWindow0 = false;
						doWindow1 = false;
					doWindow2 = false;
						doWindow3 = false;
					doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuA = true;
						level = ConstantScript.getLevelCompleted();
						// Value-to-scene map: 0 to 3 load Level01 to Level04, 4 loads Level06, 5
						// loads Level07, 6 loads Level08, 7 loads Level08a, 8 loads Level09 and 9
						// loads Level10. Any other value loads no scene and leaves the menu on the
						// loading picture.
						if (level == 0)
						{
							Application.LoadLevel("Level01");
						}

						if (level == 1)
						{
							Application.LoadLevel("Level02");
						}

						if (level == 2)
						{
							Application.LoadLevel("Level03");
						}

						if (level == 3)
						{
							Application.LoadLevel("Level04");
						}

						if (level == 4)
						{
							Application.LoadLevel("Level06");
						}

						if (level == 5)
						{
							Application.LoadLevel("Level07");
						}

						if (level == 6)
						{
							Application.LoadLevel("Level08");
						}

						if (level == 7)
						{
							Application.LoadLevel("Level08a");
						}

						if (level == 8)
						{
							Application.LoadLevel("Level09");
						}

						if (level == 9)
						{
							Application.LoadLevel("Level10");
						}
				}

				GUILayout.Space(15);
							
				// Goes through window 5 with isLoadGame set, so the next OnGUI pass redirects to
				// the saved-games window 2. It queues sound B and also calls
				// CBUIManager.ShowInterstitial before replacing the ad.
				if(GUI.Button(new Rect (Screen.width/4+Screen.width/4, Screen.height/3.25f, Screen.width/3, Screen.height/6), loadGameTexture,GUIStyle.none)){
				interstitial.Show();
				doWindow0 = false;
						doWindow1 = false;
					doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						isLoadGame = true;
						doWindow2 = false;
						MainMenu.playMenuB = true;
					CBUIManager.ShowInterstitial();
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();


				// Opens the options window 1 and queues sound A. The ad is shown and then
				// replaced.
				if(GUI.Button(new Rect (Screen.width/4, Screen.height/2.3f, Screen.width/3f, Screen.height/6), optionsTexture,GUIStyle.none)){
				interstitial.Show();
				doWindow0 = false;
						doWindow2 = false;
					doWindow3 = false;
						doWindow4 = false;
						doWindow5 = false;
						doWindow1 = true;
						MainMenu.playMenuA = true;

					CBUIManager.ShowInterstitial();
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				}

				GUILayout.Space(15);
							
				// Opens the help window 4 and queues sound B. The ad instance is replaced twice
				// here, so only the second request's instance is kept.
				if(GUI.Button(new Rect (Screen.width/4+Screen.width/4, Screen.height/2.18f, Screen.width/3, Screen.height/6), helpTexture,GUIStyle.none)){
					interstitial.Show();
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
					doWindow3 = false;
						doWindow5 = false;
					doWindow4 = true;
						MainMenu.playMenuB = true;

					CBUIManager.ShowInterstitial();
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();


				// Opens the credits window 3 and queues sound A.
				if(GUI.Button(new Rect (Screen.width/4, Screen.height/2.35f+Screen.height/6, Screen.width/3, Screen.height/6), creditsTexture,GUIStyle.none)){
					interstitial.Show();
					interstitial = new InterstitialAd(adUnitId);
					interstitial.LoadAd(createAdRequest());
					doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow4 = false;
						doWindow5 = false;

					doWindow3 = true;
						MainMenu.playMenuA = true;

					CBUIManager.ShowInterstitial();
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				}

				GUILayout.Space(15);
							
				// Application.Quit does nothing in the Editor, so there the sound flag and the new
				// ad request that follow still take effect.
				if(GUI.Button(new Rect (Screen.width/4+Screen.width/4, Screen.height/2.30f+Screen.height/5.5f, Screen.width/3, Screen.height/6), quitTexture,GUIStyle.none)){
					interstitial.Show();
					Application.Quit();
					MainMenu.playMenuB = true;
					interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				}
				GUILayout.EndHorizontal();
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();
		GUILayout.EndVertical();

		// The three bottom buttons are drawn after the layout groups close, at absolute positions
		// near the bottom of the screen. On Android, More Games calls CBUIManager.ShowMoreApps; on
		// other platforms it only cycles the ad.
		if (GUI.Button (new Rect (Screen.width / 16 , Screen.height/2+Screen.height/2.8f, Screen.width/4, Screen.height /6), moreGames, string.Empty))
			{
				interstitial.Show();
				if(Application.platform == RuntimePlatform.Android)
					CBUIManager.ShowMoreApps();
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
			}
			// Rate Now cycles the ad, calls CBUIManager.ShowInterstitial on Android, then opens
			// the game's store page in the system browser.
			if (GUI.Button (new Rect (Screen.width/2.5f, Screen.height/2+Screen.height/2.35f, Screen.width/4, Screen.height /6), rateNow, string.Empty))
			{
				interstitial.Show();
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				if(Application.platform == RuntimePlatform.Android)
					CBUIManager.ShowInterstitial();
				Application.OpenURL ("http://play.google.com/store/apps/details?id=com.sollevan.arabicgame");
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
			}
			// Opens a store search for the publisher's other apps, with the same ad handling as
			// the Rate Now button.
			if (GUI.Button (new Rect (Screen.width/2f+Screen.width/3.5f, Screen.height/2+Screen.height/2.35f, Screen.width/4, Screen.height /6), vicGames, string.Empty))
			{
				interstitial.Show();
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
				if(Application.platform == RuntimePlatform.Android)
					CBUIManager.ShowInterstitial();
				Application.OpenURL ("https://play.google.com/store/search?q=sollevan&c=apps");
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
			}
	}

	/// <summary>
	/// Options screen. Name edits change PlayerNAME on every pass but last only after Save Name
	/// writes them to PlayerPrefs. The volume slider sets the global AudioListener volume between 0
	/// and 1, and that value is not saved here.
	/// </summary>
	public virtual void DoMyWindow1(int windowID){
		GUILayout.BeginVertical();
			GUILayout.Space(5);
			GUILayout.BeginHorizontal();
				GUILayout.Label("Player Name");
			// Text input is limited to 100 characters.
			PlayerNAME = GUILayout.TextArea(PlayerNAME, 100);
				if(GUILayout.Button("Save Name")){
					SaveName(PlayerNAME);
				}
			GUILayout.EndHorizontal();

			GUILayout.Label(string.Empty, "Divider");

			GUILayout.Label("Volume");
			AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0.0f, 1.0f);
			// Shows the name of the current quality level, taken from the project's quality list
			// by index.
			GUILayout.Label("Quality:" + QualitySettings.names[QualitySettings.GetQualityLevel()]);
			GUILayout.BeginHorizontal();
			if(GUILayout.Button("Decrease")){
				QualitySettings.DecreaseLevel();
			}
			if(GUILayout.Button("Increase")){
				QualitySettings.IncreaseLevel();
			}
			GUILayout.EndHorizontal();


			GUILayout.BeginHorizontal();
			GUILayout.EndHorizontal();

			GUILayout.Label(string.Empty, "Divider");
			// Back shows and replaces the ad, returns to the main window 0 and queues sound B.
			if(GUILayout.Button("Back", GUILayout.Width(Screen.width/6), GUILayout.Height(Screen.height/8))){
				interstitial.Show();
				doWindow1 = false;
				doWindow2 = false;
				doWindow3 = false;
				doWindow4 = false;
				doWindow5 = false;
				doWindow0 = true;
				MainMenu.playMenuB = true;
				interstitial = new InterstitialAd(adUnitId);
				interstitial.LoadAd(createAdRequest());
			}
		GUILayout.EndVertical();
	}

	//Levels
	public virtual void DoMyWindow2(int windowID){
		// Saved-games and level-select screen. Its left column lists saved games for
		// LevelSerializer.PlayerName, and its right column holds level buttons in rows of two.
		// Begin and End calls are paired across the whole method, including the branch ends.
		GUILayout.BeginVertical();
			GUILayout.Space(1);
			GUILayout.Label("Games");
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);
			GUILayout.BeginVertical();

				GUILayout.BeginHorizontal();
			//Saved Games

			GUILayout.BeginVertical();
				GUILayout.Label("Saved Games");

				// count goes up for every entry, but only entries 1 to 7 get buttons, so at most
				// seven saved games are listed. The empty-list label depends on count still being
				// 0 after the loop.
				foreach(LevelSerializer.SaveEntry  entry in LevelSerializer.SavedGames[LevelSerializer.PlayerName] as ICollection){
				MonoBehaviour.print(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
					count ++;
				if(count > 0 && count < 8){
					if(GUILayout.Button(entry.Caption)){
						// Starts loading the chosen save, queues sound A and sets Time.timeScale
						// to 1, which is normal speed.
						entry.Load();
						MainMenu.playMenuA = true;
						Time.timeScale = 1;
					}
				}
				}
				if(count == 0){ GUILayout.Label("No Games Saved Yet!", "PlainText"); }
			GUILayout.EndVertical();


			GUILayout.BeginVertical();
				GUILayout.Label("Levels Completed");


				GUILayout.BeginHorizontal();


			// Until every level is done, each button appears only when the completed-level value
			// is at least its index. For example, a value of 3 shows Levels 1 to 4. Scene names
			// follow the same map as the Play button.
			if(!ConstantScript.getAllLevelsCompleted()){
				if(ConstantScript.getLevelCompleted()>=0){
					if(GUILayout.Button("Level 1")){
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						doWindow0 = false;
						MainMenu.playMenuB = true;
						// Only this button sets level to 0, so only Level 1 gets the level-1
						// loading picture from the window 5 branch.
						level = 0;
						Application.LoadLevel("Level01");
						
					}
				}
				if (ConstantScript.getLevelCompleted () >= 1) {
					if (GUILayout.Button ("Level 2")) {
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						doWindow0 = false;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level02");
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				if (ConstantScript.getLevelCompleted () >= 2) {
					if (GUILayout.Button ("Level 3")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level03");
					}
				}
				if (ConstantScript.getLevelCompleted () >= 3) {
					if (GUILayout.Button ("Level 4")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level04");
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				if (ConstantScript.getLevelCompleted () >= 4) {
					if (GUILayout.Button ("Level 5")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level06");
					}
				}
				if (ConstantScript.getLevelCompleted () >= 5) {
					if (GUILayout.Button ("Level6")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level07");
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				if (ConstantScript.getLevelCompleted () >= 6) {
					if (GUILayout.Button ("Level7")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level08");
					}
				}
				if (ConstantScript.getLevelCompleted () >= 7) {
					if (GUILayout.Button ("Level8")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level08a");
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				if (ConstantScript.getLevelCompleted () >= 8) {
					if (GUILayout.Button ("Level9")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level09");
					}
				}
				if (ConstantScript.getLevelCompleted () >= 9) {
					if (GUILayout.Button ("Level10")) {
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel ("Level10");
					}
				}
				GUILayout.EndHorizontal();
				// Both branches end by opening a horizontal group that the EndHorizontal after the
				// branch closes. A branch changed without this trailing BeginHorizontal would
				// leave the layout groups unbalanced.
				GUILayout.BeginHorizontal();
			}
			else{
			
			        // Once every level is done, all ten buttons show regardless of the
			        // completed-level value, mapped to the same scenes.
			        if(GUILayout.Button("Level 1")){
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						doWindow0 = false;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level01");
						
					}
				
					if(GUILayout.Button("Level2 ")){
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						doWindow0 = false;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level02");
					}
				
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
					if(GUILayout.Button("Level 3")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level03");
					}
				
					if(GUILayout.Button("Level 4")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level04");
					}
				
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
					if(GUILayout.Button("Level 5")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level06");
					}
					if(GUILayout.Button("Level6")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level07");
					}
				
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
					if(GUILayout.Button("Level7")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level08");
					}
					if(GUILayout.Button("Level8")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level08a");
					}
				
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
					if(GUILayout.Button("Level9")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level09");
					}
					if(GUILayout.Button("Level10")){
						doWindow0 = false;
						doWindow1 = false;
						doWindow2 = false;
						doWindow3 = false;
						doWindow4 = false;
						doWindow5 = true;
						MainMenu.playMenuB = true;
						Application.LoadLevel("Level10");
					}
				
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			}
				// Closes, in order, the last row, the levels column and the groups opened at the
				// top of the method, down to the outer vertical closed after Back.
				GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(1);
		GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.Label(string.Empty, "Divider");
		// Unlike the options screen, this Back button does not touch the ad.
		if(GUILayout.Button("Back", GUILayout.Width(Screen.width/6), GUILayout.Height(Screen.height/8))){
			doWindow1 = false;
			doWindow2 = false;
			doWindow3 = false;
			doWindow4 = false;
			doWindow5 = false;
			doWindow0 = true;
			MainMenu.playMenuB = true;
		}
		GUILayout.EndVertical();
	}

	/// <summary>
	/// The credits text is drawn in LegendaryText style. Each icon is indented by half the screen
	/// width minus 128 and minus 200 pixels, which is 512 and 440 on a 1280-wide screen.
	/// </summary>
	public virtual void DoMyWindow3(int windowID){
		GUILayout.BeginVertical();
			GUILayout.Label("Credits");
			
			GUILayout.Label(credits[0], "LegendaryText");
			GUILayout.BeginHorizontal();
			GUILayout.Space(Screen.width/2 - 128);
			GUILayout.Label(creditIcons[0],"PlainText");
			GUILayout.EndHorizontal();

			GUILayout.Label(credits[1], "LegendaryText");
			GUILayout.BeginHorizontal();
			GUILayout.Space(Screen.width/2 - 200);
			GUILayout.Label(creditIcons[1],"PlainText");
			GUILayout.EndHorizontal();
			GUILayout.Label(string.Empty, "Divider");
			if(GUILayout.Button("Back", GUILayout.Width(Screen.width/6), GUILayout.Height(Screen.height/8))){
				doWindow1 = false;
				doWindow2 = false;
				doWindow3 = false;
				doWindow4 = false;
				doWindow5 = false;
				doWindow0 = true;
				MainMenu.playMenuB = true;
			}
		GUILayout.EndVertical();
	}

	//Help
	public virtual void DoMyWindow4(int windowID){
		// Each entry of helps becomes its own label, so the single-space entries make blank lines
		// between sections.
		GUILayout.BeginVertical();
		GUILayout.Space(5);
			GUILayout.Label("Help");
			GUILayout.Label(string.Empty, "Divider");
			foreach(string ua in helps){
				GUILayout.Label(ua, "PlainText");
			}
			GUILayout.Label(string.Empty, "Divider");
			if(GUILayout.Button("Back", GUILayout.Width(Screen.width/6), GUILayout.Height(Screen.height/8))){
				doWindow1 = false;
				doWindow2 = false;
				doWindow3 = false;
				doWindow4 = false;
				doWindow5 = false;
				doWindow0 = true;
				MainMenu.playMenuB = true;
			}
		GUILayout.EndVertical();
	}

	//Transition
	public virtual void DoMyWindow5(int windowID){
	}





	/// <summary>
	/// Called once before the first Update, and it sets up ads, windows, the stored name and the
	/// per-scene counters.
	/// </summary>
	public virtual void Start(){
		// Created from adUnitId and given its first request, so an ad can be ready when the first
		// menu button is pressed. After a button shows it, a new one takes the next request, so the
		// shown ad is not torn down.
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(createAdRequest());
		// Each window starts 10 pixels left of and 30 above the screen and is 20 wider and 55
		// taller. On a 1280x720 screen that gives (-10, -30, 1300, 775), so the window edges fall
		// outside the visible area.
		windowRect0 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);
		windowRect1 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);
		windowRect2 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);
		windowRect3 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);
		windowRect4 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);
		windowRect5 = new Rect (-10, -30, Screen.width + 20, Screen.height + 55);

		// The current PlayerNAME is the default, so a name never saved keeps its starting value.
		SavedNAME = PlayerPrefs.GetString("Stored Name", PlayerNAME);
		if(SavedNAME != null) {

			MonoBehaviour.print(SavedNAME);

			PlayerNAME = SavedNAME;
		}
			count = 0;
		// Static fields keep their values across scene loads, so the sound flags are cleared here.
		// A request left over from another scene would otherwise play on the first Update.
		playMenuA = false;
		playMenuB = false;
		PauseScript.isLoading = false;
		loadGameTimer = 0;
		isLoadGame = false;
		showAd = false;
		adCounter = 0;
		CBUIManager.OnEnable ();
	}

	/// <summary>
	/// audio is the AudioSource on this GameObject. PlayOneShot plays each clip once, and both
	/// clips play in the same frame if both flags are set.
	/// </summary>
	public virtual void Update(){
		if(playMenuA){
			audio.clip = menuA;
			audio.PlayOneShot(menuA);
			playMenuA = false;
		}

		if(playMenuB){
		
			audio.clip = menuB;
			audio.PlayOneShot(menuB);
			playMenuB = false;
		}
		// adCounter reaches 2 on the second Update after Start. CBUIManager.ShowInterstitial then
		// runs once, and showAd stops the counting for the rest of this object's life.
		if (!showAd)
			adCounter++;
		if (adCounter == 2 && !showAd) {
				CBUIManager.ShowInterstitial ();
				showAd = true;
				adCounter = 0;
			}
	}

	public virtual void FixedUpdate(){
		// Runs on every physics step and keeps the device screen from dimming while the menu is
		// open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// OnGUI can run more than once per frame. Every flag change made in a window function or
	/// branch is seen by the branches that run after it, and by the next pass.
	/// </summary>
	public virtual void OnGUI(){

		// Without an assigned skin the default skin is used, and the named styles such as Divider
		// and PlainText may then not exist.
		if(skin != null){ GUI.skin = skin; }

		if(doWindow0){
			doWindow1 = false;
			doWindow2 = false;
			doWindow3 = false;
			doWindow4 = false;
			doWindow5 = false;
			windowRect0 = GUI.Window(0, windowRect0, DoMyWindow0, string.Empty);
		}
		if(doWindow1){
			doWindow0 = false;
			doWindow2 = false;
			doWindow3 = false;
			doWindow4 = false;
			doWindow5 = false;
			windowRect1 = GUI.Window(1, windowRect1, DoMyWindow1, string.Empty);
			GUI.BeginGroup( new Rect (0, 0, Screen.width, Screen.height));
			GUI.EndGroup();
		}
		if(doWindow2){
			// Resets the saved-game count just before DoMyWindow2 counts entries again.
			count = 0;
			doWindow0 = false;
			doWindow1 = false;
			doWindow3 = false;
			doWindow4 = false;
			doWindow5 = false;
			windowRect2 = GUI.Window(2, windowRect2, DoMyWindow2, string.Empty);
			GUI.BeginGroup( new Rect (0, 0, Screen.width, Screen.height));
			GUI.EndGroup();
		}

		if(doWindow3){
			doWindow0 = false;
			doWindow1 = false;
			doWindow2 = false;
			doWindow4 = false;
			doWindow5 = false;
			windowRect3 = GUI.Window(3, windowRect3, DoMyWindow3, string.Empty);
			GUI.BeginGroup( new Rect (0, 0, Screen.width, Screen.height));
			GUI.EndGroup();
		}

		if(doWindow4){
			doWindow0 = false;
			doWindow1 = false;
			doWindow2 = false;
			doWindow3 = false;
			doWindow5 = false;
			windowRect4 = GUI.Window(4, windowRect4, DoMyWindow4, string.Empty);
			GUI.BeginGroup( new Rect (0, 0, Screen.width, Screen.height));
			GUI.EndGroup();
		}

		// The loading screen is painted straight onto the screen rather than in a GUI.Window. It
		// stays up until the loaded scene replaces this menu or isLoadGame sends control on to
		// window 2.
		if(doWindow5){
			doWindow0 = false;
			doWindow1 = false;
			doWindow2 = false;
			doWindow3 = false;
			doWindow4 = false;
				if (level == 0) 
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), level1LoadingScreen);
					GUI.Label(new Rect(Screen.width-250, Screen.height-50, 200, 50), "Loading...", "LegendaryText");
				}
				else
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingScreen);
				}
				// Clearing isLoadGame first makes the redirect happen once. The window 2 branch
				// already ran earlier in this pass, so the saved-games screen appears on the next
				// pass.
				if(isLoadGame){
					isLoadGame = false;
					doWindow0 = false;
					doWindow1 = false;
					doWindow2 = true;
					doWindow3 = false;
					doWindow4 = false;
					doWindow5 = false;
				
				}
		}

	}

	/// <summary>
	/// The parameter hides the field of the same name, so this writes whatever text is passed in.
	/// The key matches the one Start reads back.
	/// </summary>
	public virtual void SaveName(string PlayerNAME){
	
		PlayerPrefs.SetString("Stored Name", PlayerNAME);
	}
}
