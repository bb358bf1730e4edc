/*
 * Draws a full-screen IMGUI main menu every frame and stores music and sound preferences as
 * "True"/"False" strings in PlayerPrefs. Start turns any other stored value into one of those two
 * strings. Update maps Escape to the shared quit flag and sets the global listener volume from the
 * music preference. OnGUI then shows one of three layers: the quit dialog when the static isQuit
 * is set, otherwise the main buttons while Play is true and the settings panel while SettingBool
 * is true. Opening the settings clears Play and closing them sets it again, so the main buttons
 * and the settings panel do not accept clicks at the same time.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
    private Texture2D mainMenuBtnBG;

    private Texture missionBtn;

    private Texture helpBtn;

    private Texture helpText;

    private Texture startBtn;

    private Texture instructionBG;

    private Texture backText;

    private Texture musicOnText;

    private Texture musicOffText;

    private Texture texShare;

    private Texture texApp;

    private Texture texSoundOn;

    private Texture texSoundOff;

    private Texture texTitle;

    private Texture texBG;

    public Texture texQuit;

    private Texture sett;

    public Texture SettingBG;

    private Texture Close_Btn;

    public Texture hlp;

    public Texture Logo_text;

    public Texture uper;

    public Texture neche;

    public bool q;

    private bool SettingBool;

    private bool HelpTextureBool;

    private Texture texTryMe;

    public bool Play;

    public AudioClip buttonClick;

    /// <summary>
    /// Static, so every Menu instance shares one quit state. Escape in Update or the cancel button
    /// in OnGUI changes it.
    /// </summary>
    [NonSerialized]
    public static bool isQuit;

    public GUISkin mySkin;

    /// <summary>
    /// Screen width and height as read in the constructor. Most OnGUI rectangles scale from these
    /// cached values and not from the live Screen size.
    /// </summary>
    private float SW;

    private float SH;

    private Rect rectTryMe;

    private bool istexTryMe;

    public GameObject MenuAudio;

    public Menu()
    {
        this.Play = true;
        this.SW = Screen.width;
        this.SH = Screen.height;
        // A square whose side is 25.6% of the screen height, placed in the bottom-left corner. For
        // a height of 1000 this gives a 256-pixel square at y = 744.
        this.rectTryMe = new Rect(0f, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
        this.istexTryMe = true;
    }

    public virtual void Start()
    {
        // A key that is missing or holds any value other than "False" becomes "True", so music
        // starts on by default. After this, the key holds only one of the two strings that Update
        // and OnGUI check.
        if (PlayerPrefs.GetString("MusicOn") != "False")
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        // Follows the same rule as music: only an explicit "False" keeps sound off. The early
        // return skips the "True" write below.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
            return;
        }
        PlayerPrefs.SetString("SoundOn", "True");
        PlayerPrefs.Save();
    }

    public virtual void onModuleFailedEvent()
    {
        this.loadDisplayAd();
    }

    public virtual void loadDisplayAd()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Menu.isQuit = true;
        }
        // Runs every frame, so a toggle in the settings panel changes the global volume on the
        // next Update without any extra call.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.volume = 1f;
        }
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            AudioListener.volume = 0f;
        }
    }

    public virtual void OnGUI()
    {
        // Every customStyles index used below, up to 13, must exist in the assigned skin, or
        // indexing it throws.
        GUI.skin = this.mySkin;
        MonoBehaviour.print(Menu.isQuit);
        // The top and bottom bars are drawn before the isQuit check, so they appear under every
        // layer, including the quit dialog.
        GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width, Screen.height * 0.105f), this.uper);
        GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0.9f, Screen.width, Screen.height * 0.15f), this.neche);
        if (!Menu.isQuit)
        {
            if (this.Play)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f, Screen.height * 0.27f, Screen.width * 0.43f, Screen.height * 0.42f), this.Logo_text);
                // The x position is a product of two factors, for example 0.07 × 0.8 = 0.056 of
                // the width, or about 72 pixels at a width of 1280.
                if (GUI.Button(new Rect(this.SW * 0.07f * 0.8f, this.SH * 0.29f, this.SW * 0.15f, this.SH * 0.37f), this.helpBtn, this.mySkin.customStyles[5]))
                {
                    this.HelpTextureBool = true;
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        // PlayOneShot goes through the component's AudioSource at volume scale 2,
                        // and only when the sound preference is "True". Every click handler below
                        // follows this pattern.
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                }
                if (GUI.Button(new Rect(this.SW * 0.13f, this.SH * 0.17f * 0.88f, this.SW * 0.25f, this.SH * 0.23f), this.sett, this.mySkin.customStyles[2]))
                {
                    this.SettingBool = true;
                    // Clearing Play hides this whole block on the next frame, leaving only the
                    // settings panel until its close button sets Play again.
                    this.Play = false;
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                }
                if (GUI.Button(new Rect(this.SW * 0.22f * 0.8f, this.SH * 0.4f * 0.88f, this.SW * 0.16f, this.SH * 0.25f), this.missionBtn, this.mySkin.customStyles[1]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                    // Starts the loading indicator coroutine and then requests scene index 1 in
                    // the same click.
                    this.StartCoroutine(this.Load());
                    Application.LoadLevel(1);
                    MonoBehaviour.print("Load Level");
                }
                if (GUI.Button(new Rect(this.SW * 0.13f, this.SH * 0.65f * 0.88f, this.SW * 0.25f, this.SH * 0.23f), this.texApp, this.mySkin.customStyles[3]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                    // The external page opens only outside the Windows editor.
                    if (Application.platform != RuntimePlatform.WindowsEditor)
                    {
                        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
                    }
                }
                if (GUI.Button(new Rect(this.SW * 0.38f * 0.8f, this.SH * 0.29f, this.SW * 0.15f, this.SH * 0.37f), this.texShare, this.mySkin.customStyles[4]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                    MonoBehaviour.print("Print aya hai");
                    if (Application.platform != RuntimePlatform.WindowsEditor)
                    {
                        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.game");
                    }
                }
                // The help image is drawn after the buttons, so it covers them. Any key or mouse
                // press on a later frame hides it again.
                if (this.HelpTextureBool)
                {
                    GUI.DrawTexture(new Rect(this.SW * 0.01f, this.SH * 0.002f, this.SW * 0.98f, this.SH * 0.97f), this.hlp);
                    if (Input.anyKeyDown)
                    {
                        this.HelpTextureBool = false;
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                        {
                            this.audio.PlayOneShot(this.buttonClick, 2f);
                        }
                    }
                }
            }
            if (this.SettingBool)
            {
                GUI.DrawTexture(new Rect(this.SW * 0.25f, this.SH * 0.2f, this.SW * 0.5f, this.SH * 0.5f), this.SettingBG);
                // Each toggle shows the icon for its current state, and a click writes the
                // opposite string. Any value other than "True" counts as off here.
                if (PlayerPrefs.GetString("MusicOn") != "True")
                {
                    // The width and height both come from SH × 0.15, so the button stays square
                    // whatever the aspect ratio is.
                    if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.37f, this.SH * 0.15f, this.SH * 0.15f), this.musicOffText, this.mySkin.customStyles[10]))
                    {
                        PlayerPrefs.SetString("MusicOn", "True");
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.37f, this.SH * 0.15f, this.SH * 0.15f), this.musicOnText, this.mySkin.customStyles[9]))
                    {
                        PlayerPrefs.SetString("MusicOn", "False");
                        PlayerPrefs.Save();
                    }
                }
                if (PlayerPrefs.GetString("SoundOn") != "True")
                {
                    if (GUI.Button(new Rect(this.SW * 0.55f, this.SH * 0.37f, this.SH * 0.15f, this.SH * 0.15f), this.texSoundOff, this.mySkin.customStyles[12]))
                    {
                        PlayerPrefs.SetString("SoundOn", "True");
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(this.SW * 0.55f, this.SH * 0.37f, this.SH * 0.15f, this.SH * 0.15f), this.texSoundOn, this.mySkin.customStyles[11]))
                    {
                        PlayerPrefs.SetString("SoundOn", "False");
                        PlayerPrefs.Save();
                    }
                }
                // The close button sits near the top-left corner of the panel, which starts at SW
                // × 0.25 and SH × 0.2, and it restores the main menu layer.
                if (GUI.Button(new Rect(this.SW * 0.26f, this.SH * 0.22f, this.SH * 0.065f, this.SH * 0.06f), this.Close_Btn, this.mySkin.customStyles[13]))
                {
                    this.SettingBool = false;
                    this.Play = true;
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                }
            }
        }
        if (Menu.isQuit)
        {
            GUI.DrawTexture(new Rect(0f, 0f, this.SW, this.SH), this.texBG);
            GUI.DrawTexture(new Rect(this.SW * 0.25f, this.SH * 0.2f, this.SW * 0.5f, this.SH * 0.5f), this.texQuit);
            // Both dialog buttons are at y = SH × 0.38. The left one, with style 6, ends the
            // application, and the right one, with style 7 at x = SW × 0.575, only clears the flag
            // so the previous layer appears again.
            if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.19f + this.SH * 0.19f, this.SH * 0.16f, this.SH * 0.13f), "", this.mySkin.customStyles[6]))
            {
                Application.Quit();
            }
            if (GUI.Button(new Rect(this.SW * 0.4f + this.SW * 0.175f, this.SH * 0.19f + this.SH * 0.19f, this.SH * 0.16f, this.SH * 0.13f), "", this.mySkin.customStyles[7]))
            {
                Menu.isQuit = false;
            }
        }
    }

    /// <summary>
    /// Shows the large Handheld activity indicator and then yields a single zero-second wait before
    /// the coroutine ends. It never stops the indicator itself.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0f);
    }

    public virtual void Main()
    {
    }
}
