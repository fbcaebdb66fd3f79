/*
 * Runs the main menu. It draws an immediate-mode GUI with a title, music and sound toggles, a
 * mission button and two store-link buttons. While the static isQuit is set, which Escape toggles
 * and other scripts read, a quit dialog replaces the menu. The "MusicOn" and "SoundOn" preferences
 * hold "True" or "False": Start normalizes them, buttons flip and save them, and Update switches
 * MenuAudio from MusicOn. Several clicks also ask AdManager to show an ad.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class menu : MonoBehaviour
{
    private bool isPause;
    public GUIStyle missionBtn;
	public GUIStyle musicOnText;
	public GUIStyle musicOffText;
	public GUIStyle texShare;
	public GUIStyle texApp;
	public GUIStyle texSoundOn;
	public GUIStyle texSoundOff;
	private Texture texTitle;
	private Texture texBG;
	private Texture texQuitBG;
	public GUIStyle texQuit;
	public GUIStyle texNo;
    [NonSerialized]
    public static bool isQuit = false;
    public  GUISkin mySkin;
    private float SW ;
    private float SH ;
    public Share shareClass;
	public int playerHealth;

    public GameObject MenuAudio;

    public menu()
    {
    }

    public virtual void Start()
    {
        this.SW = Screen.width;
        this.SH = Screen.height;
		// Any stored value other than exactly "False", or no value at all, is rewritten as "True",
		// so music and sound start out on.
		if(PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
        
        LoadMyResources();
	}
	
    public virtual void Update()
    {
        // GetKeyDown fires once per press, so each Escape press, which Android's back button also
        // reports, flips between the menu and the quit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
            isQuit = !isQuit;

        // A toggle clicked in OnGUI reaches MenuAudio on the next Update.
        if(PlayerPrefs.GetString("MusicOn") == "True")
            MenuAudio.SetActive(true);

        if (PlayerPrefs.GetString("MusicOn") == "False")
            MenuAudio.SetActive(false);
    }


    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // Every rectangle is a fraction of the screen size cached in Start. On 1280x720, for
        // example, the title is 896 by about 228 pixels.
        GUI.DrawTexture(new Rect(SH * 0.3f, SH * 0.02f, SW * 0.7f, SH * 0.316f), texTitle);
        if (!isQuit)
        {
			if(PlayerPrefs.GetString("MusicOn") == "True")
			{
                // Only one music button is drawn per frame, chosen by the current preference. A
                // click writes the opposite value and saves it.
                if (GUI.Button(new Rect(SW - SW * 0.18f, SH * 0.7f, SW * 0.11f, SH * 0.15f), string.Empty, musicOnText))
                {
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                }
			}
			else if(GUI.Button(new Rect(SW - SW * 0.18f, SH * 0.7f, SW * 0.11f, SH * 0.15f), string.Empty, musicOffText))
			{
				PlayerPrefs.SetString("MusicOn", "True");
				PlayerPrefs.Save(); 	
				AdManager.showAdMobAd();
			}
					
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
                if (GUI.Button(new Rect(SW - SW  * 0.34f, SH * 0.7f, SW * 0.11f, SH * 0.15f), string.Empty, texSoundOn))
                {
                    PlayerPrefs.SetString("SoundOn", "False");
                    PlayerPrefs.Save();
                }
			}
			else if(GUI.Button(new Rect(SW- SW  * 0.34f, SH * 0.7f, SW * 0.11f, SH * 0.15f), string.Empty, texSoundOff))
			{
				PlayerPrefs.SetString("SoundOn", "True");
				PlayerPrefs.Save(); 	
				AdManager.showAdMobAd();
			}
			
           // StartCoroutine runs Load up to its first yield straight away, so the activity
           // indicator is already showing when the scene at build index 1 begins loading.
           if(GUI.Button(new Rect(SW * 0.355f, SH * 0.55f,SW * 0.29f,SH * 0.15f), string.Empty, missionBtn))
            {
                StartCoroutine(Load());
                Application.LoadLevel(1);
                AdManager.showAdMobAd();
            }

            // Both link buttons open a store page outside the game and then request an ad.
            if (GUI.Button(new Rect(SW * 0.05f, SH * 0.7f,SW * 0.11f,SH * 0.15f), string.Empty, texApp))
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
                AdManager.showAdMobAd();
            }

			if (GUI.Button(new Rect(SW * 0.21f, SH * 0.7f,SW * 0.11f,SH * 0.15f), string.Empty, texShare))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.ExampleStudio.gunship.helicopter.airattack");
                AdManager.showAdMobAd();
            }
        }else
        {
            // The dialog covers the middle 60% of the screen. The No button's x is 0.6 of the
            // width, 768 on a 1280-wide screen, and clicking it just clears isQuit.
            GUI.DrawTexture(new Rect(SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texQuitBG);
            if (GUI.Button(new Rect(SW  * 0.3f,SH * 0.55f,SW * 0.11f,SH * 0.15f), string.Empty, texQuit))
            {
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
            }
            if (GUI.Button(new Rect(SW * 0.34f +SW * 0.26f ,SH * 0.55f,SW * 0.11f,SH * 0.15f), string.Empty, texNo))
                isQuit = false;
        }

    }
	
	/// <summary>
	/// Loads textures by name from Resources folders into the GUIStyles and fields that OnGUI uses.
	/// The mission, share, app, quit and no buttons use the same highlighted texture for both hover
	/// and active states.
	/// </summary>
	public virtual void LoadMyResources()
	{
		missionBtn.normal.background = (Texture2D) Resources.Load("missionBtn");
        missionBtn.hover.background = (Texture2D)Resources.Load("missionBtn1");
        missionBtn.active.background = (Texture2D)Resources.Load("missionBtn1");

		musicOnText.normal.background = (Texture2D) Resources.Load("musicOn", typeof(Texture));
		musicOffText.normal.background = (Texture2D) Resources.Load("musicOff", typeof(Texture));

		texShare.normal.background = (Texture2D) Resources.Load("texShare");
        texShare.hover.background = (Texture2D)Resources.Load("texShare1");
        texShare.active.background = (Texture2D)Resources.Load("texShare1");

		texApp.normal.background = (Texture2D) Resources.Load("texApp");
        texApp.hover.background = (Texture2D)Resources.Load("texApp1");
        texApp.active.background = (Texture2D)Resources.Load("texApp1");

		texSoundOn.normal.background = (Texture2D) Resources.Load("texSoundOn", typeof(Texture));
		texSoundOff.normal.background = (Texture2D) Resources.Load("texSoundOff", typeof(Texture));
		
		texTitle = (Texture) Resources.Load("texTitle", typeof(Texture));
		texBG = (Texture) Resources.Load("texBG", typeof(Texture));
		// The dialog background loads the asset named "texQuit", while the texQuit style uses the
		// "exit" textures.
		texQuitBG = (Texture) Resources.Load("texQuit", typeof(Texture));
		
		texQuit.normal.background = (Texture2D) Resources.Load("exit");
        texQuit.hover.background = (Texture2D)Resources.Load("exit-selector");
        texQuit.active.background = (Texture2D)Resources.Load("exit-selector");

		texNo.normal.background = (Texture2D) Resources.Load("no");
        texNo.hover.background = (Texture2D)Resources.Load("no-selector");
        texNo.active.background = (Texture2D)Resources.Load("no-selector");
    }

    /// <summary>
    /// Starts the platform's large activity indicator, then yields once and ends without stopping
    /// it.
    /// </summary>
    public virtual IEnumerator Load()
    {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    public virtual void Main()
    {
    }

}
