/*
 * Sets the engine's screen size, platform and preferences file, registers one builder per scene
 * index, then loads the first scene. Engine.Load empties the object list and timers before it
 * calls a builder, so each load rebuilds that scene's objects from nothing. The builders create
 * GameObjects, attach the game's scripts and set their fields directly. Small helpers parent
 * objects, place targets on a circle around the player and attach animation clips. Fill runs after
 * those assignments and gives placeholders only to texture and clip fields still left null.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: the scenes the game loads, built in code as a scene file would hold them. Scene 0
/// is the menu, 1 the level and 2 the next level, built the same way. Textures and clips are named
/// after the field that holds them.
/// </summary>
public static class Scenes
{
    public static void Start(bool editor, string prefsFile)
    {
        Engine.Begin(1280, 720, editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android, prefsFile);
        Engine.scenes[0] = BuildMenu;
        // One builder serves both indices, so loading scene 2 rebuilds exactly the layout of scene
        // 1.
        Engine.scenes[1] = Engine.scenes[2] = BuildLevel;
        // Must follow the registrations: Load calls scenes[scene]() directly, and an unregistered
        // index throws KeyNotFoundException.
        Engine.Load(0);
    }

    private static void BuildMenu()
    {
        GameObject menuObject = new GameObject("Menu");
        menuObject.AddComponent<AudioSource>();
        Menu menu = menuObject.AddComponent<Menu>();
        // Gives styles named "0" to "13", each an empty GUIStyle.
        menu.mySkin = Skin(14);
        Fill(menu);
    }

    private static void BuildLevel()
    {
        GameObject player = new GameObject("Player");
        player.transform.localPosition = new Vector3(0, 0.392745f, 0);
        // The camera's world height is the player's 0.392745 plus 0.9070835, which is about 1.3,
        // the height Target gives every target, so a level shot from the screen's centre meets
        // them.
        GameObject camera = Child("Main Camera", player, new Vector3(0, 0.9070835f, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        GameManager game = camera.AddComponent<GameManager>();
        game.Script = camera.AddComponent<MouseLock>();
        game.rotationScript = camera.AddComponent<CameraRotation>();
        game.RadarCode = camera.AddComponent<RadarScript>();
        game.cameraPos = camera.transform;
        game.guiSkin = Skin(18);
        // Runs after the explicit assignments above, so those fields are kept; here it supplies
        // only the textures and clips still null.
        Fill(game);
        Fill(game.RadarCode);
        // Radar offsets are measured from the camera, not from the Player object.
        game.RadarCode.player = camera.transform;
        new GameObject("heliInterier").transform.localPosition = new Vector3(-0.0170173f, 1.294332f, -0.1130926f);

        game.Player_Gun = Child("Player_Gun", camera, new Vector3(0.3f, -0.3f, 0.5f));
        game.GunMachine = Child("GunMachine", game.Player_Gun, new Vector3(0, 0, 0));
        // Both clips share one Animation on layer 0, so playing one stops the other.
        Animate(game.GunMachine, "Fire", 0.1f);
        Animate(game.GunMachine, "Reload", 3f);
        game.muzzleFlash = Child("muzzleFlash", game.GunMachine, new Vector3(0, 0, 0.6f)).AddComponent<Renderer>();
        game.heliAudio = new GameObject("heliAudio");
        game.heliAudio.AddComponent<AudioSource>().clip = new AudioClip { name = "heli" };
        game.explosion = new GameObject("explosion");
        game.explosion.AddComponent<ParticleSystem>();
        game.explosion.SetActive(false);
        game.smoke = Inactive("smoke");
        game.enemyHeliSmoke = Inactive("enemyHeliSmoke");
        game.destroyHeli = new GameObject("heli");
        // Prefab takes these out of Engine.objects, so they get no messages and GameObject.Find
        // skips them until Instantiate copies them into the scene.
        game.prefebFireEffect = Engine.Prefab("fireEffect");
        game.metalEffect = Engine.Prefab("metalEffect");
        game.waterEffect = Engine.Prefab("waterEffect");
        game.drumExplosionEffect = Engine.Prefab("drumExplosionEffect");
        game.drumFireEffect = Engine.Prefab("drumFireEffect");

        // The enemies stand around the player at the camera's height, each at its own turn to the
        // right (a drag of 10 px turns 1 degree). Two of them fire rockets; the heli's crew is out of
        // the radar's range.
        game.levela = game.RadarCode.enemies = new GameObject("levela");
        RocketSoldier(Target("Enemy1", "Enemy1", game.levela, 0, 20, "Daying_on_belt"), 5);
        Target("Enemy2", "Enemy2", game.levela, 20, 20, "Daying_squat");
        RocketSoldier(Target("Enemy3", "Enemy3", game.levela, 40, 20, "MRG_Daying_squat"), 7);
        Target("TopEnemy", "TopEnemy", game.levela, 60, 20, "Daying_on_back");
        Target("HeliStandingEnemy", "HeliStandingEnemy", game.levela, 80, 35, "Daying_on_belt");
        Target("HeliSittingEnemy", "HeliSittingEnemy", game.levela, 100, 35, "Daying_squat");
        // A null parent keeps these props out of levela, so the radar never shows them.
        Target("metalRoof", "Metal", null, -20, 20, null);
        Target("water", "Water", null, -40, 20, null);
        Target("drum", "Drum", null, -60, 20, null);
        Target("enemyHeli", "EnemyHeli", null, -80, 35, null);
        Target("rock", "Untagged", null, -100, 20, null);
    }

    private static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    private static GameObject Inactive(string name)
    {
        GameObject inactive = new GameObject(name);
        inactive.SetActive(false);
        return inactive;
    }

    private static GameObject Target(string name, string tag, GameObject parent, float turn, float distance, string deathClip)
    {
        // Converts degrees to radians for MathF.Sin and MathF.Cos.
        float angle = turn * MathF.PI / 180;
        GameObject target = new GameObject(name) { tag = tag };
        if (parent != null)
            target.transform.parent = parent.transform;
        // A turn of 0 puts the target straight ahead on +z, and negative turns go to the left. For
        // turn 20 and distance 20, angle = 0.349 rad, x = 20·sin = 6.84, z = 20·cos = 18.79, y =
        // 1.3.
        target.transform.localPosition = new Vector3(distance * MathF.Sin(angle), 1.3f, distance * MathF.Cos(angle));
        // Centred on the target, so the box spans y 0.3 to 2.3 and x and z ±0.5.
        target.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        // A null clip (the props) leaves the target without an Animation.
        if (deathClip != null)
            Animate(target, deathClip, 3f);
        return target;
    }

    private static void RocketSoldier(GameObject soldier, float fireInterval)
    {
        soldier.AddComponent<RocketSoldierAI>().fireInterval = fireInterval;
    }

    private static void Animate(GameObject target, string clip, float length)
    {
        // Reuses an existing Animation so a second clip joins the first, as with Fire and Reload.
        Animation animation = target.GetComponent<Animation>() ?? target.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
    }

    private static GUISkin Skin(int styles)
    {
        GUISkin skin = new GUISkin { name = "skin", customStyles = new GUIStyle[styles] };
        for (int i = 0; i < styles; i++)
            skin.customStyles[i] = new GUIStyle { name = i.ToString() };
        return skin;
    }

    /// <summary>Sets every public texture and clip field that the scene leaves empty to one named after it.</summary>
    private static void Fill(object script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skipping set fields keeps values the builder already assigned.
            if (field.GetValue(script) != null)
                continue;
            // Compares exact types, so a field declared as Texture2D or AudioSource is never
            // filled.
            if (field.FieldType == typeof(Texture))
                field.SetValue(script, new Texture2D(64, 64) { name = field.Name });
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip { name = field.Name });
        }
    }
}
