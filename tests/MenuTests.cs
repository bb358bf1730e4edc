/*
 * These tests drive the start menu with taps at fixed screen points, each named by a constant
 * below. Each test begins a fresh run and then checks the output lines, the last drawn screen, the
 * saved preference file and the engine's state. "wait 0" after a tap runs one more frame, so the
 * screen shows the result of that tap.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    const string Help = "tap 168 342", Settings = "tap 326 190", Apps = "tap 326 494", Share = "tap 485 342";
    const string MusicToggle = "tap 502 320", SoundToggle = "tap 758 320", Close = "tap 356 180";

    /// <summary>
    /// A value that is not exactly "False", such as "off", is stored back as True.
    /// </summary>
    [Fact]
    public void Start_stores_music_and_sound_as_True_unless_False()
    {
        Begin();
        Assert.Equal(new[] { "MusicOn=True", "SoundOn=True" }, File.ReadAllLines(Prefs));
        Begin(false, "MusicOn=False", "SoundOn=off");
        Assert.Equal(new[] { "MusicOn=False", "SoundOn=True" }, File.ReadAllLines(Prefs));
    }

    [Fact]
    public void Play_loads_the_level()
    {
        Begin();
        string output = Run(Play);
        Assert.Contains("heard buttonClick", output);
        Assert.Contains("scene loaded 1", output);
        Assert.Contains("DrawTexture shoot", Screen(output));
    }

    [Fact]
    public void Help_picture_stays_until_the_next_touch()
    {
        Begin();
        // The help picture stays after a second and goes on any touch, here near the top centre.
        Assert.Contains("DrawTexture hlp", Screen(Run(Help)));
        Assert.Contains("DrawTexture hlp", Screen(Run("wait 1")));
        Assert.DoesNotContain("DrawTexture hlp", Screen(Run("tap 640 30")));
    }

    [Fact]
    public void Settings_toggles_are_saved_and_close_brings_the_menu_back()
    {
        Begin();
        string panel = Screen(Run(Settings, "wait 0"));
        Assert.Contains("DrawTexture SettingBG", panel);
        // The trailing space separates the menu's style 1 from styles 10 and 12 of the toggles.
        Assert.DoesNotContain("Button style 1 ", panel);
        Assert.Contains("Button style 10", Screen(Run(MusicToggle, "wait 0")));
        Assert.Contains("Button style 12", Screen(Run(SoundToggle, "wait 0")));
        Assert.Equal(new[] { "MusicOn=False", "SoundOn=False" }, File.ReadAllLines(Prefs));
        Assert.Contains("Button style 1 ", Screen(Run(Close, "wait 0")));
    }

    [Fact]
    public void Music_off_silences_every_click_and_sound_off_only_the_clicks()
    {
        Begin();
        // With music off, no click is heard, but the share link still opens. Turning music back on
        // while turning sound off keeps everything silent and leaves the listener volume at 1.
        // Turning sound on again brings the click back.
        Run(Settings, MusicToggle);
        string output = Run(Close, Share);
        Assert.DoesNotContain("heard", output);
        Assert.Contains("opened", output);
        output = Run(Settings, MusicToggle, SoundToggle, Close);
        Assert.DoesNotContain("heard", output);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Contains("heard buttonClick", Run(Settings, SoundToggle, Close));
    }

    [Fact]
    public void More_apps_and_share_open_their_links()
    {
        Begin();
        Assert.Contains("opened https://play.google.com/store/apps/developer?id=Sample+Developer", Run(Apps));
        Assert.Contains("opened https://www.facebook.com/sharer/sharer.php?u=", Run(Share));
    }

    [Fact]
    public void Windows_editor_opens_no_links_and_fires_with_the_mouse()
    {
        // In the editor, both buttons click but open nothing, and the mouse fires the gun in the
        // level.
        Begin(true);
        string output = Run(Apps, Share);
        Assert.Equal(2, Times(output, "heard buttonClick"));
        Assert.DoesNotContain("opened", output);
        Assert.Contains("heard FireSound", Run(Play, Fire));
    }

    [Fact]
    public void Escape_asks_to_quit_and_each_answer_works()
    {
        Begin();
        // Escape swaps the menu for the quit dialog. 793 320 answers no and brings the menu back,
        // and 505 320 answers yes and quits.
        string dialog = Screen(Run("key Escape"));
        Assert.Contains("Button style 6", dialog);
        Assert.DoesNotContain("Button style 1 ", dialog);
        Assert.Contains("Button style 1 ", Screen(Run("tap 793 320", "wait 0")));
        Run("key Escape", "tap 505 320");
        Assert.True(Engine.quit);
    }
}
