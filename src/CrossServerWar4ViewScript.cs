/*
 * Shows a cross-server ranking screen with two tabs, one for the score ranking and one for fight
 * records. Assigning ScoreResponse runs Init, which rebuilds both grids and fills the own-info
 * labels when the local player's id appears in the ranking. Assigning LogResponse appends a single
 * record row. The tab buttons swap which grid's parent is visible, and `index` tracks the current
 * tab. The back button reactivates scene viewer 60612 if it is loaded, then closes this screen
 * through OnBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WellFired;
using com.think.data.cache.player;
using com.think.messages;


public class CrossServerWar4ViewScript : SceneViewer
{

    public UIGrid mGriScoreList;
    public UIGrid mGriResultList;
    public GameObject mBtnBack;
    public GameObject mBtnScoreView;
    public GameObject mBtnRecordView;
    public GameObject mPreKuaFuPlayerGrade;
    public GameObject mPreKuaFuPlayerResult;
    /// <summary>
    /// Indexed by `index`, so it needs at least two entries: 0 for the score tab and 1 for the
    /// record tab.
    /// </summary>
    public UISprite[] mSprSelectBg;
    public UIDraggablePanel mDragScoreList;
    public UIDraggablePanel mDragResultList;
    public GameObject mLbl;
    public GameObject mLblTip;
    public UILabel[] mSelfInfo;
    /// <summary>
    /// Current tab: 0 is the score list and 1 is the fight records. Each click handler returns
    /// early when its tab is already current.
    /// </summary>
    private int index;

    private NewCrossScoreRankResponse scoreResponse;
    public NewCrossScoreRankResponse ScoreResponse
    {
        get
        {
            return scoreResponse;
        }
        set
        {
            scoreResponse = value;
            // Each assignment wipes and rebuilds both grids, so record rows added earlier through
            // LogResponse are dropped.
            Init();
        }
    }

    private NewCrossPlayerFightLogResponse logResponse;
    /// <summary>
    /// Assigning this adds the given fight record as one more row.
    /// </summary>
    public NewCrossPlayerFightLogResponse LogResponse
    {
        get
        {
            return logResponse;
        }
        set
        {
            logResponse = value;
            // The row is created under the result grid; the Reposition below is what lays it out
            // with the existing rows.
            Utils.getInst(mGriResultList.gameObject, mPreKuaFuPlayerResult).GetComponent<CSKuaFuPlayerResultItem>().Response = value;
            mGriResultList.Reposition();
        }
    }

    protected override void _OnAwake()
    {
        base._OnAwake();
        index = 0;
        // The screen opens on the score tab. Only entry 0 gets sprite "10099" here; the other tab
        // keeps the sprite it has in the scene.
        mSprSelectBg[index].spriteName = "10099";
        UIEventListener.Get(mBtnBack).onClick = OnClickExit;
        UIEventListener.Get(mBtnRecordView).onClick = OnClickShowRecordView;
        UIEventListener.Get(mBtnScoreView).onClick = OnClickShowScoreView;
    }

    /// <summary>
    /// Clears the grids, then adds a full set of rows.
    /// </summary>
    private void Init()
    {
        while (mGriScoreList.transform.childCount > 0) DestroyImmediate(mGriScoreList.transform.GetChild(0).gameObject);
        while (mGriResultList.transform.childCount > 0) DestroyImmediate(mGriResultList.transform.GetChild(0).gameObject);
        // Rows are created in the order the server sends them. Nothing here sorts them.
        List<NewCrossWeedOutScoreRankPlayerResponse> list = scoreResponse.PlayerRankList;
        for (int i = 0; i < list.Count; i++)
        {
            CSkuaFuPlayerGradeItem obj = Utils.getInst(mGriScoreList.gameObject, mPreKuaFuPlayerGrade).GetComponent<CSkuaFuPlayerGradeItem>();
            obj.Response = list[i];
            // The first sixteen entries are flagged; the own-info labels turn green when the
            // player's row is one of them.
            if (i < 16)
            {
                obj.isSixteen = true;
            }

            // The local player's id is read as a long so it can be compared with each row's
            // User_id.
            long playerID = Convert.ToInt64(PlayerManager.instance.GetProperty(Property.user_long_id));

            if (list[i].User_id == playerID)
            {
                // Needs at least four labels: rank, name, score, WheelNum. If the player is not in
                // the list, the labels keep whatever text they had.
                mSelfInfo[0].text = list[i].Ranking.ToString();
                mSelfInfo[1].text = list[i].UserName.ToString();
                mSelfInfo[2].text = list[i].Score.ToString();
                mSelfInfo[3].text = list[i].WheelNum.ToString();
                // Green is only applied, never cleared here. A player at i = 15 (the sixteenth
                // row) turns the labels green; at i = 16 they stay as they were.
                if (i < 16) SetSelfColor(Color.green);
            }

        }
        mGriScoreList.Reposition();
        // ResetPosition after Reposition brings the panel back to the start of the rebuilt
        // content.
        mDragScoreList.ResetPosition();

        // The score response also carries the fight log, so the record tab is filled from it;
        // later LogResponse assignments add to these rows.
        List<NewCrossPlayerFightLogResponse> lstLog = scoreResponse.LogList;
        lstLog.ForEach(o =>
        {
            CSKuaFuPlayerResultItem obj = Utils.getInst(mGriResultList.gameObject, mPreKuaFuPlayerResult).GetComponent<CSKuaFuPlayerResultItem>();
            obj.Response = o;
        });
        mGriResultList.Reposition();
        mDragResultList.ResetPosition();
        // The record list's draggable panel is switched off after filling, matching the score tab
        // being shown first.
        mDragResultList.gameObject.SetActive(false);
    }

    private void OnClickExit(GameObject go)
    {
        // Looks up the viewer registered under id 60612 and shows it again, if it exists, before
        // this screen closes.
        SceneViewer BaiWanDaQuanviewer = SceneManager.Instance.getSceneViewer(60612);
        if (BaiWanDaQuanviewer != null)
        {
            Utils.SetActive(BaiWanDaQuanviewer.gameObject, true);
        }
        OnBack();
    }

    private void OnClickShowScoreView(GameObject go)
    {
        if (index == 0)
        {
            return;
        }
        // The old tab's background gets "10098" before `index` changes, then the new tab gets
        // "10099".
        mSprSelectBg[index].spriteName = "10098";
        index = 0;
        mSprSelectBg[index].spriteName = "10099";
        mGriScoreList.transform.parent.gameObject.SetActive(true);
        mGriResultList.transform.parent.gameObject.SetActive(false);
        // The two labels belong to the score tab only; the record handler hides them.
        mLbl.SetActive(true);
        mLblTip.SetActive(true);
    }

    private void OnClickShowRecordView(GameObject go)
    {
        if (index == 1)
        {
            return;
        }
        mSprSelectBg[index].spriteName = "10098";
        index = 1;
        mSprSelectBg[index].spriteName = "10099";
        mGriScoreList.transform.parent.gameObject.SetActive(false);
        mGriResultList.transform.parent.gameObject.SetActive(true);
        mLbl.SetActive(false);
        mLblTip.SetActive(false);
    }

    /// <summary>
    /// Applies one colour to every own-info label, however many are assigned.
    /// </summary>
    private void SetSelfColor(Color color)
    {
        for (int i = 0; i < mSelfInfo.Length; i++)
        {
            mSelfInfo[i].color = color;
        }
    }
}
