/*
 * Tests the Facebook screens: the invite window's paging and ticking, the ranking popup and the
 * pay page. Each test calls Play.Start first, which resets the shared GameStateManager state and
 * loads a scene on a new data folder with a sample graph file. Play.Do then drives the scene with
 * taps, clicks, sends and frame counts. The checks read on-screen texts and buttons, and
 * GameStateManager fields. They also reparse the graph file at Play.Graph to see what was written
 * to it as requests or scores.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Xunit;

public class InviteFriendsTests
{
    static Button Btn(string name) { return Play.Get<Button>(name); }

    [Fact]
    public void InvitePagesTicksAndSendsRequest()
    {
        Play.Start("menu");
        Play.Do("tap 50 570");
        // Ten rows fit on a page, so 23 entries round up to three pages, and the third page holds
        // the last 3.
        Assert.Equal("1/3", Play.Text("PageText"));           // 8 who play + 15 invitable = 23
        Assert.Equal(10, Host.Live().Count(g => g.name == "Select"));
        Assert.Equal("Dana", Play.Text("Name"));              // friends who play come first
        Assert.False(Btn("Prev").interactable);
        Assert.False(Btn("Invite").interactable);
        // Select works as a toggle: row 4 is ticked and then unticked. Only row 2 stays ticked,
        // and one ticked friend is enough to enable Invite.
        Play.Do("click Select 2", "click Select 4");
        Assert.True(Btn("Invite").interactable);
        Play.Do("click Select 4");
        Assert.True(Btn("Invite").interactable);
        Play.Do("click Invite");
        // The sent request is read back from the graph file's requests array, so the test can
        // check its recipient list.
        JsonNode request = JsonNode.Parse(File.ReadAllText(Play.Graph))["requests"][0];
        Assert.Equal("[\"1002\"]", request["to"].ToJsonString());
        // Unticking the only ticked friend disables Invite again.
        Play.Do("click Select 2");
        Assert.False(Btn("Invite").interactable);
        // Only two pages lie ahead. After the second click Next is disabled, so the third click
        // changes nothing and the page stays 3/3.
        Play.Do("click Next", "click Next", "click Next");
        Assert.Equal("3/3", Play.Text("PageText"));
        Assert.Equal(3, Host.Live().Count(g => g.name == "Select"));
        Assert.False(Btn("Next").interactable);
        Assert.True(Btn("Prev").interactable);
        Assert.Equal("Yan", Play.Text("Name"));
        Play.Do("click Prev");
        Assert.Equal("2/3", Play.Text("PageText"));
        Play.Do("click Cancel");
        Assert.False(Play.Find("InviteUI").transform.Find("InviteFriends").gameObject.activeSelf);
        Assert.False(GameStateManager.m_bShowInviteView);
    }

    [Fact]
    public void OnePageTurnsBothButtonsOffAndEachFriendIsListedOnce()
    {
        Play.Start("menu", data =>
        {
            JsonNode graph = JsonNode.Parse(File.ReadAllText(Play.Graph));
            // Invitable becomes a copy of friends[0] plus one real invitable entry. With the 8 who
            // play that makes 10 entries, of which one is a duplicate.
            graph["invitable"] = new JsonArray(graph["friends"][0].DeepClone(), graph["invitable"][0].DeepClone());
            File.WriteAllText(Play.Graph, graph.ToJsonString());
        });
        Play.Do("tap 50 570", "click Cancel", "tap 50 570");       // loads once, redraws on reopening
        // Nine, not 10 or 18: the duplicate is kept once, and reopening the window does not load
        // the list a second time.
        Assert.Equal(9, GameStateManager.Friends.Count);
        Assert.Equal("1/1", Play.Text("PageText"));
        Assert.False(Btn("Next").interactable);
        Assert.False(Btn("Prev").interactable);
    }

    [Fact]
    public void WindowOpensOnlyWhenLoggedIn()
    {
        Play.Start("menu");
        GameObject wnd = GameStateManager.m_friends.gameObject;
        wnd.SetActive(true);
        // Turning the window on without a Facebook login leaves it off by the time the call
        // returns.
        Assert.False(wnd.activeSelf);
        FB.Init();
        FB.LogInWithReadPermissions(null, null);
        wnd.SetActive(true);
        Assert.True(wnd.activeSelf);
    }

    [Fact]
    public void InviteWithNoRecipientIsAnError()
    {
        Play.Start("menu");
        Play.Do("tap 50 570");
        // Sending OnClickInvite directly gets past the disabled Invite button, so the
        // empty-recipient check is reached.
        string log = Play.Do("send InviteFriends OnClickInvite");
        Assert.Contains("RequestPlay: A request needs at least one recipient", log);
    }
}

public class RankingTests
{
    [Fact]
    public void RankingSortsScoresAndShowsAndPostsHigherLocalScore()
    {
        Play.Start("game_scene");
        GameStateManager.HighScore = 5000;
        // Index 3 selects the ranking popup, as ContinuePopupTests shows. The two frames let it
        // build its rows.
        Play_GUI.playgui.m_nPopIndex = 3;
        Play.Do("send Play_GUI showPopup", "frames 2");
        Assert.Equal("User Ranking", Play.Text("Title"));
        Assert.False(Play.Find("Page") != null);
        // Sorting on anchoredPosition.y from high to low orders the rows from top to bottom on
        // screen.
        CellUserInfo[] rows = Host.Live().Select(g => g.GetComponent<CellUserInfo>()).Where(c => c != null)
            .OrderByDescending(c => c.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
        Assert.Equal(new[] { "Dana Quill", "Gus Hale", "Fay Dunn", "Jon Pike", "Cam Rivera", "Ivy Lark", "Eli Marsh" }, rows.Select(r => r.m_txtName.text));
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, rows.Select(r => r.m_txtRank.text));
        // Row 5 is Cam Rivera. The graph gives that row 1500, as the next test shows, but the
        // local 5000 is higher, so 5000 is shown and the row is ranked by it.
        Assert.Equal("5000", rows[4].m_txtScore.text);
        Assert.Equal("blank_user.png", rows[0].m_imgPhoto.texture.name);
        Assert.False(rows[0].m_toggleSelect.gameObject.activeSelf);
        // The higher local score is also posted into the graph file's scores under key 1000.
        Assert.Equal(5000, (long)JsonNode.Parse(File.ReadAllText(Play.Graph))["scores"]["1000"]);
    }

    [Fact]
    public void LowerLocalScoreIsNeitherShownNorPosted()
    {
        Play.Start("game_scene");
        GameStateManager.HighScore = 100;
        Play_GUI.playgui.m_nPopIndex = 3;
        string log = Play.Do("send Play_GUI showPopup", "frames 2");
        Assert.DoesNotContain("PostScore", log);
        // With 100 locally, the graph's 1500 stays on the row and nothing is posted.
        Assert.Contains(Host.Live(), g => g.GetComponent<CellUserInfo>() is CellUserInfo c && c.m_txtName.text == "Cam Rivera" && c.m_txtScore.text == "1500");
    }
}

public class PayPageTests
{
    [Fact]
    public void TypedProductIsPaidForAndTheUnpaidResultShows()
    {
        Play.Start("pay");
        // The first tap focuses the text field and the typed text goes into it. The second tap
        // sends the payment, and one frame lets the result label draw. Play.Start turned purchase
        // approval off, so the payment comes back unpaid.
        Play.Do("tap 100 45", "type gold coins", "tap 100 75", "frames 1");
        Assert.Contains(Host.Controls, c => c.kind == "TextField" && c.text == "gold coins");
        Assert.Contains(Host.Controls, c => c.kind == "Label" && c.text.StartsWith("Error Response: Payment for 'gold coins'") && c.text.Contains("unpaid"));
    }
}
