using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.think.data.cache.player;
using com.think.data.MixedRule;
using com.think.messages;
using com.think.ResConst;
using Xunit;

/// <summary>
/// Opening sets the player level before the ladder loads, so the level gate on each point is
/// checked against this value.
/// </summary>
public class LadderTests : Play
{
    private ExclusiveLevel OpenLadder(int level = 20)
    {
        PlayerManager.instance.SetProperty(Property.level, level);
        return Open<ExclusiveLevel>(Prefabs.Ladder());
    }

    [Fact]
    public void LadderShowsTokenRoutesRequestsAndCloses()
    {
        PlayerManager.instance.SetProperty(Property.token, 35);
        ExclusiveLevel ladder = OpenLadder();
        Assert.Equal("35", ladder.mLblCurrentToken.text);
        PlayerManager.instance.SetProperty(Property.token, 40);
        Assert.Equal("40", ladder.mLblCurrentToken.text);

        ladder.gameObject.SendMessage("SendRequest", 3);
        // The second map response replaces the first. The anchor keeps a single route child, and
        // the level label follows the latest response.
        ladder.Response = Program.Map(1, 2, 13, 1);
        ladder.Response = Program.Map(2, 2, 5, 1);
        Assert.Equal(new byte[] { 3 }, Doors());
        Assert.Equal("2", ladder.mLblCurrentLevel.text);
        Assert.Equal("Route2(Clone)", ladder.mAnchor.transform.GetChild(0).gameObject.name);
        Assert.Equal(1, ladder.mAnchor.transform.childCount);

        // While the window is inactive, a token change does not reach the label. It keeps the last
        // value shown.
        ladder.gameObject.SetActive(false);
        PlayerManager.instance.SetProperty(Property.token, 50);
        Assert.Equal("40", ladder.mLblCurrentToken.text);
        EventHander.CallVoidFun("ExclusiveLevelCloseOtherWnd");
        // A zero-length run lets the close requested by the event finish within one frame.
        Engine.Run(0);
        Assert.False(ExclusiveLevel.Exists);

        OpenLadder();
        EventHander.CallVoidFun("PackageViewScriptCloseOtherWnd");
        Engine.Run(0);
        Assert.False(ExclusiveLevel.Exists);
    }

    [Fact]
    public void RouteMarksTheLevelsPointAndOpensTheDoorPick()
    {
        ExclusiveLevel ladder = OpenLadder();
        // With these map values, only the third point takes clicks. The two points before it show
        // as cleared, and the marker sits under the third point.
        ladder.Response = Program.Map(1, 2, 13, 1);
        ExclusiveLevelRouteItem route = Program.Route(ladder);
        Assert.Equal(new[] { false, false, true, false, false, false, false, false, false, false }, route.mPoints.Select(p => p.collider.enabled));
        Assert.Equal(new[] { true, true, false, false }, route.mPoints.Take(4).Select(Program.Cleared));
        Assert.Equal(new[] { false, false, true }, route.mRouteLines.Take(3).Select(l => l.activeSelf));
        Assert.Same(route.mPoints[2].transform, route.mObjXX.parent);

        Program.Click(route.mPoints[2]);
        Assert.Equal("13", ExclusiveLevelSelect.Instance.mCurrenLevel.text);
    }

    [Fact]
    public void FinishedAndFullyClearedRoutes()
    {
        ExclusiveLevel ladder = OpenLadder();
        // The trailing flag marks the route finished. No point takes clicks and the marker is
        // hidden.
        ladder.Response = Program.Map(1, 2, 20, 1, true);
        Assert.All(Program.Route(ladder).mPoints, p => Assert.False(p.collider.enabled));
        Assert.False(Program.Route(ladder).mObjXX.gameObject.activeSelf);

        // A level of zero counts as fully cleared. Every point takes clicks, and clicking one only
        // shows the reset hint.
        ladder.Response = Program.Map(1, 2, 0, 1);
        Assert.All(Program.Route(ladder).mPoints, p => Assert.True(p.collider.enabled && Program.Cleared(p)));
        Program.Click(Program.Route(ladder).mPoints[7]);
        Assert.Equal("关卡挑战完毕，重置可重新挑战", Program.Dialog());
    }

    [Fact]
    public void ClickBelowTheNeededLevelOnlyExplains()
    {
        ExclusiveLevel ladder = OpenLadder(20);
        // The needed level of 30 is above the player's 20. The click only explains this, and the
        // door pick never opens.
        ladder.Response = Program.Map(1, 2, 21, 30);
        Program.Click(Program.Route(ladder).mPoints[0]);
        Assert.Equal("等级达到30，可继续挑战。", Program.Dialog());
        Assert.False(ExclusiveLevelSelect.Exists);
    }

    [Fact]
    public void SweepPopsRewardsLevelByLevelThenRefreshes()
    {
        ExclusiveLevel ladder = OpenLadder();
        ladder.Response = Program.Map(1, 2, 13, 1);
        ExclusiveLevelRouteItem route = Program.Route(ladder);
        // Awards are listed out of order but pop in level order: 13 at point 2, then 14 at point
        // 3. Only the first entry of a level is shown.
        ladder.DsResponse = new DoorsSweepResponse
        {
            SweepAwardList = new Dictionary<int, List<ResourceResponse>>
            {
                { 14, new List<ResourceResponse> { new ResourceResponse { Type = 2, Num = 50 } } },
                { 13, new List<ResourceResponse> { new ResourceResponse { Type = 1, Num = 1000 }, new ResourceResponse { Type = 7, Num = 20 } } },
            }
        };
        Assert.False(ladder.mBtnReset.activeSelf || ladder.mBtnSaoDang.activeSelf);
        // Runs add up: the first popup has risen by 0.8s, is gone by 2.1s, the next shows at 2.7s,
        // and the refresh goes out near 3.7s.
        Engine.Run(0.8f);
        ExclusiveLevelRewardItem reward = route.mPoints[2].GetComponentInChildren<ExclusiveLevelRewardItem>();
        Assert.Equal("铜钱  +1000", reward.lblreward.text);
        Assert.True(reward.transform.localPosition.y > 20);
        Engine.Run(1.3f);
        Assert.Null(route.mPoints[2].GetComponentInChildren<ExclusiveLevelRewardItem>());
        Assert.Equal(3, route.mCurrentPoint);
        Engine.Run(0.6f);
        Assert.Equal("金币  +50", route.mPoints[3].GetComponentInChildren<ExclusiveLevelRewardItem>().lblreward.text);
        // No request goes out until the last reward has shown.
        Assert.Empty(Doors());
        Engine.Run(1f);
        Assert.True(ladder.mBtnReset.activeSelf && ladder.mBtnSaoDang.activeSelf);
        Assert.Equal(new byte[] { 0 }, Doors());
    }

    private ExclusiveLevelSelect OpenDoorPick()
    {
        Prefabs.DoorPick();
        ExclusiveLevelSelect pick = SceneManager.Instance.loadScene<ExclusiveLevelSelect>(SceneEnum.ExclusiveLevelSelect);
        pick.Init(13);
        Engine.Run(0);
        // The rule texts are set after opening. The response reads them then: image type 1 shows
        // entry 5 and type 2 shows entry 4.
        MixedRuleManager.instance.contents[4] = "four";
        MixedRuleManager.instance.contents[5] = "five";
        return pick;
    }

    [Fact]
    public void DoorPickRunsTheMarqueeSendsThePickAndTheFight()
    {
        ExclusiveLevelSelect pick = OpenDoorPick();
        Assert.Equal("13", pick.mCurrenLevel.text);
        // After 2.1s of marquee, the middle flag is the highlighted one.
        Engine.Run(2.1f);
        Assert.Equal(new[] { false, true, false }, pick.mFlagSpr.Select(f => f.color.Equals(Color.white)));

        // Sending a pick locks every door, stops the marquee and shows all effects.
        pick.selectItems[2].gameObject.SendMessage("SendToFightRequest");
        Assert.All(pick.selectItems, d => Assert.False(d.gameObject.collider.enabled));
        Assert.False(pick.IsInvoking("MarqueeFx"));
        Assert.All(pick.m_FXs, f => Assert.True(f.activeSelf && f.transform.position.x >= 355));

        pick.Response = new DoorsMonsterResponse { Image_type = 1 };
        Assert.Equal("21065", pick.selectItems[2].mSprResult.spriteName);
        Assert.Equal("five", pick.mLblDesc.text);
        Engine.Run(2.1f);
        Assert.Equal(-268, pick.mLblDesc.transform.localPosition.y);
        // The fight request goes out only after the description has slid into place.
        Assert.Equal(new byte[] { 1, 2 }, Doors());
        // Eight seconds later only the picked door takes clicks again.
        Engine.Run(8f);
        Assert.Equal(new[] { false, false, true }, pick.selectItems.Select(d => d.gameObject.collider.enabled));

        new GameObject("FightResult").AddComponent<FightResultOperationScript2>().gameObject.SendMessage("OnBack");
        Assert.Equal(0, Doors().Last());
    }

    [Fact]
    public void OtherMonsterShowsTheOtherResultAndRule()
    {
        ExclusiveLevelSelect pick = OpenDoorPick();
        pick.selectItems[0].gameObject.SendMessage("SendToFightRequest");
        pick.Response = new DoorsMonsterResponse { Image_type = 2 };
        Assert.Equal("21066", pick.selectItems[0].mSprResult.spriteName);
        Assert.Equal("four", pick.mLblDesc.text);
        // A repeated response must not add a second refresh; only one zero request is recorded.
        pick.Response = new DoorsMonsterResponse { Image_type = 2 };
        new GameObject("FightResult").AddComponent<FightResultOperationScript2>().gameObject.SendMessage("OnBack");
        Assert.Single(Doors(), d => d == 0);
    }
}
