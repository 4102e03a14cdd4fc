/*
 * Runs each screen in turn from Main and prints what it shows. A job builds its prefab, opens a
 * copy, calls Engine.Run, and then plays the server by setting the screen's response properties.
 * After each step it prints the widgets' state through Say. The jobs share state through
 * PlayerManager properties, DialogManager and static fields. Ladder hands its still-open ladder to
 * DoorPick and then to Sweep, so both of those start from the last response that Ladder set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.think.data.cache.player;
using com.think.data.MixedRule;
using com.think.manager.dialog;
using com.think.messages;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's and the server's part and runs each job, printing what the screens show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The jobs run one after another on the same engine, and each one closes or destroys what
        // it opened before the next one starts.
        Blink();
        TestScript();
        Ladder();
        RewardItems();
        Tournament();
        Knockout();
        CustomerService();
    }

    /// <summary>NGUI's click: sent only to a shown object with an enabled collider.</summary>
    public static void Click(GameObject go)
    {
        // Click uses activeInHierarchy, so a button under a hidden parent is skipped even when it
        // is active itself.
        if (go.activeInHierarchy && go.collider != null && go.collider.enabled) go.SendMessage("OnClick");
    }

    static void Title(string text) { Console.WriteLine(); Console.WriteLine("== " + text); }
    static void Say(string text, params object[] args) { Console.WriteLine("- " + string.Format(text, args)); }
    /// <summary>
    /// Shown reads activeSelf, not activeInHierarchy, so an object under a hidden parent can still
    /// print "shown".
    /// </summary>
    static string Shown(GameObject go) { return go.activeSelf ? "shown" : "hidden"; }
    /// <summary>
    /// Children lists only the direct children, in their transform order.
    /// </summary>
    static IEnumerable<GameObject> Children(GameObject go) { return Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject); }

    static void Blink()
    {
        Title("1. Blink (ShineScript), 2. Tick blink (TickShineLabelElement)");
        // The blink prefab is copied, and the copy is the object that gets driven and destroyed;
        // the prefab stays under the holder.
        GameObject blink = (GameObject)Object.Instantiate(Prefabs.Blink());
        UILabel label = blink.GetComponentInChildren<UILabel>();
        Engine.Run(0);
        blink.SendMessage("OnShine");
        // Each step passes 0.11 to Engine.Run, so eleven steps add up to 1.21.
        for (int i = 0; i < 11; i++)
        {
            Engine.Run(0.11f);
            Say("t={0:0.00}s label {1}", Time.time, Shown(label.gameObject));
        }
        label.text = "100";
        // Subtracting 1 leaves out the Label child, so the count shows any other children of the
        // blink root.
        Say("first text \"100\": label {0}, {1}, blink roots {2}", Shown(label.gameObject), label.color, blink.transform.childCount - 1);
        label.text = "120";
        for (int i = 0; i < 10; i++)
        {
            Engine.Run(0.11f);
            Say("after \"120\" t={0:0.00}s label {1}, {2}, blink roots {3}", Time.time, Shown(label.gameObject), label.color, blink.transform.childCount - 1);
        }
        Object.DestroyImmediate(blink);
    }

    static void TestScript()
    {
        Title("3. Test script");
        // The test object is built with id 7.
        GameObject test = (GameObject)Object.Instantiate(Prefabs.TestObject(7));
        Say("start logs its name as an error:");
        Engine.Run(0);
        Say("W pressed:");
        Engine.Press(KeyCode.W);
        Engine.Run(0);
        Say("TestButton message:");
        test.SendMessage("TestButton");
        Object.DestroyImmediate(test);
    }

    static void ShowLadder(ExclusiveLevel ladder)
    {
        Say("chapter {0}, token {1}, reset {2}, sweep {3}, routes under anchor: {4}", ladder.mLblCurrentLevel.text, ladder.mLblCurrentToken.text,
            Shown(ladder.mBtnReset), Shown(ladder.mBtnSaoDang), string.Join(" ", Children(ladder.mAnchor).Select(r => r.name)));
        // Without a route under the anchor there are no points to print, and Route would fail on
        // GetChild(0).
        if (ladder.mAnchor.transform.childCount == 0) return;
        ExclusiveLevelRouteItem route = Route(ladder);
        // Each point prints one character: X means cleared and clickable, x cleared and not
        // clickable, C not cleared but clickable, and . neither.
        string points = string.Concat(route.mPoints.Select(p => Cleared(p) ? (p.collider.enabled ? 'X' : 'x') : (p.collider.enabled ? 'C' : '.')));
        string lines = string.Concat(route.mRouteLines.Select(l => l.activeSelf ? '-' : ' '));
        Say("points [{0}] (C clickable, x cleared), lines [{1}], marker {2} under {3}", points, lines, Shown(route.mObjXX.gameObject), route.mObjXX.parent.gameObject.name);
    }

    public static bool Cleared(GameObject point)
    {
        // A point counts as cleared when any direct child has a UISprite named "21032".
        return Children(point).Any(c => c.GetComponent<UISprite>() != null && c.GetComponent<UISprite>().spriteName == "21032");
    }

    public static ExclusiveLevelRouteItem Route(ExclusiveLevel ladder)
    {
        // The route shown is the first child of the anchor.
        return ladder.mAnchor.transform.GetChild(0).GetComponent<ExclusiveLevelRouteItem>();
    }

    static GameObject Point(ExclusiveLevel ladder, int index) { return Route(ladder).mPoints[index]; }
    /// <summary>
    /// This reads the first label under the confirm dialog that DialogManager holds.
    /// </summary>
    public static string Dialog() { return DialogManager.instance.confirmDialog.GetComponentInChildren<UILabel>().text; }

    public static DoorsMapResponse Map(int route, int chapter, int next, int need, bool finish = false)
    {
        // The current level is the level before next, or 30 when next is 0. For example, Map(1, 2,
        // 13, 10) gives 12 and Map(2, 3, 0, 10) gives 30.
        return new DoorsMapResponse { Route = route, Chapter = chapter, NextLevel = next, Need_level = need, DoorsCurrentLevel = next == 0 ? 30 : next - 1, IsFinish = finish };
    }

    static void Ladder()
    {
        Title("4. Dungeon ladder, 5. Route map");
        // The token and level are set before the ladder opens, so the first printout shows token
        // 35.
        PlayerManager.instance.SetProperty(Property.token, 35);
        PlayerManager.instance.SetProperty(Property.level, 20);
        ExclusiveLevel ladder = Prefabs.Open<ExclusiveLevel>(Prefabs.Ladder());
        Engine.Run(0);
        Say("opened with the player's token 35:");
        ShowLadder(ladder);
        // Request type 0 goes through the screen's SendRequest message.
        ladder.gameObject.SendMessage("SendRequest", 0);
        Say("server answers route 1, chapter 2, next level 13:");
        ladder.Response = Map(1, 2, 13, 10);
        ShowLadder(ladder);
        PlayerManager.instance.SetProperty(Property.token, 28);
        Say("token becomes 28:");
        ShowLadder(ladder);
        // The needed level is 30 and the player's level is 20, so the gap between them is 10.
        Say("server answers route 2, chapter 3, next level 21, needing level 30 (the player is 20):");
        // Map(2, 3, 21, 30) sets the current level to 20.
        ladder.Response = Map(2, 3, 21, 30);
        ShowLadder(ladder);
        Click(Point(ladder, 0));
        Say("the current point clicked: dialog \"{0}\"", Dialog());
        Say("route finished:");
        ladder.Response = Map(2, 3, 30, 10, true);
        ShowLadder(ladder);
        Say("next level 0 (all cleared):");
        ladder.Response = Map(2, 3, 0, 10);
        ShowLadder(ladder);
        Click(Point(ladder, 4));
        Say("point 4 clicked: dialog \"{0}\"", Dialog());
        Say("reset button (request 3), server answers route 1, next level 13:");
        ladder.gameObject.SendMessage("SendRequest", 3);
        ladder.Response = Map(1, 2, 13, 10);
        ShowLadder(ladder);
        // DoorPick and Sweep start with route 1, chapter 2 and next level 13, which the reset
        // answer set.
        DoorPick(ladder);
        Sweep(ladder);
        Say("event ExclusiveLevelCloseOtherWnd:");
        EventHander.CallVoidFun("ExclusiveLevelCloseOtherWnd");
        Engine.Run(0);
        Say("ladder open: {0}", ExclusiveLevel.Exists);
        // A fresh ladder is built and opened, so the token printed comes from the player's
        // property, which is still 28.
        ladder = Prefabs.Open<ExclusiveLevel>(Prefabs.Ladder());
        Engine.Run(0);
        Say("reopened: token {0}; event PackageViewScriptCloseOtherWnd:", ladder.mLblCurrentToken.text);
        EventHander.CallVoidFun("PackageViewScriptCloseOtherWnd");
        Engine.Run(0);
        Say("ladder open: {0}", ExclusiveLevel.Exists);
    }

    static void ShowDoors(ExclusiveLevelSelect pick)
    {
        // A flag counts as lit only when its red channel is exactly 1.
        Say("level {0}; doors {1}; flags {2}", pick.mCurrenLevel.text,
            string.Join(", ", pick.selectItems.Select(d => d.gameObject.name + (d.gameObject.collider.enabled ? " open" : " locked") + (d.mSprResult.gameObject.activeSelf ? " result " + d.mSprResult.spriteName : ""))),
            string.Join(", ", pick.mFlagSpr.Select(f => f.color.r == 1f ? "lit" : "dim")));
        Say("effects {0}", string.Join(", ", pick.m_FXs.Select(f => f.name + (f.activeSelf ? " at " + f.transform.position : " hidden"))));
    }

    static void DoorPick(ExclusiveLevel ladder)
    {
        Title("8. Door pick");
        Click(Point(ladder, 2));
        // The door-pick screen is taken from ExclusiveLevelSelect.Instance after the click, not
        // from the asset.
        ExclusiveLevelSelect pick = ExclusiveLevelSelect.Instance;
        Say("current point clicked: door-pick scene {0} opened", pick.gameObject.name);
        Engine.Run(1f);
        ShowDoors(pick);
        Engine.Run(1f);
        ShowDoors(pick);
        Say("door 2 picked:");
        // Door 2 is at index 1, and its mSelectId is 2.
        pick.selectItems[1].gameObject.SendMessage("SendToFightRequest");
        Engine.Run(0);
        ShowDoors(pick);
        Say("server answers the monster, Image_type 1:");
        // The two rule texts are filled in before the response is set.
        MixedRuleManager.instance.contents[4] = "Rule 4: a plain monster.";
        MixedRuleManager.instance.contents[5] = "Rule 5: an elite monster.";
        pick.Response = new DoorsMonsterResponse { Image_type = 1 };
        Engine.Run(0.5f);
        ShowDoors(pick);
        Say("rule text \"{0}\" at {1}", pick.mLblDesc.text, pick.mLblDesc.transform.localPosition);
        Say("2 s later the fight is asked for:");
        // After the pick, 0 + 0.5 + 1.5 + 8 adds up to 10.
        Engine.Run(1.5f);
        Engine.Run(8f);
        Say("10 s after the pick:");
        ShowDoors(pick);
        Say("the player leaves the fight result:");
        GameObject fight = new GameObject("FightResult");
        // OnBack takes FightBackToDoEvent, clears it, runs any handlers and destroys this object,
        // so each handler added by then runs once.
        fight.AddComponent<FightResultOperationScript2>();
        fight.SendMessage("OnBack");
        // OnClose destroys the door-pick screen's object.
        pick.OnClose();
        Engine.Run(0);
    }

    static void Sweep(ExclusiveLevel ladder)
    {
        Title("6. Sweep");
        // Request type 4 goes to the open ladder.
        ladder.gameObject.SendMessage("SendRequest", 4);
        Say("server answers rewards of levels 14 and 13:");
        // The reward map lists level 14 first, with one reward, and level 13 with two.
        ladder.DsResponse = new DoorsSweepResponse
        {
            SweepAwardList = new Dictionary<int, List<ResourceResponse>>
            {
                { 14, new List<ResourceResponse> { new ResourceResponse { Type = 2, Num = 50 } } },
                { 13, new List<ResourceResponse> { new ResourceResponse { Type = 1, Num = 1000 }, new ResourceResponse { Type = 7, Num = 20 } } },
            }
        };
        // Fourteen steps of 0.25 add up to 3.5.
        for (int i = 0; i < 14; i++)
        {
            Engine.Run(0.25f);
            ExclusiveLevelRouteItem route = Route(ladder);
            // Only the children of points that hold an ExclusiveLevelRewardItem are listed, each
            // with its point's name, its label text and its local y.
            string rewards = string.Join(", ", route.mPoints.SelectMany(Children).Where(r => r.GetComponent<ExclusiveLevelRewardItem>() != null)
                .Select(r => r.transform.parent.gameObject.name + " \"" + r.GetComponent<ExclusiveLevelRewardItem>().lblreward.text + "\" y=" + r.transform.localPosition.y));
            Say("t={0:0.00}s reset {1}, sweep {2}, route point {3}, rewards: {4}", Time.time, Shown(ladder.mBtnReset), Shown(ladder.mBtnSaoDang), route.mCurrentPoint, rewards);
        }
        Say("server answers the refresh, next level 15:");
        // Map(1, 2, 15, 10) sets the current level to 14.
        ladder.Response = Map(1, 2, 15, 10);
        ShowLadder(ladder);
    }

    static void RewardItems()
    {
        Title("7. Reward item");
        // The prefab is built once; each reward gets its own copy, which is destroyed after it is
        // printed.
        GameObject prefab = Prefabs.RewardItem();
        ResourceResponse[] rewards =
        {
            new ResourceResponse { Type = 1, Num = 1000 },
            new ResourceResponse { Type = 0, Num = 3 },
            new ResourceResponse { Type = 9, Icon = 501, Resource = "Page of a manual", Num = 2 },
            new ResourceResponse { Type = 15, Icon = 3, Num = 5 },
            new ResourceResponse { Type = 20, Icon = 7, Resource = "Nine squares", Num = 1 },
            new ResourceResponse { Type = 21, Icon = 7, Resource = "Yes", Num = 4 },
        };
        foreach (ResourceResponse reward in rewards)
        {
            ExclusiveLevelRewardItem item = Prefabs.Open<ExclusiveLevelRewardItem>(prefab);
            item.Response = reward;
            // "-" stands for a missing atlas or material.
            Say("type {0}: \"{1}\", sprite {2} ({3}) on {4}, texture {5} {6}, frag {7}", reward.Type, item.lblreward.text, item.sprIcon.spriteName, Shown(item.sprIcon.gameObject),
                item.sprIcon.atlas == null ? "-" : item.sprIcon.atlas.gameObject.name, Shown(item.TexIcon.transform.parent.gameObject),
                item.TexIcon.material == null ? "-" : item.TexIcon.material.name, item.TexFrag.material == null ? "-" : item.TexFrag.material.name);
            Object.DestroyImmediate(item.gameObject);
        }
    }

    static void ShowTournament(CrossServerWar4ViewScript screen)
    {
        // A self-info label is marked green when its green channel is exactly 1 and its red
        // channel exactly 0.
        Say("tabs {0}/{1}; score panel {2}, record panel {3}, header {4}, tip {5}; me: {6}", screen.mSprSelectBg[0].spriteName, screen.mSprSelectBg[1].spriteName,
            Shown(screen.mDragScoreList.gameObject), Shown(screen.mDragResultList.gameObject), Shown(screen.mLbl), Shown(screen.mLblTip),
            string.Join(" ", screen.mSelfInfo.Select(l => l.text + (l.color.g == 1f && l.color.r == 0f ? "(green)" : ""))));
    }

    static void Tournament()
    {
        Title("9. Tournament results");
        // User id 1003 is Player3's id in the list below (1000 + 3).
        PlayerManager.instance.SetProperty(Property.user_long_id, 1003L);
        CrossServerWar4ViewScript screen = Prefabs.Open<CrossServerWar4ViewScript>(Prefabs.Tournament());
        // loadScene instantiates the object registered as "60612" and keeps its viewer under that
        // id; the copy is hidden straight away.
        SceneViewer scene60612 = SceneManager.Instance.loadScene<SceneViewer>((com.think.ResConst.SceneEnum)60612);
        scene60612.gameObject.SetActive(false);
        Engine.Run(0);
        ShowTournament(screen);
        Say("server answers 17 players and 2 fight records:");
        screen.ScoreResponse = new NewCrossScoreRankResponse
        {
            PlayerRankList = Enumerable.Range(1, 17).Select(i => new NewCrossWeedOutScoreRankPlayerResponse { User_id = 1000 + i, Ranking = i, UserName = "Player" + i, Score = 2000 - 10 * i, WheelNum = 3 }).ToList(),
            LogList = new List<NewCrossPlayerFightLogResponse>
            {
                new NewCrossPlayerFightLogResponse { AttackName = "Player3", DefendName = "Player9", WinName = "Player3" },
                new NewCrossPlayerFightLogResponse { AttackName = "Player12", DefendName = "Player3", WinName = "Player12" },
            }
        };
        // Where((r, i) => i % 8 == 0) keeps the score rows at indices 0, 8 and 16 and then adds
        // every record row.
        foreach (GameObject row in Children(screen.mGriScoreList.gameObject).Where((r, i) => i % 8 == 0).Concat(Children(screen.mGriResultList.gameObject)))
        {
            CSkuaFuPlayerGradeItem grade = row.GetComponent<CSkuaFuPlayerGradeItem>();
            // A row without a grade item is taken to be a record row.
            UILabel[] labels = grade != null ? grade.mLabels : row.GetComponent<CSKuaFuPlayerResultItem>().mLabels;
            // The name printed is the panel's name, because each row sits under a grid that sits
            // under the panel.
            Say("{0} row at y={1}: {2}{3}", row.transform.parent.parent.gameObject.name, row.transform.localPosition.y, string.Join(" | ", labels.Select(l => l.text)), grade != null && grade.isSixteen ? " (top 16)" : "");
        }
        ShowTournament(screen);
        Say("record tab clicked:");
        Click(screen.mBtnRecordView);
        ShowTournament(screen);
        Say("score tab clicked:");
        Click(screen.mBtnScoreView);
        ShowTournament(screen);
        Say("back clicked:");
        Click(screen.mBtnBack);
        Engine.Run(0);
        // The bool cast uses UnityEngine.Object's implicit conversion, which gives false once the
        // screen's object has been destroyed.
        Say("scene 60612 {0}, tournament screen open: {1}", Shown(scene60612.gameObject), (bool)screen);
        // The scene's object is destroyed through OnClose.
        scene60612.OnClose();
    }

    static void Knockout()
    {
        Title("10. Knockout results");
        // The static weed-out response is set before the screen opens.
        CrossServerWar2ViewScript.weedOutResponse = new NewCrossServerKingsFightWeedOutResultResponse
        {
            ListFightLog = new List<NewCrossPlayerFightLogResponse>
            {
                new NewCrossPlayerFightLogResponse { AttackName = "Player1", DefendName = "Player8", WinName = "Player1" },
                new NewCrossPlayerFightLogResponse { AttackName = "Player4", DefendName = "Player5", WinName = "Player5" },
                new NewCrossPlayerFightLogResponse { AttackName = "Player1", DefendName = "Player5", WinName = "Player1" },
            }
        };
        CrossServerWar6ViewScript screen = Prefabs.Open<CrossServerWar6ViewScript>(Prefabs.Knockout());
        Engine.Run(0);
        foreach (CSResultItem item in screen.mCSResultItems) Say("{0}: {1}", item.gameObject.name, string.Join(" | ", item.mLabels.Select(l => l.text)));
        Click(screen.mBtnBack);
        Engine.Run(0);
        // Exists is read after a further Engine.Run(0).
        Say("back clicked: screen open: {0}", CrossServerWar6ViewScript.Exists);
    }

    static void CustomerService()
    {
        Title("11. Customer service");
        // The user name "Hero" is the nickname used in the replies below.
        PlayerManager.instance.SetProperty(Property.userName, "Hero");
        CustomerServiceViewScript screen = Prefabs.Open<CustomerServiceViewScript>(Prefabs.CustomerService());
        Say("opened:");
        Engine.Run(0);
        // Category 2 is chosen through the OnIndex message.
        screen.gameObject.SendMessage("OnIndex", 2);
        Say("category 2 chosen; empty question accepted:");
        // The input is still empty when this first accept is sent.
        screen.gameObject.SendMessage("OnAccept");
        Say("log: \"{0}\"", screen.labelInfo.text);
        Say("question \"Where is my mail?\" accepted:");
        screen.inputInfo.text = "Where is my mail?";
        screen.gameObject.SendMessage("OnAccept");
        Say("input \"{0}\", log:\n{1}", screen.inputInfo.text, screen.labelInfo.text);
        Say("server answers the list:");
        screen.Response = new ServiceProblemListResponse
        {
            ServiceProblemList = new List<ServiceProblemResponse>
            {
                new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Lost my sword", Problem_reply = "It is back in your bag." },
                new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Where is my mail?" },
            }
        };
        Say("log:\n{0}", screen.labelInfo.text);
        Say("server answers one reply:");
        // A single reply is set through sResponse, unlike the list set through Response above.
        screen.sResponse = new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Where is my mail?", Problem_reply = "Sent again." };
        Say("log:\n{0}", screen.labelInfo.text);
        screen.OnClose();
        Engine.Run(0);
    }
}
