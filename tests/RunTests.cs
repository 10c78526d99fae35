/*
 * Tests the run scene game_scene: the HUD's power-up and pause buttons, the continue popup, track
 * building, moving obstacles, the player's speed and pickups. Each test starts a fresh scene
 * through Play.Start, sometimes with saved items prepared first. Then it advances frames or taps
 * HUD positions. In the stub each frame is one sixtieth of a second at timeScale 1, and none at
 * all while paused. Checks read GameAttribute.gameAttribute, Play_GUI.playgui, the Add_Environment
 * track and saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    [Fact]
    public void PowerUpButtonsSpendASavedItemAndStartThePowerUp()
    {
        Play.Start("game_scene", data => Play.Save(data, new GameEnvManager { pocket_have = 2, mase_have = 1, fly_have = 1, shoes_have = 1, louis_have = 1, life_pack = 1 }));
        Play.Do("frames 1");
        // One saved life pack is shown as a count of 3.
        Assert.Contains(Host.Controls, c => c.kind == "Label" && c.text == "3");      // one life pack is three lives
        // Six taps spend one of each saved item. pocket_have drops from 2 to 1 and every other
        // item from 1 to 0. The 100 frames let the started power-ups run.
        Play.Do("tap 280 20", "tap 400 20", "tap 520 20", "tap 640 20", "tap 640 70", "tap 520 70", "frames 100");
        GameEnvManager saved = Play.Saved;
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, new[] { saved.pocket_have, saved.mase_have, saved.fly_have, saved.shoes_have, saved.louis_have, saved.life_pack });
        GameAttribute run = GameAttribute.gameAttribute;
        Assert.True(run.pocket_bag && run.mase && run.fly_with_hero && run.run_with_shoes && run.louis_bag);
        Assert.Equal(4, run.life);
        // Five power-ups are running, so five bonus bars are drawn. After 100 frames they are
        // narrower than 200 pixels.
        Assert.Equal(5, Play.Controls("bonusSkin").Count());
        Assert.True(Play.Controls("bonusSkin").First().rect.width < 200);
        // The score label shows the distance cut to a whole number, and the coin label shows the
        // run's coins.
        Assert.Equal(((int)run.distance).ToString(), Play.Controls("scoreSkin").Single().text);
        Assert.Equal(run.coin.ToString(), Play.Controls("coinSkin").Single().text);
    }

    [Fact]
    public void PowerUpEndsAfterItsFrameCountAndPauseStopsTheCount()
    {
        Play.Start("game_scene");
        GameAttribute run = GameAttribute.gameAttribute;
        run.mase = true;
        // 150 frames pass and the game is paused. timeScale is now 0, so the next 100 frames do
        // not move the power-up's count on.
        Play.Do("frames 150", "tap 50 20", "frames 100");
        Assert.True(run.mase);
        Assert.Equal(0, Time.timeScale);
        float distance = run.distance;
        // After unpausing, 60 more frames end the power-up. So its length lies between 151 and 210
        // counted frames, and the run moves on again.
        Play.Do("tap 50 20", "frames 60");
        Assert.False(run.mase);
        Assert.True(run.distance > distance);
    }

    [Fact]
    public void MinusLifeEffectGrowsThenEnds()
    {
        Play.Start("game_scene");
        // The flag is set directly, so the effect starts without a collision. Within 60 frames it
        // has shrunk away and cleared the flag.
        Play_GUI.playgui.decrease_life = true;
        Play.Do("frames 1");
        Assert.Single(Play.Controls("minus_life"));
        Play.Do("frames 60");
        Assert.False(Play_GUI.playgui.decrease_life);
    }
}

public class ContinuePopupTests
{
    [Fact]
    public void WatchingAVideoContinuesWithOneMoreLife()
    {
        Play.Start("game_scene");
        Play.Do("frames 10", "send Play_GUI showPopup", "tap 50 20");   // the pause button leaves the popup's pause alone
        Assert.Equal("Watch video to continue run", Play.Text("ContinueText"));
        Assert.True(GameAttribute.gameAttribute.pause);
        // With an ad available, the first Continue plays the video and turns the button into a
        // plain Continue. The second Continue closes the popup, unpauses the game and adds a life,
        // from 1 to 2.
        Play.Do("click Continue");
        Assert.Equal("Continue", Play.Text("ContinueText"));
        Play.Do("click Continue");
        Assert.Null(Play.Find("Popup"));
        Assert.False(GameAttribute.gameAttribute.pause);
        Assert.Equal(2, GameAttribute.gameAttribute.life);
        Assert.Equal(1, Play_GUI.playgui.m_nPopIndex);
    }

    [Fact]
    public void WithoutAdsThePopupOffersInvitesAndMovesOn()
    {
        Play.Start("game_scene");
        // With no zone holding an ad, the popup offers invites instead of a video.
        AdColony.Configure("1.0", "app");
        Play.Do("send Play_GUI showPopup");
        Assert.Equal("Invite friends to continue run", Play.Text("ContinueText"));
        Play.Do("click Continue");
        Assert.True(GameStateManager.m_friends.gameObject.activeSelf);
        Assert.Equal("Continue", Play.Text("ContinueText"));
        Play.Do("click Continue", "click Cancel");
        Assert.Equal(2, GameAttribute.gameAttribute.life);
        // After the invite path the index is 3. The next showPopup then opens the user ranking,
        // not this popup.
        Assert.Equal(3, Play_GUI.playgui.m_nPopIndex);
        Play.Do("send Play_GUI showPopup");
        Assert.Null(Play.Find("Popup"));
        Assert.Equal("User Ranking", Play.Text("Title"));
    }

    [Fact]
    public void EndClosesThePopupWithoutALife()
    {
        Play.Start("game_scene");
        // End closes the popup and records answer 1. The life count stays at 1.
        Play.Do("send Play_GUI showPopup", "click End");
        Assert.Null(Play.Find("Popup"));
        Assert.Equal(1, GameAttribute.gameAttribute.life);
        Assert.Equal(1, Play_GUI.playgui.m_nSelAnswer);
    }
}

public class TrackTests
{
    static Add_Environment Track { get { return Play.Get<Add_Environment>("add_environ"); } }

    [Fact]
    public void ThreeSectionsAtStartAndTheOldestIsRecycled()
    {
        Play.Start("game_scene");
        // The track keeps three sections, ordered from nearest to farthest.
        GameObject[] first = Track.environ.ToArray();
        Assert.All(first, s => Assert.NotNull(s));
        Assert.True(first[0].transform.position.z < first[1].transform.position.z && first[1].transform.position.z < first[2].transform.position.z);
        GameObject camera = Play.Find("Main Camera");
        // 60 frames carry the player about 100 units. That is far enough for the nearest section
        // to be destroyed and the others to shift down one slot. A new farthest section is then
        // laid beyond the old one.
        Play.Do("frames 60");
        Assert.True(first[0] == null);
        Assert.Same(first[1], Track.environ[0]);
        Assert.True(Track.environ[2].transform.position.z > first[2].transform.position.z);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Item"), i => i.transform.position.z + 26 <= camera.transform.position.z - 2);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("cloud"), c => c.transform.position.z + 20 <= camera.transform.position.z - 2);
    }

    [Fact]
    public void ShoppingStateLeadsTheTrackIntoTheShop()
    {
        Play.Start("game_scene");
        Track.add_item = add_state.no_add_shop;
        Track.shopping = true;
        System.Collections.Generic.List<string> sections = new System.Collections.Generic.List<string>();
        // Each pass runs 10 frames and records the farthest section's name when it changes. The
        // loop gives up after 600 frames if the mall section never appears.
        for (int i = 0; i < 60 && !sections.Contains("mail_indoor01(Clone)"); i++)
        {
            Play.Do("frames 10");
            if (sections.LastOrDefault() != Track.environ[2].name) sections.Add(Track.environ[2].name);
        }
        // The indoor floor section has to come just before the mall section, and doors must have
        // been laid on the way in.
        Assert.Equal(new[] { "indoor_1floor(Clone)", "mail_indoor01(Clone)" }, sections.Skip(sections.Count - 2));
        Assert.Contains(Host.All(), g => g.name == "doors(Clone)");
    }

    [Fact]
    public void EnteringTheCoinTrainStateLaysItsTrains()
    {
        Play.Start("game_scene");
        // The state is forced back with its counter at 5 and add_im is called until it moves to
        // the coin-train state. The next add_im is then the first call in that state.
        while (Track.add_item != add_state.add_coin_train)
        {
            Track.add_item = add_state.add_no_coin_moving_train;
            Track.add_no_coin_moving_train_counter = 5;
            Track.add_im();
        }
        int trains = Host.All().Count(g => g.name == "train02(Clone)");
        Track.add_im();
        // That first call lays exactly three more train02 clones.
        Assert.Equal(trains + 3, Host.All().Count(g => g.name == "train02(Clone)"));
    }
}

public class MovingObstacleTests
{
    [Fact]
    public void TrainsAndCleanersMoveOnlyOnceThePlayerIsNear()
    {
        Play.Start("game_scene");
        Add_Environment track = Play.Get<Add_Environment>("add_environ");
        GameObject train = (GameObject)Object.Instantiate(track.moving_train, new Vector3(0, 0, 300), Quaternion.identity);
        GameObject cleaner = (GameObject)Object.Instantiate(track.cleaner, new Vector3(0, 0, 300), Quaternion.identity);
        // The player starts far from z 300, so after 10 frames neither obstacle has moved.
        Play.Do("frames 10");
        Assert.Equal(300, train.transform.position.z);
        Assert.False(cleaner.GetComponent<Cleaner_moving>().moving);
        // At about 1.67 units a frame the player is near 233, some 67 short of the obstacles. The
        // train moves by then but the cleaner does not.
        Play.Do("frames 130");                              // the player is at about 233
        Assert.True(train.GetComponent<moving_train>().moving);
        Assert.True(train.transform.position.z < 300);
        Assert.False(cleaner.GetComponent<Cleaner_moving>().moving);
        // After 160 frames the player is near 267, about 33 short, and the cleaner has started
        // too.
        Play.Do("frames 20");
        Assert.True(cleaner.GetComponent<Cleaner_moving>().moving);
    }
}

public class PlayerRunTests
{
    [Fact]
    public void PlayerRunsAtConstantSpeedWithTheCameraBehind()
    {
        Play.Start("game_scene");
        Play.Do("frames 60");
        Vector3 player = Play.Find("Player").transform.position;
        // 60 frames give about 100 units, which is 100 units a second at timeScale 1. The recorded
        // distance grows at the same rate.
        Assert.InRange(player.z, 99f, 101f);
        Vector3 camera = Play.Find("Main Camera").transform.position;
        Assert.Equal(player.z - 5, camera.z, 3);
        Assert.Equal(player.y + 5, camera.y, 3);
        Assert.InRange(GameAttribute.gameAttribute.distance, 99f, 101f);
    }
}

public class PickupTests
{
    [Fact]
    public void MagnetAbsorbsACoinAndCountsItOnce()
    {
        Play.Start("game_scene");
        Play.Do("frames 1");
        // Every item already on the track is hidden, so the only coin that can be taken is the one
        // placed below.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item")) item.SetActive(false);
        int coins = GameAttribute.gameAttribute.coin;
        Vector3 player = Play.Find("Player").transform.position;
        // The coin is placed 3.8 units to the side, 1 up and 4 ahead of the player. Within 30
        // frames it is taken and the count grows by exactly one.
        GameObject coin = (GameObject)Object.Instantiate(Play.Get<Add_Environment>("add_environ").coin, player + new Vector3(3.8f, 1, 4), Quaternion.identity);
        Play.Do("frames 30");
        Assert.False(coin.activeSelf);
        Assert.Equal(coins + 1, GameAttribute.gameAttribute.coin);
    }

    [Fact]
    public void CoinAnimationSpawnCheckAndAngle()
    {
        Play.Start("game_scene");
        GameObject coin = GameObject.FindGameObjectsWithTag("Item").First(g => g.GetComponent<ItemRotate>() != null);
        // PlayCoin starts the coin's animation, and Reset stops it.
        Play.Do("send " + coin.name + " PlayCoin");
        Assert.True(coin.GetComponent<Animation>().isPlaying);
        coin.GetComponent<ItemRotate>().Reset();
        Assert.False(coin.GetComponent<Animation>().isPlaying);

        // The second section's spawn check reports no collision after 2 frames and reports one by
        // 40 frames later.
        ColliderSpawnCheck check = Play.Get<Add_Environment>("add_environ").environ[1].GetComponent<ColliderSpawnCheck>();
        Play.Do("frames 2");
        Assert.False(check.isCollision);
        Play.Do("frames 40");
        Assert.True(check.isCollision);

        // From (1,1,0) to (3,3,9) the steps are x 2 and y 2, giving 45 degrees; z plays no part.
        // To (1,-3,0) x does not change and y falls by 4, giving -90.
        Assert.Equal(45f, CalculateAngle.GetAngle(new Vector3(1, 1, 0), new Vector3(3, 3, 9)), 3);
        Assert.Equal(-90f, CalculateAngle.GetAngle(new Vector3(1, 1, 0), new Vector3(1, -3, 0)), 3);
    }

    [Fact]
    public void AddTrainsDrawsOnlyRandomNumbers()
    {
        Play.Start("game_scene");
        Play.Do("frames 1");
        int objects = Host.All().Count();
        // add_trains only picks trainType 0 or 1 and creates no objects.
        Play.Do("send trains add_trains");
        Assert.InRange(Play.Get<NewBehaviourScript1>("trains").trainType, 0, 1);
        Assert.Equal(objects, Host.All().Count());
    }
}
