/*
 * Runs one level of a first-person helicopter shooter: it tracks player health, score and
 * ammunition, fires the gun, and draws the HUD, pause, game-over and level-clear screens with
 * Unity's immediate-mode GUI. Start resets shared static state and loads textures before the first
 * OnGUI. Update handles the per-frame checks: level clear, rocket explosions, low-health smoke and
 * the death camera. OnGUI chooses which screen to draw. Firing runs from OnGUI through
 * DrawGamePlayGUI, BulletFire and OnColliderHit to the per-tag hit handlers, which all read the
 * shared hit field set by the last raycast.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private int enemiesLeft;
    private bool isLevelClear = false;
    public Texture levelClear, pausee, gameOver;
    public GameObject levela;
    public Texture scoree, bestt;
    public GameObject prefebFireEffect, prefebTerrain, gunFireFlamePos, gunFireFlame, GunMachine;
    private GameObject fireEffect, enemyRegdoll;
    public GameObject heliAudio, explosion, waterEffect, metalEffect;
    public GameObject concreteEffect, drumExplosionEffect, drumFireEffect;
    public GameObject smoke, enemyHeliSmoke;
    public GameObject destroyHeli, enemyModel;
    private Vector2 touchDeltaPosition;
    /// <summary>
    /// Shots left in the current magazine. A magazine holds 30, and ReloadWeapon refills it.
    /// </summary>
    private int playerGunBurst = 30;
    /// <summary>
    /// Health of the player, kept static so that code outside this class can lower it. Static
    /// fields survive scene loads, so Start sets it back to INITIAL_HEALTH.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_HEALTH = 1000;
    /// <summary>
    /// timeReload and DFireTime hold whole seconds of Time.time, because each is set from a
    /// truncated float. countReload is the number of reloads still allowed, starting at 90.
    /// </summary>
    private int timeReload, DFireTime, countReload = 90;
    private int INITIAL_HEALTH =1000;
    public int[] enemyPower;

    /// <summary>
    /// Set by OnColliderHit's raycast. Every Hit and Heli handler reads it, so they are only valid
    /// right after a successful cast.
    /// </summary>
    public RaycastHit hit;
    private Vector3 drumFirePoint;
    public AnimationClip DieAnim, DieAnimSquat, DieAnimRG;
    public AudioClip waterSound, buttonClick, ReloadSound, FireSound, playerBurstSound;
    public AudioClip metalSound, woodSound, concreteSound, shellSound, heliHitSound;
    public AudioClip playerGotHit, circleBackSound, ctAffirmSound, allQuietSound, anyoneSeeAnythingSound, nothingHappeningOverHereSound;
    public AudioClip ctEnemysSound, theresTooManyOfThemSound, ctInposSound;
    public AudioClip hit1EnemyDownSound, hit2GoodShotCommanderSound, hit3WellDoneSound, hit4TheActionsHereSound, hit5TheyWontGetAwaySound;
    public AudioClip powerThirtydownOhManSound, powerDownFityFireassisSound, powerDownSeventySound, powerDownNintyblowSound;
    
    public bool isAnimPlaying1, isAnimPlaying2, isAnimPlayingRG;
    public bool enemyHit = false;
    /// <summary>
    /// Toggled by the scope button. It switches the camera's field of view and hides the crosshair.
    /// Start clears it because it is static.
    /// </summary>
    [System.NonSerialized]
    public static bool isSnipper = false;
    /// <summary>
    /// Static pause flag. Set from the pause button or Escape, cleared by Resume, and reset in
    /// Start.
    /// </summary>
    [System.NonSerialized]
    public static bool isPause = false;
    private bool isReloadSec = false;
    private bool istexFire = true;
    public bool playerDead = false;

    /// <summary>
    /// Screen size captured once, when the component is created. Some HUD lines instead read
    /// Screen.width and Screen.height on every call.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;

    //GUI Design.
    public GUISkin guiSkin;
    private Texture texsnipperPointer, texPause;
    public Texture texFire;
    private Texture texSnipper, targetPointer;
    private Texture healthBarBG, healthBarFG;
    private Texture texResume, texRestart, texMenu, nextlevel, texBG;
    public Texture Blood_Texture;
    private float healthBarMaxWidth;
    /// <summary>
    /// The health bar works on two scales. It starts at 100, meaning full. Once MAX_HEALTH differs
    /// from INITIAL_HEALTH, DrawGamePlayGUI copies MAX_HEALTH into it, so from then on it is on the
    /// 0 to 1000 scale.
    /// </summary>
    private float currentHealth;
    private int btnHealthX, btnHealthY;
    private int btnHealthWidth, btnHealthHeight;
    public int WEAPON_GUN = 1;
    public int SelWeapon = 1;
    private Rect rectFire;
    private int score, bestScore;
    /// <summary>
    /// One hit counter shared by every heli-tagged enemy, not one per enemy. For example, three
    /// hits on one and two on another kills the second.
    /// </summary>
    public int heliEnemyHealth;

    // Player
    public GameObject Player_Gun;
    public CharacterController character;
    private float cameraShakeFactor = 0.2f;
    public Renderer muzzleFlash;
    private int m_LastFrameShot = -10;
    public MouseLock Script;
    public CameraRotation rotationScript;
    public Transform cameraPos;
    /// <summary>
    /// One-shot latches. Each stops its PlayerPrefs flag from being written again on every OnGUI
    /// event. isAdsPause is re-armed on each resume.
    /// </summary>
    private bool isDeathAds=true, isAdsPause=true, isAdsLevel=true;
    public AudioClip explosionSound;
    /// <summary>
    /// Set on the first touch-platform HUD draw and never cleared.
    /// </summary>
    private bool isFireButtonTexture = false;
    public RadarScript RadarCode;
    /// <summary>
    /// One latch per low-health voice line in BreathSound, so each line plays at most once per
    /// scene load.
    /// </summary>
    private bool isHealthFirstSoundPlay, isHealthSecondSoundPlay, isHealthThirdSoundPlay, isHealthForthSoundPlay;
    public Rigidbody GOPos;

    /// <summary>
    /// Prepares the level. It clears the three PlayerPrefs flags that the game-over, pause and
    /// level-clear paths set to 1, and sizes the GUI from the screen height.
    /// </summary>
    public void Start()
    {
        PlayerPrefs.SetInt("Pause", 0);
        PlayerPrefs.SetInt("GameOver", 0);
        PlayerPrefs.SetInt("LevelClear", 0);
        RadarCode.enabled = true;
        muzzleFlash.enabled = false;

        audio.enabled = true;
        // The fire hit area is in Input coordinates, whose origin is the bottom-left corner,
        // unlike GUI rects. At 1920x1080 it spans x 1664 to 1897 and y 108 to 341 from the bottom,
        // which puts it at the lower right, under the fire texture.
        rectFire = new Rect((SW - (SH * 0.237f)), SH - (SH * 0.9f), (SH * 0.216f), (SH * 0.216f));
        // Must run before the next line, which reads the width of a texture this call loads.
        loadResources();
        isAdsPause = true;
        bestScore = PlayerPrefs.GetInt("bestScore");
        healthBarMaxWidth = healthBarFG.width;
        // At full health the bar uses this 0–100 value, until MAX_HEALTH first changes.
        currentHealth = 100.0f;
        btnHealthWidth = ((int)(SH * 0.4f));
        btnHealthHeight = ((int)(SH * 0.08f));
        btnHealthX = ((int)(SH * 0.02f));
        btnHealthY = ((int)(SH * 0.01f));
        guiSkin.customStyles[0].fontSize = (int)(SH * 0.032f);
        guiSkin.customStyles[1].fontSize = (int)(SH * 0.052f);
        guiSkin.customStyles[2].fontSize = (int)(SW * 0.02f);
        // These statics keep their values from the previous scene, so every load resets them here.
        isPause = false;
        isSnipper = false;
        MAX_HEALTH = INITIAL_HEALTH;
        // Only the exact string False mutes audio. Any other stored value is rewritten as True.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            AudioListener.volume = 0;
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1;
        }
        // The looping helicopter audio object follows the sound setting.
        heliAudio.SetActive((PlayerPrefs.GetString("SoundOn") == "True"));
    }

    /// <summary>
    /// Loads HUD textures from a Resources folder by asset name. The cast gives null for an asset
    /// that is not found.
    /// </summary>
    public virtual void loadResources()
    {
        #region Load Resources
        //Touch Controls
        texFire = ((Texture)(Resources.Load("shoot", typeof(Texture))));
        texSnipper = ((Texture)(Resources.Load("scop", typeof(Texture))));
        targetPointer = ((Texture)(Resources.Load("point", typeof(Texture))));
        healthBarBG = ((Texture)(Resources.Load("bckHealth", typeof(Texture))));
        healthBarFG = ((Texture)(Resources.Load("healthbarr", typeof(Texture))));
        texBG = (Texture)(Resources.Load("texBG", typeof(Texture)));
        texsnipperPointer = (Texture)(Resources.Load("zooom", typeof(Texture)));
        #endregion
    }
    /// <summary>
    /// The flash is shown only in the frame after the one whose number BulletFire stored, because
    /// BulletFire runs in OnGUI, after LateUpdate. It starts at -10, which no frame matches, so the
    /// flash stays hidden until the first shot.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (m_LastFrameShot == Time.frameCount - 1)
            muzzleFlash.enabled = true;
        else
            muzzleFlash.enabled = false;
    }

    /// <summary>
    /// Per-frame checks. The order matters only in that the death branch runs after the explosion
    /// trigger.
    /// </summary>
    public virtual void Update()
    {
       
        #region Level Clear
        // GetComponentsInChildren counts only active BoxColliders on levela and its children. In
        // scene 1, once none remain, isLevelClear latches true and is never reset here.
        if (Application.loadedLevel == 1 && levela.GetComponentsInChildren(typeof(BoxCollider)).Length == 0)
        {
            isLevelClear = true;
            Debug.Log("All enemies dead");
        }
        #endregion

        // Called every frame, so a new delayed Destroy is scheduled each time. The first one, 4.5
        // s after the first Update, removes the object.
        HeliDestroy();
        // Smoke turns on at 300 health or less and is not turned off here.
        if (MAX_HEALTH <= 300)
            smoke.SetActive(true);

        // Reads a static flag set in RocketSoldierAI and clears it, so each rocket triggers only
        // one explosion, sound and shake.
        if (RocketSoldierAI.isRocketFire)
        {
            explosion.gameObject.SetActive(true);
            explosion.gameObject.particleSystem.Play();
            RocketSoldierAI.isRocketFire = false;
            AudioSource.PlayClipAtPoint(explosionSound, transform.position);
            // Shake raises the Player every 0.1 s, about seven times, until StopShake at 0.7 s
            // snaps its height back.
            InvokeRepeating("Shake", 0, 0.1f);
            Invoke("StopShake", 0.7f);
        }

        // Set in OnGUI once health reaches zero.
        if (playerDead)
        {
            // The lookup by name runs every frame while dead.
            GameObject.Find("heliInterier").transform.localPosition = new Vector3(100, 100, 100);
            rotationScript.enabled = false;
            // Translate moves in local space. The sink rate is 0.2 × 0.3 = 0.06 units per second,
            // and it stops once the camera's local height is 0.15 or less.
            if (cameraPos.localPosition.y > 0.15f)
                transform.Translate(new Vector3(0, -0.2f, 0) * Time.deltaTime * 0.3f);
        }
    }
    /// <summary>
    /// Draws the game-over screen. OnGUI calls it on every GUI event once health is zero, so every
    /// side effect runs repeatedly unless guarded.
    /// </summary>
    public virtual void OnDeath()
    {
        // Written once, because the latch is cleared right after.
        if (isDeathAds)
        {
            PlayerPrefs.SetInt("GameOver", 1);
            isDeathAds = false;
            
        }

        // The best score is saved on the first call only. After that, score equals bestScore and
        // the test fails.
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("bestScore", bestScore);
            PlayerPrefs.Save();
        }
        RadarCode.enabled = false;
        heliAudio.SetActive(false);
        Script.enabled = false;
        Player_Gun.SetActive(false);
        GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
        Debug.Log("Level failed");
       
        GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.2f, SW * 0.53f, SH * 0.5f), gameOver);
        audio.enabled = false;

        if (GUI.Button(new Rect(SW * 0.35f, SH * 0.38f, SH * 0.19f, SH * 0.15f), texMenu, guiSkin.customStyles[14]))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            // Load only starts the device activity indicator. LoadLevel follows in the same call.
            StartCoroutine(Load());
            Application.LoadLevel(0);
        }
        if (GUI.Button(new Rect(SW * 0.55f, (SH * 0.38f), (SH * 0.19f), (SH * 0.15f)), texRestart, guiSkin.customStyles[16]))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            StartCoroutine(Load());
            Application.LoadLevel(Application.loadedLevel);
        }

    }

    /// <summary>
    /// OnGUI runs for several GUI events each frame. The level-clear screen takes priority over the
    /// HUD, and that in turn over the pause and death screens.
    /// </summary>
    public virtual void OnGUI()
    {
        #region Level Clear Menu

        // Once set, this screen replaces the HUD for the rest of the scene, including the death
        // check.
        if (isLevelClear)
        {
            Debug.Log("Level cleared");
            RadarCode.enabled = false;
            GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
            GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.2f, SW * 0.53f, SH * 0.5f), levelClear);
            audio.enabled = false;
            // The latch keeps the LevelClear flag from being rewritten on every event.
            if (isAdsLevel)
            {
                PlayerPrefs.SetInt("LevelClear", 1);
                isAdsLevel = false;
            }
            if (GUI.Button(new Rect(SW * 0.6f, SH * 0.38f, SH * 0.185f, SH * 0.15f), nextlevel, guiSkin.customStyles[17]))
            {
                StartCoroutine(Load());
                // Next level is always scene 2, whichever level is loaded.
                Application.LoadLevel(2);
                audio.enabled = true;
            }
            if (GUI.Button(new Rect(SW * 0.45f, SH * 0.38f, SH * 0.185f, SH * 0.15f), texRestart, guiSkin.customStyles[16]))
            {
                AudioListener.volume = 1;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2f);
                StartCoroutine(Load());
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(SW * 0.3f, (SH * 0.38f), (SH * 0.185f), (SH * 0.15f)), texMenu, guiSkin.customStyles[14]))
            {
                StartCoroutine(Load());
                Application.LoadLevel(0);
            }

        }

        #endregion

        else
        {
            // Runs every event, but each voice line plays once because of its latch.
            BreathSound();
            GUI.skin = guiSkin;
            GUI.DrawTexture(new Rect(Screen.width * 0.003f, Screen.height * 0.15f, Screen.width * 0.2f, Screen.height * 0.07f), scoree);
            GUI.DrawTexture(new Rect(Screen.width * 0.003f, Screen.height * 0.22f, Screen.width * 0.2f, Screen.height * 0.07f), bestt);
            guiSkin.customStyles[0].fontSize = Screen.width / 23;
            // Both labels start at x = (0.003 + 0.21) × 0.58 × width, about 0.124 of the screen
            // width. The best score is read from PlayerPrefs on each event.
            GUI.Label(new Rect((((Screen.width * 0.003f) + (Screen.width * 0.21f)) * 0.58f), Screen.height * 0.15f, SH * 0.1f, SH * 0.05f), "" + score, guiSkin.customStyles[0]);
            GUI.Label(new Rect((((Screen.width * 0.003f) + (Screen.width * 0.21f)) * 0.58f), Screen.height * 0.22f, SH * 0.2f, SH * 0.05f), "" + PlayerPrefs.GetInt("bestScore"), guiSkin.customStyles[0]);

            // The crosshair is drawn at half the texture size. With a 256-pixel texture it is 128
            // wide, and its left edge sits 69.2 px left of the screen centre.
            if (currentHealth > 0 && !isSnipper)
                GUI.DrawTexture(new Rect((SW / 2 - (targetPointer.width / 3.7f)), (SH / 2 - (targetPointer.height / 3.4f)), (targetPointer.width / 2), (targetPointer.height / 2)), targetPointer);

            // DrawGamePlayGUI is what turns a change in MAX_HEALTH into a change in currentHealth,
            // so the death test below can only trip on a frame that is not paused.
            if (!isPause && currentHealth > 0)
                DrawGamePlayGUI();

            if (isPause && currentHealth > 0)
            {
                heliAudio.SetActive(false);
                DrawPauseDialog();
            }

            // playerDead makes Update start the death camera sequence.
            if (currentHealth <= 0)
            {
                playerDead = true;
                OnDeath();
            }
        }
    }

    /// <summary>
    /// Draws the pause screen. Resume restores audio from the SoundOn setting, while Menu and
    /// Restart set the volume to 1 before loading.
    /// </summary>
    public virtual void DrawPauseDialog()
    {        
        guiSkin.horizontalSlider.fixedWidth = btnHealthWidth;
        guiSkin.horizontalSlider.fixedHeight = btnHealthHeight;        
        guiSkin.horizontalSliderThumb.fixedWidth = btnHealthWidth * 0.1f;
        guiSkin.horizontalSliderThumb.fixedHeight = btnHealthHeight;
        GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
        GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.2f, SW * 0.53f, SH * 0.5f), pausee);

        if (GUI.Button(new Rect(SW * 0.3f, SH * 0.38f, SH * 0.185f, SH * 0.15f), texMenu, guiSkin.customStyles[14]))
        {
            AudioListener.volume = 1;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            StartCoroutine(Load());
            Application.LoadLevel(0);
        }

        if (GUI.Button(new Rect((SW * 0.45f), (SH * 0.38f), (SH * 0.185f), (SH * 0.15f)), texResume, guiSkin.customStyles[15]))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            isPause = false;
            isAdsPause = true;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                heliAudio.SetActive(true);
            // Restores the volume that DrawGamePlayGUI set to 0 on pause, according to the saved
            // sound setting.
            AudioListener.volume = PlayerPrefs.GetString("SoundOn") == "True" ? 1 : 0;
        }

        if (GUI.Button(new Rect((SW * 0.6f), (SH * 0.38f), (SH * 0.185f), (SH * 0.15f)), texRestart, guiSkin.customStyles[16]))
        {
            AudioListener.volume = 1;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            StartCoroutine(Load());
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Each call plays at most one line because of the else-if chain. For example, if health drops
    /// straight from 1000 to 250, the 700, 500 and 300 lines play on three successive calls.
    /// </summary>
    public virtual void BreathSound()
    {
        // One voice line a frame, in order, as health first falls to 700, 500, 300 and 100 or less.
        if (MAX_HEALTH <= 700 && !isHealthFirstSoundPlay)
        {
            isHealthFirstSoundPlay = true;
            audio.PlayOneShot(powerThirtydownOhManSound, 1f);
        }
        else if (MAX_HEALTH <= 500 && !isHealthSecondSoundPlay)
        {
            isHealthSecondSoundPlay = true;
            audio.PlayOneShot(powerDownFityFireassisSound, 1f);
        }
        else if (MAX_HEALTH <= 300 && !isHealthThirdSoundPlay)
        {
            isHealthThirdSoundPlay = true;
            audio.PlayOneShot(powerDownSeventySound, 1f);
        }
        else if (MAX_HEALTH <= 100 && !isHealthForthSoundPlay)
        {
            isHealthForthSoundPlay = true;
            audio.PlayOneShot(powerDownNintyblowSound, 1f);
        }
    }

    /// <summary>
    /// Draws the health bar and the scope, fire and pause buttons, and fires the gun while the fire
    /// area is pressed.
    /// </summary>
    public virtual void DrawGamePlayGUI()
    {

        float healthBarWidth;
        // At full health the width is currentHealth / 100, which is 1 at the starting 100. After
        // any change, MAX_HEALTH is copied in and divided by 1000. For example, at 600 the bar
        // width is 0.6 × btnHealthWidth × 0.81.
        if(MAX_HEALTH == INITIAL_HEALTH)
            healthBarWidth = ((currentHealth/100) * btnHealthWidth)*0.81f;
        else
        {
            // This copy is how damage reaches currentHealth, and through it the death check in
            // OnGUI.
            currentHealth = MAX_HEALTH;
            healthBarWidth = ((currentHealth/(INITIAL_HEALTH)) * btnHealthWidth)*0.81f;
        }
        GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth*1.45f, btnHealthHeight*1.3f), healthBarBG);
        GUI.DrawTexture(new Rect(SH * 0.217f, btnHealthY + (btnHealthY * 3.96f), healthBarWidth, btnHealthHeight*0.38f), healthBarFG);

        // The scope cannot be toggled while Time.time has not passed the reload deadline.
        if (GUI.Button(new Rect(SW - SH * 0.18f, SH * 0.51f, (SH * 0.19f), (SH * 0.19f)), texSnipper, guiSkin.customStyles[0]) && Time.time > timeReload)
            isSnipper = !isSnipper;

        #region Gun Type Selection
        // This can trip right after the health copy above: on that event nothing below is drawn
        // and OnGUI goes on to OnDeath.
        if (isPause || currentHealth <= 0)
            return;

        if (isSnipper)
        {
            // Refers to the Camera on this GameObject, not Camera.main, which OnColliderHit uses.
            camera.fieldOfView = 10;
            GUI.DrawTexture(new Rect(0, 0, SW, SH), texsnipperPointer, ScaleMode.ScaleAndCrop);
            GUI.DrawTexture(new Rect(SW - SH * 0.146f, SH * 0.515f, (SH * 0.145f), (SH * 0.145f)), texSnipper);
        }
        else
            camera.fieldOfView = 40;

        // In the Windows editor, the mouse stands in for touch. Holding button 0 inside rectFire
        // enlarges the fire texture and fires on each OnGUI event.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (rectFire.Contains(Input.mousePosition) && Input.GetMouseButton(0))
            {
                GUI.DrawTexture(new Rect(SW - SH * 0.386f, SH - SH * 0.386f, (SH * 0.386f), (SH * 0.386f)), texFire);
                BulletFire();
            }
            else
                GUI.DrawTexture(new Rect(SW - SH * 0.316f, SH - SH * 0.316f, (SH * 0.316f), (SH * 0.316f)), texFire);
        }
        else
        {
            // BulletFire runs once per touch inside the fire area. Its own checks limit how many
            // of those calls actually fire.
            for (int cnt = 0; cnt < Input.touchCount; cnt++)
            {
                if (rectFire.Contains(Input.GetTouch(cnt).position) && Input.touchCount > 0)
                {
                    BulletFire();
                }
            }
            // The larger texture is drawn only on the first call. After that, the smaller one is
            // drawn whether or not a touch is down.
            if (!isFireButtonTexture)
            {
                isFireButtonTexture = true;
                GUI.DrawTexture(new Rect(SW - SH * 0.386f, SH - SH * 0.386f, (SH * 0.386f), (SH * 0.386f)), texFire);
            }
            else
                GUI.DrawTexture(new Rect(SW - SH * 0.316f, SH - SH * 0.316f, (SH * 0.316f), (SH * 0.316f)), texFire);

        }
        #endregion

        // Escape pauses the same way as the on-screen button.
        if (GUI.Button(new Rect((SH * 0.0039f), (SH * 0.01f), (SH * 0.105f), (SH * 0.105f)), texPause, guiSkin.customStyles[8]) ||
            Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2f);
            isPause = true;
            AudioListener.volume = 0;
            // The Pause flag is written only off the editor, and only once per pause until Resume
            // re-arms isAdsPause.
            if (Application.platform != RuntimePlatform.WindowsEditor && isAdsPause)
            {
                PlayerPrefs.SetInt("Pause", 1);
                isAdsPause = false;
            }
        }
    }

    /// <summary>
    /// Fires one shot if the reload deadline has passed, the magazine is not empty and the gun has
    /// no animation playing. The playing Fire or Reload clip sets the fire rate.
    /// </summary>
    public virtual void BulletFire()
    {
        if (Time.time > timeReload)
        {
            if (countReload >= 0 && playerGunBurst > 0)
            {
                // On a later GUI event in the same frame the Fire clip is already playing, so
                // further calls this frame should not fire again.
                if (!GunMachine.animation.isPlaying)
                {
                    #region FireAnimation and Sound
                    // LateUpdate of the next frame shows the muzzle flash from this frame number.
                    m_LastFrameShot = Time.frameCount;
                    AudioSource.PlayClipAtPoint(FireSound, transform.position);
                    audio.PlayOneShot(shellSound, 1f);
                    GunMachine.animation.Play("Fire");
                    if(playerGunBurst>0)
                    playerGunBurst--;
                    // The 30th shot reloads at once if reloads remain. When countReload is 0 the
                    // magazine stays empty, and the check above blocks further shots.
                    if (Time.time > timeReload && playerGunBurst <= 0 && countReload > 0)
                        ReloadWeapon();
                    #endregion
                    OnColliderHit();
                }
            }
        }
        // Empty-gun sound. It plays at most once per whole second: a call at 20.4 s sets DFireTime
        // to 21, so the next can play after 21.0 s.
        if (playerGunBurst <= 0 && Time.time > DFireTime)
        {
            DFireTime = (int)(Time.time + 1);
            AudioSource.PlayClipAtPoint(playerBurstSound, transform.position);
        }
    }

    /// <summary>
    /// Refills the magazine and blocks firing and the scope toggle until the truncated deadline. A
    /// reload at 12.7 s sets timeReload to 16, so firing resumes 3.3 s later.
    /// </summary>
    public virtual void ReloadWeapon()
    {
        #region Reloading Gun
        AudioSource.PlayClipAtPoint(ReloadSound, transform.position);
        
        GunMachine.animation.Play("Reload");
        timeReload = (int)(Time.time + 4);
        isReloadSec = true;
        // When this reaches 0, BulletFire stops calling ReloadWeapon.
        countReload -= 1;
        playerGunBurst = 30; 
        #endregion

    }

    /// <summary>
    /// Casts a ray from the centre of Camera.main's viewport and dispatches on the tag of the first
    /// collider hit. A miss does nothing.
    /// </summary>
    public virtual void OnColliderHit()
    {
        #region RayCasting
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (Physics.Raycast(ray, out hit))
        {
            print(hit.collider.tag);
            // Enemy tags score and kill. Metal, Water, Drum and EnemyHeli only spawn effects and
            // sounds. Any other tag only prints.
            switch (hit.collider.tag)
            {
                case "Enemy1":
                    HitEnemy1();
                    break;
                case "Enemy2":
                    HitEnemy2();
                    break;
                case "Enemy3":
                    HitEnemy3();
                    break;
                case "TopEnemy":
                    HitTopEnemy();
                    break;
                case "HeliStandingEnemy":
                    HeliStandingEnemy();
                    break;
                case "HeliSittingEnemy":
                    HeliSittingEnemy();
                    break;
                case "Metal":
                    {
                        GameObject metalclone = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                        Destroy(metalclone, 1);
                        audio.PlayOneShot(metalSound, 2f);
                    }
                    break;
                case "Water":
                    {
                        GameObject waterclone = (GameObject)Instantiate(waterEffect, hit.point, transform.rotation);
                        Destroy(waterclone, 1);
                        audio.PlayOneShot(waterSound, 5f);
                    }
                    break;
                case "Drum":
                    {
                        GameObject metalBurnClone = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                        Destroy(metalBurnClone, 0.5f);

                        GameObject drumExplosionEffectClone = (GameObject)Instantiate(drumExplosionEffect, hit.point, transform.rotation);
                        Destroy(drumExplosionEffectClone, 0.7f);

                        // The drum object is removed after 0.5 s, when DrumFire runs.
                        Destroy(hit.collider.gameObject, 0.5f);
                        // A later shot overwrites hit, so DrumFire uses the point kept here.
                        drumFirePoint = hit.point;
                        Invoke("DrumFire", 0.5f);

                        AudioSource.PlayClipAtPoint(explosionSound, transform.position);

                    }
                    break;
                case "EnemyHeli":
                    {
                        GameObject heliEffect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                        Destroy(heliEffect, 1);
                        // Any hit on the enemy helicopter turns its smoke on. There is no health
                        // count here.
                        enemyHeliSmoke.SetActive(true);
                        audio.PlayOneShot(metalSound, 2f);
                    }
                    break;
                default:
                    print("Nothing");
                    break;
            }
        }
        #endregion
    }
    /// <summary>
    /// Shows the handheld activity indicator during a scene change, then yields once without
    /// waiting.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Starts the death clip and removes the enemy 2.5 s later. Points and a voice line are given
    /// only if the clip was not already playing, so shots at a dying enemy score nothing.
    /// </summary>
    public virtual void HitEnemy1()
    {
        #region Enemy Hit
        fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        if (!hit.collider.animation.IsPlaying("Daying_on_belt"))
        {
            score += 10;
            PlayeHitSound();
        }
        // A higher animation layer lets the death clip take precedence over clips on lower layers.
        hit.collider.gameObject.animation["Daying_on_belt"].layer = 2;
        hit.collider.gameObject.animation.Play("Daying_on_belt");
        // Each extra shot schedules another delayed Destroy, and the earliest one takes effect.
        Destroy(hit.collider.gameObject, 2.5f);
        #endregion
    }

    /// <summary>
    /// Same pattern as HitEnemy1, with a squat death clip slowed to 0.7 speed and removal after 1.5
    /// s.
    /// </summary>
    public virtual void HitEnemy2()
    {
        #region Enemy Hit
        fireEffect = (GameObject)Instantiate(prefebFireEffect,
                                             hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        if (!hit.collider.animation.IsPlaying("Daying_squat"))
        {
            PlayeHitSound();
            score += 10;
        }
        hit.collider.gameObject.animation["Daying_squat"].speed = 0.7f;
        hit.collider.gameObject.animation["Daying_squat"].layer = 3;
        hit.collider.gameObject.animation.Play("Daying_squat");
        Destroy(hit.collider.gameObject, 1.5f); 
        #endregion
    }

    /// <summary>
    /// Same as HitEnemy2 but with a different death clip on layer 4.
    /// </summary>
    public virtual void HitEnemy3()
    {
        #region Enemy Hit
        fireEffect = (GameObject)Instantiate(prefebFireEffect,
                                             hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        if (!hit.collider.animation.IsPlaying("MRG_Daying_squat"))
        {
            PlayeHitSound();
            score += 10;
        }
        hit.collider.gameObject.animation["MRG_Daying_squat"].speed = 0.7f;
        hit.collider.gameObject.animation["MRG_Daying_squat"].layer = 4;
        hit.collider.gameObject.animation.Play("MRG_Daying_squat");
        Destroy(hit.collider.gameObject, 1.5f); 
        #endregion
    }

    /// <summary>
    /// Same as HitEnemy2 with the on-back death clip.
    /// </summary>
    public virtual void HitTopEnemy()
    {
        #region Enemy Hit
        fireEffect = (GameObject)Instantiate(prefebFireEffect,
                                             hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        if (!hit.collider.animation.IsPlaying("Daying_on_back"))
        {
            PlayeHitSound();
            score += 10;
        }
        hit.collider.gameObject.animation["Daying_on_back"].speed = 0.7f;
        hit.collider.gameObject.animation["Daying_on_back"].layer = 3;
        hit.collider.gameObject.animation.Play("Daying_on_back");
        Destroy(hit.collider.gameObject, 1.5f); 
        #endregion
    }

    /// <summary>
    /// Heli enemies take five hits, counted on the shared heliEnemyHealth. The kill on the fifth
    /// hit is worth 30 points instead of 10.
    /// </summary>
    public virtual void HeliStandingEnemy()
    {
        #region Heli Standing Enemy
        fireEffect = (GameObject)Instantiate(prefebFireEffect,
                                             hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        heliEnemyHealth++;
        if (heliEnemyHealth == 5)
        {
            if (!hit.collider.animation.IsPlaying("Daying_on_belt"))
            {
                score += 30;
                PlayeHitSound();
            }
            hit.collider.gameObject.animation["Daying_on_belt"].layer = 2;
            hit.collider.gameObject.animation.Play("Daying_on_belt");
            Destroy(hit.collider.gameObject, 2.5f);
            // Resetting after the kill starts the next count at zero.
            heliEnemyHealth = 0;
        } 
        #endregion
    }

    /// <summary>
    /// Same as HeliStandingEnemy, using the squat death clip and removal after 1.5 s.
    /// </summary>
    public virtual void HeliSittingEnemy()
    {
        #region Heli Sitting Enemy
        fireEffect = (GameObject)Instantiate(prefebFireEffect,
                                             hit.point, transform.rotation);
        Destroy(fireEffect, 0.25f);
        heliEnemyHealth++;
        if (heliEnemyHealth == 5)
        {
            if (!hit.collider.animation.IsPlaying("Daying_squat"))
            {
                PlayeHitSound();
                score += 30;
            }
            hit.collider.gameObject.animation["Daying_squat"].speed = 0.7f;
            hit.collider.gameObject.animation["Daying_squat"].layer = 3;
            hit.collider.gameObject.animation.Play("Daying_squat");
            Destroy(hit.collider.gameObject, 1.5f);
            heliEnemyHealth = 0;
        } 
        #endregion
    }

    /// <summary>
    /// Picks one of five voice lines with equal chance.
    /// </summary>
    public virtual void PlayeHitSound()
    {
        // Random.Range with int arguments excludes the maximum, so the values are 0 to 4 and 4
        // falls to the final else.
        int voiceLine = Random.Range(0, 5);
        if (voiceLine == 0)
            audio.PlayOneShot(hit1EnemyDownSound, 1f);
        else if (voiceLine == 1)
            audio.PlayOneShot(hit2GoodShotCommanderSound, 1f);
        else if (voiceLine == 2)
            audio.PlayOneShot(hit3WellDoneSound, 1f);
        else if (voiceLine == 3)
            audio.PlayOneShot(hit4TheActionsHereSound, 1f);
        else
            audio.PlayOneShot(hit5TheyWontGetAwaySound, 1f);
    }

    /// <summary>
    /// Called every 0.1 s by InvokeRepeating from Update. Each call raises the Player object 0.08
    /// units in local space.
    /// </summary>
    public virtual void Shake()
    {
        var position = GameObject.Find("Player").transform.localPosition;
        position.y += 0.08f;
        GameObject.Find("Player").transform.localPosition = position;
    }

    /// <summary>
    /// Puts Main Camera and heliInterier back at fixed local positions. heliInterier is the object
    /// Update moves to (100, 100, 100) once the player is dead.
    /// </summary>
    public virtual void CameraRepositioning()
    {
        print("Back to orignal position");
        GameObject.Find("Main Camera").transform.localPosition = new Vector3(0, 0.9070835f, 0);
        GameObject.Find("heliInterier").transform.localPosition = new Vector3(-0.0170173f, 1.294332f, -0.1130926f);
    }

    /// <summary>
    /// Stops the repeating Shake and sets the Player's local height to a fixed value, not to the
    /// height it had before shaking.
    /// </summary>
    public virtual void StopShake()
    {
        CancelInvoke("Shake");
        var position = GameObject.Find("Player").transform.localPosition;
        position.y = 0.392745f;
        GameObject.Find("Player").transform.localPosition = position;
        
    }

    /// <summary>
    /// Plays the player-hit clip on this object's AudioSource.
    /// </summary>
    public virtual void PlayerGotHit()
    {
        audio.PlayOneShot(playerGotHit, 5f);
    }

    /// <summary>
    /// Runs 0.5 s after a drum hit, at the point saved then, and leaves a fire effect for 1.3 s.
    /// </summary>
    public virtual void DrumFire()
    {
        GameObject drumFire = (GameObject)Instantiate(drumFireEffect, drumFirePoint, transform.rotation);
        Destroy(drumFire, 1.3f);
    }

    /// <summary>
    /// See the note at its call in Update: it runs every frame.
    /// </summary>
    public virtual void HeliDestroy()
    {
        Destroy(destroyHeli, 4.5f);
    }

}
