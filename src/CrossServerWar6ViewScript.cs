/*
 * Shows the results of a weed-out round. On Start it takes the static weedOutResponse from
 * CrossServerWar2ViewScript and assigns it to Response. The Response setter binds the back button
 * and hands the first three fight logs to the three result items. Instance is set in Awake and
 * cleared in Destroy, so Exists reports whether this screen is alive.
 */
using com.think.data.cache.player;
using Think;
using Think.Log;
using UnityEngine;
using com.think.scene.map;
using com.think.data.map;
using com.think.ResConst;
using com.think.res.resource;
using com.think.messages;

public class CrossServerWar6ViewScript : SceneViewer
{
    public CSResultItem[] mCSResultItems;
    public GameObject mBtnBack;

    public static CrossServerWar6ViewScript Instance = null;
    public static bool Exists
    {
        get
        {
            return Instance != null;
        }
    }
    private NewCrossServerKingsFightWeedOutResultResponse response;
    public NewCrossServerKingsFightWeedOutResultResponse Response
    {
        get
        {
            return response;
        }
        set
        {
            response = value;
            // Assigning Response always re-runs Init, so the result items show only the latest
            // data.
            Init();
        }
    }

    protected override void _OnAwake()
    {
        base._OnAwake();
        Instance = this;
    }

    protected override void _OnStart()
    {
        base._OnStart();
        // Start runs after Awake, so Instance is already set when the data is bound.
        Response = CrossServerWar2ViewScript.weedOutResponse;
    }

    private void Init()
    {
        // Assigning onClick replaces any earlier handler, so repeated Init calls do not stack
        // clicks.
        UIEventListener.Get(mBtnBack).onClick = OnClickExit;
        // Needs at least three entries in both ListFightLog and mCSResultItems; with fewer, the
        // index is out of range.
        for (int i = 0; i < 3; i++)
        {
            mCSResultItems[i].Response = response.ListFightLog[i];
        }
    }

    private void OnClickExit(GameObject go)
    {
        OnBack();
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
        Instance = null;
    }
}
