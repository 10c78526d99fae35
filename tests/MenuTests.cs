/*
 * Tests the two menu scenes together with the settings they save. Settings go to option.xml in the
 * data folder, and Play.Saved reparses that file on each call. Taps are pixel positions from the
 * top-left of the stub's 1000 by 600 screen. "frames" lets the menu redraw before its IMGUI
 * controls, listed by skin in Host.Controls, are checked. Passing keepData to Play.Start reloads a
 * scene on the same folder, so saved coins, settings and PlayerPrefs carry over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void OptionsAreWrittenAndReadBack()
    {
        Play.Start("menu");
        Play.Do("tap 900 60", "tap 100 150");            // options page, sound off
        // A value of 2 means off for this switch; the music switch below uses the same value.
        Assert.Equal(2, Play.Saved.soundson_off);
        Play.Save(Play.Data, new GameEnvManager { total_coin = 42, life_pack = 3, musicon_off = 4 });
        GlobalController.LoadGameEnvironment();
        Assert.Equal(42, GlobalController.gameEnvManager.total_coin);
        Assert.Equal(3, GlobalController.gameEnvManager.life_pack);
        // Loading resets both switches to 1. The file held 4 for music, and sound was left at
        // whatever value GameEnvManager starts with.
        Assert.Equal(1, GlobalController.gameEnvManager.musicon_off);   // switched on at each load
        Assert.Equal(1, GlobalController.gameEnvManager.soundson_off);
    }

    [Fact]
    public void MissingOrBrokenFileGivesDefaults()
    {
        Play.Start("menu");
        Assert.Null(Play.Saved);
        // The file is cut off mid-element, so it cannot be read. Saved gives null for it, just as
        // it does when there is no file.
        File.WriteAllText(Path.Combine(Play.Data, "option.xml"), "<GameEnvManager><option4>x");
        Assert.Null(Play.Saved);
        // Loading from the broken file falls back to the defaults: 0 coins and music on.
        GlobalController.LoadGameEnvironment();
        Assert.Equal(0, GlobalController.gameEnvManager.total_coin);
        Assert.Equal(1, GlobalController.gameEnvManager.musicon_off);
    }

    [Fact]
    public void RunningScoreStartsAtZeroAndAdds()
    {
        GlobalController.GameCurrentScore = 9;
        // The running score starts again from 0, not from 9, and then adds 5 and 2 to make 7.
        GlobalController.InitCurrentScore();
        GlobalController.AddCurrentScore(5);
        GlobalController.AddCurrentScore(2);
        Assert.Equal(7, GlobalController.GameCurrentScore);
    }
}

public class MainMenuTests
{
    [Fact]
    public void FacebookButtonLogsInOpensInviteAndShowsProfilePicture()
    {
        Play.Start("menu");
        Play.Do("tap 50 570", "frames 1");
        Assert.True(Play.Find("InviteFriends").activeSelf);
        Assert.Equal("Invite Friends", Play.Text("Title"));
        Assert.Empty(Play.Controls("facebook"));              // the menu hides behind the window
        Play.Do("click Cancel");
        Assert.False(GameStateManager.m_bShowInviteView);
        // After Cancel the menu draws the profile picture. No real photo is loaded, so the texture
        // is the file name of the blank picture.
        Assert.Contains(Host.Controls, c => c.kind == "Texture" && c.text == "blank_user.png");
    }

    [Fact]
    public void TwitterWatchCoinShopAndPlay()
    {
        // The prefs file is written before the scene starts, so character 2 is already chosen when
        // the menu opens.
        Play.Start("menu", data => File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "curCharacterID=2"));
        Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=Testing%20Twitter", Play.Do("tap 250 570"));
        string log = Play.Do("tap 400 570");
        Assert.Contains("On Video Finished, and Ad was shown: True", log);
        // Watching the video pays 500 coins, and they are saved at once.
        Assert.Equal(500, Play.Saved.total_coin);
        // The shop button's skin follows the chosen character, so character 2 shows shop2.
        Assert.Single(Play.Controls("shop2"));
        Play.Do("tap 700 450");
        Assert.Equal("shop", Application.loadedLevelName);
        // The shop tap loaded another scene, so the menu is loaded again on the same data before
        // its play button is tried.
        Play.Start("menu", keepData: true);
        Play.Do("tap 700 200");
        Assert.Equal("game_scene", Application.loadedLevelName);
    }

    [Fact]
    public void MusicCounterParityMutesAndWrapsAfterEleven()
    {
        Play.Start("menu");
        AudioSource music = Play.Get<AudioSource>("GameObject");
        // The music counter goes from 1 to 2. An even count mutes the music.
        Play.Do("tap 900 60", "tap 100 90", "frames 1");
        Assert.True(music.mute);
        Assert.Equal(2, Play.Saved.musicon_off);
        // 11 is odd, so the next frame unmutes the music.
        GlobalController.gameEnvManager.musicon_off = 11;
        Play.Do("frames 1");
        Assert.False(music.mute);
        // One tap from 11 wraps the counter to 0, not 12. 0 is even, so the music mutes again.
        Play.Do("tap 100 90", "frames 1");
        Assert.Equal(0, Play.Saved.musicon_off);
        Assert.True(music.mute);
        Assert.Single(Play.Controls("music_off"));
        // Tapping 50,500 goes back from the options page, after which the tap-to-play control is
        // drawn.
        Play.Do("tap 50 500", "frames 1");
        Assert.Single(Play.Controls("taptoplay"));
    }
}

public class CharacterSelectTests
{
    /// <summary>
    /// The local x of each character; 0 means the character is centered in view.
    /// </summary>
    static float X(int character) { return Play.Find("character" + character).transform.localPosition.x; }

    [Fact]
    public void TapRightSlidesToNextAndIsShownAtNextStart()
    {
        Play.Start("menu");
        Assert.Equal(0, X(1));
        // The tap lands on the right of the character row. After 30 frames character 2 is still on
        // its way to the center.
        Play.Do("tap 920 294", "frames 30");
        Assert.InRange(X(2), 0.1f, 9.9f);                 // still sliding in
        Play.Do("frames 60");
        // After 90 frames in all the slide has ended. Character 2 sits at 0, character 1 has gone
        // left to -10, and character 0 waits at 10.
        Assert.Equal(new float[] { 10, -10, 0 }, new[] { X(0), X(1), X(2) });
        // The choice was saved in PlayerPrefs, so a fresh start on the same data shows character 2
        // in the center and its shop skin.
        Play.Start("menu", keepData: true);
        Play.Do("frames 1");
        Assert.Equal(0, X(2));
        Assert.Single(Play.Controls("shop2"));
    }

    [Fact]
    public void CarouselWrapsBothWaysAndIgnoresTapsOffTheRow()
    {
        Play.Start("menu", data => File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "curCharacterID=0"));
        // At height 200 the tap is above the row, so the choice stays 0.
        Play.Do("tap 920 200", "frames 70");
        Assert.Equal(0, PlayerPrefs.GetInt("curCharacterID", -1));
        // A left tap from character 0 wraps to 2, and a right tap from 2 wraps back to 0. Each tap
        // gets 70 frames to finish sliding.
        Play.Do("tap 60 294", "frames 70");
        Assert.Equal(2, PlayerPrefs.GetInt("curCharacterID", -1));
        Play.Do("tap 920 294", "frames 70");
        Assert.Equal(0, PlayerPrefs.GetInt("curCharacterID", -1));
        Assert.Equal(0, X(0));
    }
}

public class AdsTests
{
    [Fact]
    public void AdsConfigureAndWatchForCoinPaysFiveHundred()
    {
        Play.Start("menu");
        Assert.True(Adcolony_insert.ad_colony.canPlayVieo());
        string log = Play.Do("send Adcolony Watch_For_Coin");
        Assert.Contains("On Video Started", log);
        // The reward the ad reports is 1, but the coins grow by 500.
        Assert.Contains("V4VC SUCCESS: name = coin, amount = 1", log);
        Assert.Equal(500, Play.Saved.total_coin);
        // After this the configuration has no zone with an ad. A second Watch_For_Coin logs that
        // no video is available and leaves the coins at 500.
        AdColony.Configure("1.0", "app");                     // no zone has an ad now
        Assert.False(Adcolony_insert.ad_colony.canPlayVieo());
        Assert.Contains("IsVideoAvailable false", Play.Do("send Adcolony Watch_For_Coin"));
        Assert.Equal(500, Play.Saved.total_coin);
    }
}

public class SecondMenuTests
{
    [Fact]
    public void FacebookMarksShareWithoutStartingTheGame()
    {
        // The second menu lays out its buttons where the main menu has them, but they do different
        // things.
        Play.Start("menu_part");
        Play.Do("tap 50 570");
        // Here the Facebook button only marks the score as shared. The scene stays menu_part.
        Assert.Equal(1, Play.Saved.scoreshare);
        Assert.Equal("menu_part", Application.loadedLevelName);
        Assert.Contains("OpenURL WWW.twitter.com", Play.Do("tap 250 570"));
        Assert.Contains("OpenURL www.facebook.com", Play.Do("tap 400 570"));
        Play.Do("tap 900 60", "tap 100 90", "tap 100 150");
        // Both taps on the options page turn their switch off, giving 2 for music and 2 for sound,
        // and the music source mutes.
        Assert.Equal(2, Play.Saved.musicon_off);
        Assert.Equal(2, Play.Saved.soundson_off);
        Assert.True(Play.Get<AudioSource>("GameObject").mute);
        Play.Do("tap 50 500", "tap 450 100");                 // back, then the full-screen play button
        Assert.Equal("game_scene", Application.loadedLevelName);
    }

    [Fact]
    public void ShopAndTapToPlayLoadTheirScenes()
    {
        Play.Start("menu_part");
        Play.Do("tap 700 450");
        Assert.Equal("shop", Application.loadedLevelName);
        Play.Start("menu_part", keepData: true);
        // Tapping 700,220 is the tap-to-play spot on this menu.
        Play.Do("tap 700 220");
        Assert.Equal("game_scene", Application.loadedLevelName);
    }
}
