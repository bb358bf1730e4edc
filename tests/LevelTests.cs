/*
 * Each test starts a fresh run with Level, which writes the given preference lines and taps Play,
 * then drives the level with Run commands. The tests check the command output and the last drawn
 * screen. The output holds lines such as "heard" sounds, "playing" loops and "scene loaded"
 * indices, and the screen is read through Game's Screen, Times, Width and Score helpers. Objects
 * are looked up by name after a command to see what was spawned or removed. Waits are in seconds,
 * so each test's timings bound when an event happens.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void Level_starts_with_the_HUD_and_the_heli_goes_after_4_5_seconds()
    {
        string screen = Screen(Level());
        foreach (string part in new[] { "scoree", "bestt", "Label style 0 \"0\"", "point", "bckHealth", "healthbarr", "scop", "shoot", "Button style 8" })
            Assert.Contains(part, screen);
        // The heli is still playing and present at 4.4 s but gone by 4.6 s, so it is removed
        // between the two.
        Assert.Contains("playing heli", Run("wait 4.4"));
        Assert.True(Exists("heli"));
        Run("wait 0.2");
        Assert.False(Exists("heli"));
    }

    [Fact]
    public void Sound_off_silences_the_level_and_the_heli()
    {
        string output = Level("SoundOn=False") + Run(Fire, Pause, "tap 642 327", Fire);
        // The output is cut at the level load, so sounds made in the menu before Play are not
        // counted. The shots fired before the pause and after the resume (tap 642 327) stay
        // silent.
        Assert.DoesNotContain("heard", output.Substring(output.IndexOf("scene loaded 1")));
        Assert.DoesNotContain("playing heli", output);
    }

    [Fact]
    public void Fire_shoots_once_a_clip_and_flashes_for_one_frame()
    {
        Level();
        // Press and a single Step hold the fire button for exactly one frame, so the next "wait 0"
        // output counts the shots of that one frame.
        Engine.Press(1187, 570);
        Engine.Step();
        Assert.Equal(1, Times(Run("wait 0"), "heard FireSound"));
        Renderer flash = GameObject.Find("muzzleFlash").GetComponent<Renderer>();
        Assert.True(flash.enabled);
        Engine.Step();
        Assert.False(flash.enabled);
        Engine.Release();
        Assert.Contains("heard shellSound", Run("hold 1187 570 0.5"));
    }

    [Fact]
    public void Reload_after_30_shots_blocks_firing_and_the_scope()
    {
        Level();
        // Aiming 400 up hits nothing. Holding for 4.5 s empties one 30-round clip and starts the
        // reload, so both the scope and further firing are refused until "wait 3" has passed.
        string output = Run("drag 0 -400", "hold 1187 570 4.5");
        Assert.Equal(30, Times(output, "heard FireSound"));
        Assert.Contains("heard ReloadSound", output);
        Assert.DoesNotContain("zooom", Screen(Run(Scope)));
        Assert.DoesNotContain("FireSound", Run("hold 1187 570 1"));
        Assert.Contains("heard FireSound", Run("wait 3", Fire));
    }

    [Fact]
    public void Empty_gun_clicks_at_most_once_a_second_after_the_last_magazine()
    {
        Level();
        // The two rocket soldiers go first, then the gun fires at the sky until its 91 magazines are spent.
        string output = Run(Fire, "drag 400 0", Fire, "drag 0 -400", "hold 1187 570 800");
        // 91 magazines of 30 give 2730 shots, and the 90 reloads fall between them. A 3-second
        // hold on the empty gun can span 3 or 4 once-a-second clicks, depending on where the
        // window starts.
        Assert.Equal(91 * 30, Times(output, "heard FireSound"));
        Assert.Equal(90, Times(output, "heard ReloadSound"));
        Assert.InRange(Times(Run("hold 1187 570 3"), "heard playerBurstSound"), 3, 4);
    }

    [Fact]
    public void Drag_aims_the_shot_at_an_enemy_off_the_centre()
    {
        Level();
        // A drag of 200 to the right moves the aim from the centre enemy (Enemy1) onto Enemy2.
        string output = Run("drag 200 0", Fire);
        Assert.Contains("Enemy2", output);
        Assert.DoesNotContain("Enemy1", output);
    }

    [Fact]
    public void Enemy_dies_once_for_10_points_and_is_removed_after_the_delay()
    {
        Level();
        string output = Run("hold 1187 570 1");
        // A 1-second hold fires many shots, yet only one "heard hit" line appears, and the score
        // rises by 10. The body stays until the extra 2.5 s wait.
        Assert.Equal(1, output.Split('\n').Count(l => l.StartsWith("heard hit")));
        Assert.Equal("10", Score(output));
        Assert.True(Exists("Enemy1"));
        Run("wait 2.5");
        Assert.False(Exists("Enemy1"));
    }

    [Fact]
    public void Heli_enemies_fall_on_the_fifth_shot_of_their_shared_counter()
    {
        Level();
        // The three shots after the 800 drag and the one after the 200 drag make four hits on the
        // shared counter and score nothing. The fifth hit scores 30 and removes only
        // HeliSittingEnemy within 1.6 s.
        Assert.Equal("0", Score(Run("drag 800 0", Fire, Fire, Fire, "drag 200 0", Fire)));
        Assert.Equal("30", Score(Run(Fire)));
        Run("wait 1.6");
        Assert.False(Exists("HeliSittingEnemy"));
        Assert.True(Exists("HeliStandingEnemy"));
    }

    [Fact]
    public void Surfaces_give_their_effects_and_sounds()
    {
        Level();
        // Each further 200 to the left moves the aim to the next surface in turn: metal, water,
        // the drum (which explodes and is gone after 0.5 s), the enemy heli (which smokes), then
        // empty space.
        string output = Run("drag -200 0", Fire);
        Assert.Contains("heard metalSound", output);
        Assert.True(Exists("metalEffect(Clone)"));
        Assert.Contains("heard waterSound", Run("drag -200 0", Fire));
        Assert.Contains("heard explosionSound", Run("drag -200 0", Fire));
        Run("wait 0.5");
        Assert.False(Exists("drum"));
        Assert.True(Exists("drumFireEffect(Clone)"));
        Run("drag -200 0", Fire);
        Assert.True(Exists("enemyHeliSmoke"));
        Assert.Contains("Nothing", Run("drag -200 0", Fire));
    }

    [Fact]
    public void Scope_toggles_the_zoom()
    {
        Level();
        // Zoomed, the field of view is 10; toggled back, it is 40.
        Assert.Contains("DrawTexture zooom", Screen(Run(Scope)));
        Assert.Equal(10f, Camera.main.fieldOfView);
        Assert.DoesNotContain("zooom", Screen(Run(Scope)));
        Assert.Equal(40f, Camera.main.fieldOfView);
    }

    [Fact]
    public void Pause_stops_the_level_until_resume_restart_or_menu()
    {
        Level();
        // Six paused seconds pass both the 4.5 s heli time and the 5.1 s rocket, yet neither
        // happens. The heli loop starts at once on resume (tap 642 327). Pause then 834 327
        // restarts scene 1 and clears isPause, and 450 327 returns to scene 0.
        string output = Run("key Escape", "wait 6");
        Assert.Contains("DrawTexture pausee", Screen(output));
        Assert.DoesNotContain("playing heli", output);
        Assert.False(Exists("explosion"));
        Assert.Contains("playing heli", Run("tap 642 327"));
        Assert.Contains("healthbarr", Screen(Run("wait 0.1")));
        Assert.Contains("scene loaded 1", Run(Pause, "tap 834 327"));
        Assert.False(GameManager.isPause);
        Assert.Contains("scene loaded 0", Run(Pause, "tap 450 327"));
    }

    [Fact]
    public void Rockets_cost_health_shake_the_view_and_bring_the_voice_lines()
    {
        Level();
        // By 5.1 s a rocket has hit: the health bar is narrower than its full 233.3 width and the
        // player is lifted above 0.4. After one more second the player is back at 0.392745. The
        // following 24 s bring the four voice lines in this order, and then the smoke.
        string output = Run("wait 5.1");
        Assert.Contains("heard explosionSound", output);
        Assert.True(Width(output, "healthbarr") < 233.3f);
        Assert.True(GameObject.Find("Player").transform.localPosition.y > 0.4f);
        Run("wait 1");
        Assert.Equal(0.392745f, GameObject.Find("Player").transform.localPosition.y);
        Assert.False(Exists("smoke"));
        output = Run("wait 24");
        string[] lines = { "powerThirtydownOhManSound", "powerDownFityFireassisSound", "powerDownSeventySound", "powerDownNintyblowSound" };
        Assert.Equal(lines, output.Split('\n').Where(l => l.StartsWith("heard power")).Select(l => l.Substring(6)));
        Assert.True(Exists("smoke"));
    }

    [Fact]
    public void Death_shows_game_over_saves_a_beaten_best_and_stops_the_level()
    {
        Level();
        // Two kills give 20 points. The 31 s wait lets the rockets kill the player, after which
        // the level stops and 20 is saved as best. Retry (772 327) restores the full 233.3 bar. A
        // later run with one kill (10) leaves the shown and saved best at 20.
        string output = Run("drag 200 0", Fire, "drag 400 0", Fire, "wait 31");
        Assert.Contains("DrawTexture gameOver", Screen(output));
        Assert.DoesNotContain("radarTexture", Screen(output));
        Assert.DoesNotContain("playing heli", Run("wait 0.1"));
        Assert.False(UnityEngine.Screen.lockCursor);
        Assert.False(Exists("Player_Gun"));
        Assert.True(GameObject.Find("Main Camera").transform.localPosition.y < 0.9f);
        Assert.Contains("bestScore=20", File.ReadAllLines(Prefs));
        Assert.Equal(233.3f, Width(Run("tap 772 327"), "healthbarr"));
        output = Run("drag 200 0", Fire, "wait 31");
        Assert.Contains("Label style 0 \"20\"", Screen(output));
        Assert.Contains("bestScore=20", File.ReadAllLines(Prefs));
        Assert.Contains("scene loaded 0", Run("tap 516 327"));
    }

    [Fact]
    public void Best_score_is_shown_on_the_next_run()
    {
        // The best score is read from the preference line given at the start of the run.
        Assert.Contains("Label style 0 \"40\"", Screen(Level("bestScore=40")));
    }

    [Fact]
    public void Level_clears_after_the_last_kill_and_next_level_loads_scene_2()
    {
        Level();
        // These shots kill all enemies but the last one. After the final kill, the clear screen is
        // absent at 1.3 s and shown by 2.5 s, and tapping 834 327 loads scene 2.
        Run(Fire, "drag 200 0", Fire, "drag 200 0", Fire, "drag 200 0", Fire, "drag 200 0", Fire, Fire, Fire, Fire, Fire, "drag 200 0", Fire, Fire, Fire, Fire);
        string output = Run(Fire, "wait 1.3");
        Assert.DoesNotContain("levelClear", Screen(output));
        output = Run("wait 1.2");
        Assert.Contains("DrawTexture levelClear", Screen(output));
        Assert.DoesNotContain("radarTexture", Screen(output));
        Assert.Contains("scene loaded 2", Run("tap 834 327"));
    }

    [Fact]
    public void Radar_shows_the_enemies_in_range_and_drops_a_dead_one()
    {
        // The split count minus one is the number of blips: four at the start and three once a
        // killed enemy's body is removed after 2.6 s.
        Assert.Equal(4, Screen(Level()).Split("blipTexture").Length - 1);
        Assert.Equal(3, Screen(Run(Fire, "wait 2.6")).Split("blipTexture").Length - 1);
    }
}
