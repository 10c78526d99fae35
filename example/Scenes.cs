// The host's scenes: the objects, scripts and inspector values the game's scripts find, bind or
// need, with blank placeholder art. Prefabs wait under an inactive holder.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each name maps to a builder for that scene. Program asks Host.HasScene before starting, so a
    /// name not registered here ends the run with exit code 2.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("menu", Menu);
        Host.RegisterScene("menu_part", MenuPart);
        Host.RegisterScene("game_scene", GameScene);
        Host.RegisterScene("shop", Shop);
        Host.RegisterScene("pay", Pay);
    }

    /// <summary>
    /// Creates the object with the listed component types. Only a given parent moves it under that
    /// transform; otherwise it stays at the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent);
        return g;
    }

    /// <summary>Every GUISkin field gets a blank skin named after it; a skin array gets three.</summary>
    static T Skinned<T>(GameObject g) where T : Component
    {
        T c = g.AddComponent<T>();
        // GetFields with no flags visits public fields only, so a private GUISkin field keeps its
        // null.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name });
            // For example, an array field named skins gets three skins named skins0, skins1 and
            // skins2.
            if (f.FieldType == typeof(GUISkin[])) f.SetValue(c, Enumerable.Range(0, 3).Select(i => new GUISkin { name = f.Name + i }).ToArray());
        }
        return c;
    }

    static Text Label(string name, Transform parent) { return Obj(name, parent).AddComponent<Text>(); }

    /// <summary>
    /// The click command in Program finds objects by name, so the names given here are the names a
    /// player types.
    /// </summary>
    static Button Press(string name, Transform parent, UnityAction action)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(action);
        return b;
    }

    /// <summary>
    /// A root object named GameObject holding an AudioSource. Both menu scenes begin with it.
    /// </summary>
    static void Music() { Obj("GameObject").AddComponent<AudioSource>(); }

    static void Menu()
    {
        Music();
        // Skinned fills every public GUISkin field of Menu_script with a blank skin before any
        // frame runs.
        Skinned<Menu_script>(Obj("Menu"));
        Obj("Adcolony").AddComponent<Adcolony_insert>();
        CharacterSelect select = Skinned<CharacterSelect>(Obj("CharacterSelect"));
        select.button_h = 0.45f;
        select.tap_h = 0.08f;
        // Each character's Animation gets all six names, so playing any of them by name finds a
        // clip. Every clip is empty.
        string[] clips = { "twerking_split", "Nicki_twerking1", "mscat_twerking", "twerking_long", "Nicki_twerking2", "mscat_sport" };
        // Builds character0 to character2 under the CharacterSelect object and hands over their
        // transforms.
        select.characterTransforms = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject character = Obj("character" + i, select.transform);
            Animation animation = character.AddComponent<Animation>();
            foreach (string clip in clips) animation.AddClip(new AnimationClip(), clip);
            return character.transform;
        }).ToArray();
        FriendsWindow();
    }

    /// <summary>InviteUI with the friends window, inactive at the start, and its row prefab.</summary>
    static void FriendsWindow()
    {
        InviteUI ui = Obj("InviteUI").AddComponent<InviteUI>();
        GameObject wnd = Obj("InviteFriends", ui.transform);
        // The window starts inactive, so its scripts do nothing until something activates it.
        wnd.SetActive(false);
        // The chained assignment binds the same InviteFriends to ui.wndInvite and to the local
        // used below.
        InviteFriends friends = ui.wndInvite = wnd.AddComponent<InviteFriends>();
        friends.m_txtTitle = Label("Title", wnd.transform);
        friends.m_btnInvite = Press("Invite", wnd.transform, friends.OnClickInvite);
        // Cancel is only wired to its listener; unlike Invite, Next and Prev, it is not kept in a
        // field.
        Press("Cancel", wnd.transform, friends.OnClickCancel);
        friends.m_wndPage = Obj("Page", wnd.transform);
        // Next, Prev and the page text sit under Page, so hiding Page hides all three.
        friends.m_btnNext = Press("Next", friends.m_wndPage.transform, friends.NextPage);
        friends.m_btnPre = Press("Prev", friends.m_wndPage.transform, friends.PrePage);
        friends.m_txtPage = Label("PageText", friends.m_wndPage.transform);
        friends.m_objParent = Obj("Content", wnd.transform, typeof(RectTransform));

        // The row prefab sits under the inactive holder, so it stays hidden and never appears
        // among active objects.
        GameObject row = Obj("Row", Holder(), typeof(RectTransform));
        CellUserInfo cell = row.AddComponent<CellUserInfo>();
        cell.m_imgPhoto = Obj("Photo", row.transform).AddComponent<RawImage>();
        cell.m_txtName = Label("Name", row.transform);
        cell.m_txtRank = Label("Rank", row.transform);
        cell.m_txtScore = Label("Score", row.transform);
        cell.m_toggleSelect = Obj("Select", row.transform).AddComponent<Toggle>();
        friends.m_prefab = row;
    }

    static Transform Holder()
    {
        // The holder is inactive, so it is looked up with Host.All rather than Host.Live. A second
        // call reuses it, so in game_scene the track prefabs and the friends row share one holder.
        GameObject holder = Host.All().FirstOrDefault(g => g.name == "Prefabs");
        if (holder == null) { holder = Obj("Prefabs"); holder.SetActive(false); }
        return holder.transform;
    }

    static void MenuPart()
    {
        Music();
        Skinned<Menu_Script>(Obj("Menu"));
    }

    /// <summary>
    /// Prefabs whose field name is listed here get a ColliderSpawnCheck.
    /// </summary>
    static readonly string[] sections = { "indoor_1floor", "indoor_2floor", "indoor_down", "indoor_mid_up", "indoor_sides_up", "mail_indoor01", "outdoor01", "outdoor02" };
    /// <summary>
    /// Prefabs named here become pickups: tagged Item, with an Item script and a trigger sphere.
    /// </summary>
    static readonly string[] pickups = { "coin", "dollar", "shoes", "fly_with_man", "pocketbag", "louisbag", "mace" };

    static void GameScene()
    {
        Add_Environment environment = Obj("add_environ").AddComponent<Add_Environment>();
        environment.cAmera = Obj("Main Camera");
        // Every public GameObject field except cAmera becomes an empty prefab named after the
        // field. cAmera instead gets a root object named Main Camera. The lines after the loop
        // decorate some of these prefabs by field.
        foreach (FieldInfo f in typeof(Add_Environment).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "cAmera"))
        {
            GameObject prefab = Obj(f.Name, Holder());
            if (sections.Contains(f.Name)) prefab.AddComponent<ColliderSpawnCheck>();
            if (pickups.Contains(f.Name))
            {
                prefab.tag = "Item";
                prefab.AddComponent<Item>();
                prefab.AddComponent<SphereCollider>().isTrigger = true;
            }
            f.SetValue(environment, prefab);
        }
        environment.cloud.tag = "cloud";
        environment.moving_train.AddComponent<moving_train>();
        environment.cleaner.AddComponent<Cleaner_moving>();
        // coin is also in pickups, so it ends with the tag Item, an Item script, a trigger sphere,
        // ItemRotate, an Animation holding CoinAnimation, and CoinRotation.
        environment.coin.AddComponent<ItemRotate>();
        environment.coin.AddComponent<Animation>().AddClip(new AnimationClip(), "CoinAnimation");
        environment.coin.AddComponent<CoinRotation>();

        // trains gets the very prefabs the environment holds, not copies.
        NewBehaviourScript1 trains = Obj("trains").AddComponent<NewBehaviourScript1>();
        trains.train01 = environment.train01;
        trains.train02 = environment.train02;
        trains.coin = environment.coin;

        GameObject player = Obj("Player");
        // GameAttribute.Start finds the player by this tag to measure distance.
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<NewBehaviourScript>();
        player.AddComponent<Magnet>();
        // A second, trigger-only sphere with radius 6 around the player, beside the Magnet script.
        SphereCollider magnet = player.AddComponent<SphereCollider>();
        magnet.isTrigger = true;
        magnet.radius = 6;

        // GameAttribute sets its static instance in Awake, and Item counts coins through that
        // instance, so the game scene needs this object.
        Obj("GameAttribute").AddComponent<GameAttribute>();
        Play_GUI gui = Skinned<Play_GUI>(Obj("Play_GUI"));
        gui.m_wndPopup = Obj("Popup", gui.transform);
        // The popup starts inactive. Its Continue and End buttons call Play_GUI directly.
        gui.m_wndPopup.SetActive(false);
        gui.m_btnContinue = Label("ContinueText", gui.m_wndPopup.transform);
        Press("Continue", gui.m_wndPopup.transform, gui.OnClickContinue);
        Press("End", gui.m_wndPopup.transform, gui.OnClickEnd);
        Obj("Adcolony").AddComponent<Adcolony_insert>();
        // Like the menu, the game scene gets the Adcolony object and its own friends window.
        FriendsWindow();
    }

    static void Shop()
    {
        // Each of the four buttons under Purchaser calls the Purchaser method of the same name.
        HopIn.Purchaser purchaser = Obj("Purchaser").AddComponent<HopIn.Purchaser>();
        Press("BuyLife", purchaser.transform, purchaser.BuyLife);
        Press("BuyCoin", purchaser.transform, purchaser.BuyCoin);
        Press("BuyNoAd", purchaser.transform, purchaser.BuyNoAd);
        Press("RestorePurchases", purchaser.transform, purchaser.RestorePurchases);
    }

    static void Pay()
    {
        // The only object in the pay scene is the example Pay page, which draws through MenuBase's
        // OnGUI.
        Obj("MenuBase").AddComponent<Facebook.Unity.Example.Pay>();
    }
}
