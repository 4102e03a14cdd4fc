/*
 * Hosts the exclusive-level route map. The Response setter instantiates the route prefab chosen by
 * response.Route under mAnchor, passes the data to its ExclusiveLevelRouteItem, and shows the
 * chapter number. DsResponse forwards sweep results to that route. While enabled, the screen is
 * registered as a PlayerPropertyUpdater for the token property, so the token label follows the
 * player's count. The static Instance lets the route toggle this screen's buttons through
 * SetBtnAble.
 */
using UnityEngine;
using System;
using com.think.data.cache.player;
using com.think.ResConst;
using com.think.messages;

public class ExclusiveLevel : SceneViewer, PlayerPropertyUpdater
{
    public GameObject[] mlevelroutes;
    public GameObject mAnchor;
    public UILabel mLblCurrentLevel;
    public UILabel mLblCurrentToken;
    private GameObject mCurrentRoute;
    public GameObject mBtnReset;
    public GameObject mBtnSaoDang;

    private DoorsMapResponse response;

    public static ExclusiveLevel Instance = null;

    public static bool Exists
    {
        get
        {
            return Instance != null;
        }
    }

    protected override void _OnAwake()
    {
        Instance = this;
        base._OnAwake();
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        EventHander.RegisterVoidFun("ExclusiveLevelCloseOtherWnd", OnClose);
        PlayerManager.instance.Regist(Property.token, this, true);
        EventHander.RegisterVoidFun("PackageViewScriptCloseOtherWnd", OnClose);
    }

    protected override void _OnDisable()
    {
        // Unregistering on disable pairs with the registration in _OnEnable.
        PlayerManager.instance.Unregist(Property.token, this);
        base._OnDisable();
    }

    public void UpdatePlayerProperty(Property p, object value)
    {
        if (p == Property.token)
        {
            // Only the token property is handled; its value is converted with Convert.ToInt32
            // before display.
            int tokenNum = Convert.ToInt32(value);
            mLblCurrentToken.text = tokenNum.ToString();
        }
    }

    protected override void _OnDestroy()
    {
        Instance = null;
        base._OnDestroy();
    }

    public DoorsMapResponse Response
    {
        get
        {
            return response;
        }
        set
        {
            response = value;
            Init();
        }
    }

    public DoorsSweepResponse DsResponse
    {
        set
        {
            // Sweep results that arrive before any route is built are dropped.
            if (mCurrentRoute)
            {
                mCurrentRoute.GetComponent<ExclusiveLevelRouteItem>().DsResponse = value;
            }
        }
    }

    private void Init()
    {
        // A null response leaves the current route untouched.
        if (response == null)
        {
            return;
        }

        if (mCurrentRoute != null)
        {
            // DestroyImmediate removes the old route at once, so only one route sits under the
            // anchor when the new one is created.
            DestroyImmediate(mCurrentRoute);
            mCurrentRoute = null;
        }
        // Route is 1-based: Route 1 uses mlevelroutes[0]. A value of 0, or one above the array
        // length, is out of range.
        mCurrentRoute = Utils.getInst(mAnchor, mlevelroutes[response.Route - 1]);
        mCurrentRoute.GetComponent<ExclusiveLevelRouteItem>().Response = response;
        ChangeChapter(response.Chapter);
    }

    public void ChangeChapter(int chapter)
    {
        mLblCurrentLevel.text = chapter.ToString();
    }

    private void SendRequest(int id)
    {
        // The id is cast to a byte. Id 0 is the same request sent after a sweep and after
        // returning from a fight.
        RequestFactory.SendDoorsRequest((byte)id);
    }

    public void SetBtnAble(bool able)
    {
        // Reset and sweep buttons are hidden together, for example for the whole length of a
        // sweep.
        mBtnReset.SetActive(able);
        mBtnSaoDang.SetActive(able);
    }
}
