/*
 * Exercises UI screens end to end through the shared Play base. Each test opens a prefab with
 * Open, then drives it by sending messages, assigning response properties or clicking buttons, and
 * advances the clock with Engine.Run. It then checks widget state or the requests gathered in
 * GameServer.Received. The base constructor clears Received, so request counts include only what
 * the current test's screen sent. Reward, Entry and OpenChat build repeated fixtures and expected
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using com.think.data.cache.player;
using com.think.messages;
using com.think.ResConst;
using Xunit;

public class ScreenTests : Play
{
    [Fact]
    public void ShineHidesAndShowsTheTargetThenLeavesItShown()
    {
        ShineScript shine = Open<ShineScript>(Prefabs.Blink());
        // After one step the target is hidden, after 0.11 more it is shown, and after another 0.11
        // it is hidden again; 1.2 seconds later the blinking has ended and the target is left
        // visible.
        shine.gameObject.SendMessage("OnShine");
        Engine.Run(Engine.Step);
        Assert.False(shine.target.activeSelf);
        Engine.Run(0.11f);
        Assert.True(shine.target.activeSelf);
        Engine.Run(0.11f);
        Assert.False(shine.target.activeSelf);
        Engine.Run(1.2f);
        Assert.True(shine.target.activeSelf);

        // With target cleared, the assertion expects the script's own object and child widget to
        // end active, enabled and white, the first entry of shineColor.
        GameObject own = Prefabs.Blink();
        own.GetComponent<ShineScript>().target = null;
        shine = Open<ShineScript>(own);
        shine.shineColor = new[] { Color.white, Color.yellow };
        UIWidget label = shine.gameObject.GetComponentInChildren<UIWidget>();
        shine.gameObject.SendMessage("OnShine");
        Engine.Run(1.2f);
        Assert.True(shine.gameObject.activeSelf && label.enabled && label.color.Equals(Color.white));
    }

    [Fact]
    public void LabelUpdateAfterTheFirstBlinksTickByTick()
    {
        UILabel label = Open<ShineScript>(Prefabs.Blink()).target.GetComponent<UILabel>();
        Transform parent = label.transform.parent;
        // Setting the text the first time adds no child, so the count stays at 1; the second,
        // differing value creates the "__TSR" child and starts the blink.
        label.text = "100";
        Assert.Equal(1, parent.childCount);
        label.text = "120";
        Assert.Equal("__TSR", parent.GetChild(1).gameObject.name);
        Engine.Run(Engine.Step);
        Assert.False(label.gameObject.activeSelf);
        Assert.Equal(Color.yellow, label.color);
        Engine.Run(0.11f);
        Assert.True(label.gameObject.activeSelf);
        // Once the blink finishes, the label is white again and the helper child is gone, bringing
        // the count back to 1.
        Engine.Run(1.2f);
        Assert.True(label.gameObject.activeSelf);
        Assert.Equal(Color.white, label.color);
        Assert.Equal(1, parent.childCount);
    }

    [Fact]
    public void TestScriptLogsItsNameAndSendsItsRequest()
    {
        // Console.Error is redirected only around Open, so the captured text holds just what
        // opening logged, the clone's name.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Test test = Open<Test>(Prefabs.TestObject(5));
        Console.SetError(error);
        Assert.Equal("TestObject(Clone)", log.ToString().Trim());
        // The key press handled during Run(0) and the TestButton message are together expected to
        // yield two DoorsRequests, each carrying the 5 given to TestObject.
        Engine.Press(KeyCode.W);
        Engine.Run(0);
        test.gameObject.SendMessage("TestButton");
        Assert.Equal(new byte[] { 5, 5 }, Doors());
    }

    private ExclusiveLevelRewardItem Reward(int type, int icon = 0, string resource = null)
    {
        ExclusiveLevelRewardItem item = Open<ExclusiveLevelRewardItem>(Prefabs.RewardItem());
        // Num is always 9, which is why every expected label ends in "  +9", the name and count
        // joined by two spaces.
        item.Response = new ResourceResponse { Type = type, Icon = icon, Resource = resource, Num = 9 };
        return item;
    }

    [Fact]
    public void RewardShowsTheTypesIconAndName()
    {
        ExclusiveLevelRewardItem item = Reward(1);
        Assert.Same(item.m_Atlas[1], item.sprIcon.atlas);
        Assert.Equal("10084", item.sprIcon.spriteName);
        Assert.Equal("铜钱  +9", item.lblreward.text);
        // Sprite-based rewards keep the texture holder hidden.
        Assert.False(item.TexIcon.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void RewardAtlasOverridesStarsAndTextures()
    {
        // Type 6 falls back to atlas 0.
        ExclusiveLevelRewardItem plain = Reward(6);
        Assert.Same(plain.m_Atlas[0], plain.sprIcon.atlas);
        Assert.Equal("知识点  +9", plain.lblreward.text);

        // When Icon and Resource are given, the icon number becomes the sprite name and Resource
        // replaces the type's own name.
        ExclusiveLevelRewardItem custom = Reward(3, 501, "Medal");
        Assert.Equal("501", custom.sprIcon.spriteName);
        Assert.Equal("Medal  +9", custom.lblreward.text);

        // The star type keeps atlas 0 and its fixed name even though an icon is supplied.
        ExclusiveLevelRewardItem star = Reward((int)RewardType.Rewardtype_star, 3);
        Assert.Same(star.m_Atlas[0], star.sprIcon.atlas);
        Assert.Equal("星星  +9", star.lblreward.text);

        // This type shows a texture loaded from "Ui/" plus the icon, here "Ui/7", and hides the
        // sprite. TexFrag gets a material for it but not for the yess type.
        ExclusiveLevelRewardItem texture = Reward((int)RewardType.Rewardtype_jiugongge, 7, "Grid");
        Assert.Equal("Ui/7", texture.TexIcon.material.name);
        Assert.False(texture.sprIcon.gameObject.activeSelf);
        Assert.Equal("Grid  +9", texture.lblreward.text);
        Assert.NotNull(texture.TexFrag.material);
        Assert.Null(Reward((int)RewardType.Rewardtype_yess, 7, "Yes").TexFrag.material);
    }

    [Fact]
    public void TournamentFillsRowsSwitchesTabsAndGoesBack()
    {
        // An id of 1003 matches the row built for i = 3, so the self panel is expected to show
        // rank 3, P3, score 100 − 3 = 97 and 2 wheels.
        PlayerManager.instance.SetProperty(Property.user_long_id, 1003L);
        CrossServerWar4ViewScript screen = Open<CrossServerWar4ViewScript>(Prefabs.Tournament());
        SceneViewer scene = SceneManager.Instance.loadScene<SceneViewer>((SceneEnum)60612);
        // The scene is hidden so the test can later check that Back reactivates it.
        scene.gameObject.SetActive(false);
        screen.ScoreResponse = new NewCrossScoreRankResponse
        {
            PlayerRankList = Enumerable.Range(1, 17).Select(i => new NewCrossWeedOutScoreRankPlayerResponse { User_id = 1000 + i, Ranking = i, UserName = "P" + i, Score = 100 - i, WheelNum = 2 }).ToList(),
            LogList = new List<NewCrossPlayerFightLogResponse> { new NewCrossPlayerFightLogResponse { AttackName = "P3", DefendName = "P9", WinName = "P3" } },
        };
        Transform scores = screen.mGriScoreList.transform;
        Assert.Equal(17, scores.childCount);
        // Of the 17 rows, exactly 16 carry the isSixteen flag.
        Assert.Equal(16, Enumerable.Range(0, 17).Count(i => scores.GetChild(i).GetComponent<CSkuaFuPlayerGradeItem>().isSixteen));
        Assert.Equal("P17", scores.GetChild(16).GetComponent<CSkuaFuPlayerGradeItem>().mLabels[1].text);
        Assert.Equal(new[] { "3", "P3", "97", "2" }, screen.mSelfInfo.Select(l => l.text));
        // In both log rows, mLabels[1] holds the defender's name.
        Assert.Equal("P9", screen.mGriResultList.transform.GetChild(0).GetComponent<CSKuaFuPlayerResultItem>().mLabels[1].text);
        Assert.False(screen.mDragResultList.gameObject.activeSelf);
        // A single LogResponse appends one log row at index 1 and leaves the 17 score rows
        // untouched.
        screen.LogResponse = new NewCrossPlayerFightLogResponse { AttackName = "P5", DefendName = "P7", WinName = "P7" };
        Assert.Equal(17, scores.childCount);
        Assert.Equal("P7", screen.mGriResultList.transform.GetChild(1).GetComponent<CSKuaFuPlayerResultItem>().mLabels[1].text);

        Program.Click(screen.mBtnRecordView);
        // Switching tabs swaps the two background sprite names and which list is visible.
        Assert.Equal(new[] { "10098", "10099" }, screen.mSprSelectBg.Select(s => s.spriteName));
        Assert.True(screen.mDragResultList.gameObject.activeSelf && !screen.mDragScoreList.gameObject.activeSelf && !screen.mLbl.activeSelf);
        Program.Click(screen.mBtnScoreView);
        Assert.Equal(new[] { "10099", "10098" }, screen.mSprSelectBg.Select(s => s.spriteName));
        Assert.True(screen.mDragScoreList.gameObject.activeSelf && screen.mLblTip.activeSelf);

        Program.Click(screen.mBtnBack);
        // Back takes effect only after a frame runs. The screen's Unity bool then reads false once
        // it is destroyed.
        Engine.Run(0);
        Assert.True(scene.gameObject.activeSelf);
        Assert.False(screen);
        // The scene is closed here because Dispose destroys only opened objects and the level
        // select.
        scene.OnClose();
    }

    [Fact]
    public void KnockoutShowsTheThreeLogsAndGoesBack()
    {
        // The static response is set before Open so the screen has it when it first fills.
        CrossServerWar2ViewScript.weedOutResponse = new NewCrossServerKingsFightWeedOutResultResponse
        {
            ListFightLog = Enumerable.Range(1, 3).Select(i => new NewCrossPlayerFightLogResponse { AttackName = "A" + i, DefendName = "D" + i, WinName = "A" + i }).ToList(),
        };
        CrossServerWar6ViewScript screen = Open<CrossServerWar6ViewScript>(Prefabs.Knockout());
        // Item i's label i gives the attacker of log 1, the defender of log 2 and the attacker of
        // log 3.
        Assert.Equal(new[] { "A1", "D2", "A3" }, screen.mCSResultItems.Select((item, i) => item.mLabels[i].text));
        Program.Click(screen.mBtnBack);
        Engine.Run(0);
        Assert.False(CrossServerWar6ViewScript.Exists);
    }

    private static string Entry(string question, string reply)
    {
        // A null reply puts the pending notice in the yellow block instead of a reply.
        string tail = "[-]\n[ffef80]" + (reply ?? "您的信息已提交成功，请耐心等待游戏客服回复") + "[-]\n[9c9c9c]----------------------------\n";
        // A null reply also drops the GM header. For example, Entry("Q0", "R0") yields the Hero
        // line, Q0, the GM line, then R0 and the divider.
        return "[00b7d9]Hero：[-]\n[ffffff]" + question + (reply == null ? tail : "\n[ffa03b]游戏客服(GM)：" + tail);
    }

    private CustomerServiceViewScript OpenChat()
    {
        PlayerManager.instance.SetProperty(Property.userName, "Hero");
        return Open<CustomerServiceViewScript>(Prefabs.CustomerService());
    }

    [Fact]
    public void ChatAsksSendsAndShowsReplies()
    {
        CustomerServiceViewScript chat = OpenChat();
        chat.gameObject.SendMessage("OnIndex", 2);
        chat.inputInfo.text = "Q1";
        chat.gameObject.SendMessage("OnAccept");
        Assert.Equal(Entry("Q1", null), chat.labelInfo.text);
        Assert.Equal("", chat.inputInfo.text);
        // The "1 0 " request precedes the question's own, which carries mode 0, the category 2
        // chosen by OnIndex, and the text.
        Assert.Equal(new[] { "1 0 ", "0 2 Q1" }, GameServer.Received.OfType<ServiceProblemRequest>().Select(r => r.Mode + " " + r.Category + " " + r.Text));

        chat.Response = new ServiceProblemListResponse
        {
            ServiceProblemList = new List<ServiceProblemResponse>
            {
                new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Q0", Problem_reply = "R0" },
                new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Q1", Problem_reply = "" },
                new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Q2" },
            }
        };
        // An empty reply and a missing reply both render as unanswered.
        Assert.Equal(Entry("Q0", "R0") + Entry("Q1", null) + Entry("Q2", null), chat.labelInfo.text);
        chat.sResponse = new ServiceProblemResponse { NickName = "Hero", Problem_desc = "Q1", Problem_reply = "R1" };
        // An updated entry moves to the front, ahead of Q0; StartsWith leaves the rest unchecked.
        Assert.StartsWith(Entry("Q1", "R1") + Entry("Q0", "R0"), chat.labelInfo.text);
    }

    [Fact]
    public void EmptyQuestionIsNotSent()
    {
        CustomerServiceViewScript chat = OpenChat();
        // With empty input, nothing is appended and only the one request already counted in the
        // chat test is received.
        chat.gameObject.SendMessage("OnAccept");
        Assert.Equal("", chat.labelInfo.text);
        Assert.Single(GameServer.Received);
    }
}
