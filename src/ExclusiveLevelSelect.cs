/*
 * Runs the choice screen opened from a route point. Three items are cycled by a marquee effect
 * every marqueeTime seconds. When an item is clicked, ExclusiveLevelSelectItem sets
 * CurrentSelectId and sends request 1, then this screen stops the marquee and plays all effects on
 * that item. The Response that follows shows the result on the chosen item, slides the description
 * in, sends fight request 2 after 2 s, and subscribes to the fight-return event so request 0
 * refreshes the map.
 */
using System;
using UnityEngine;
using com.think.data.MixedRule;
using com.think.messages;
using com.think.ResConst;
using com.tt.localization;
using Think;


public class ExclusiveLevelSelect : SceneViewer
{
    public UILabel mCurrenLevel;
    public ExclusiveLevelSelectItem[] selectItems;
    public UISprite[] mFlagSpr;
    public GameObject[] m_FXs;
    /// <summary>
    /// 1-based id set by the clicked item before its request goes out; the Response setter uses
    /// CurrentSelectId - 1.
    /// </summary>
    [HideInInspector]
    public int CurrentSelectId;

    private DoorsMonsterResponse response;
    public DoorsMonsterResponse Response
    {
        get
        {
            return response;
        }
        set
        {
            response = value;
            selectItems[CurrentSelectId - 1].SetResult(response.Image_type);
            // Image_type 1 selects rule text 5, and any other value selects rule text 4.
            mLblDesc.text = MixedRuleManager.instance.GetContentById(response.Image_type == 1 ? 5 : 4);
            TweenPosition desPos = mLblDesc.gameObject.AddComponent<TweenPosition>();
            // The description slides from y -600 to -268 over 0.5 s.
            desPos.from = new Vector3(0, -600, 0);
            desPos.to = new Vector3(0, -268, -0.5f);
            desPos.duration = 0.5f;
            // Calls SendToFight by name after 2 seconds, giving time for the result and text to
            // show.
            Invoke("SendToFight", 2);

            // The refresh handler is held once, and released when the screen is destroyed.
            FightResultOperationScript2.FightBackToDoEvent -= SendToRefresh;
            FightResultOperationScript2.FightBackToDoEvent += SendToRefresh;
        }
    }

    public static ExclusiveLevelSelect Instance = null;

    public static bool Exists
    {
        get
        {
            return Instance != null;
        }
    }

    public void Init(int level)
    {
        mCurrenLevel.text = level.ToString();
    }

    public void SetAllItemDisable()
    {
        for (int i = 0; i < selectItems.Length; i++)
        {
            selectItems[i].gameObject.collider.enabled = false;
        }
    }

    void SendToFight()
    {
        RequestFactory.SendDoorsRequest(2);
    }

    void SendToRefresh()
    {
        RequestFactory.SendDoorsRequest(0);
    }

    protected override void _OnAwake()
    {
        base._OnAwake();
        Instance = this;
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
        Instance = null;
        FightResultOperationScript2.FightBackToDoEvent -= SendToRefresh;
    }
    /// <summary>
    /// Repeat interval for the marquee. It is read once in _OnStart, so later changes have no
    /// effect.
    /// </summary>
    [Range(0, 5)]
    public float marqueeTime = 1f;
    private int _index;
    /// <summary>
    /// Start positions for effect "70033", one per item index; index must be 0 to 2.
    /// </summary>
    private Vector3[] m_FxPos = { new Vector3(-363, 103, -1), new Vector3(0, 103, -1), new Vector3(370, 103, -1) };
    protected override void _OnStart()
    {
        base._OnStart();
        // The first marquee step comes after 1 s.
        InvokeRepeating("MarqueeFx", 1f, marqueeTime);
        // Starts at 1: only m_FXs[0] moves with the marquee, and the rest stay hidden until
        // CancelMarqueeFx.
        for (int i = 1; i < m_FXs.Length; i++)
        {
            if (m_FXs[i].activeSelf) { m_FXs[i].SetActive(false); }

        }
    }

    private void MarqueeFx()
    {

        if (!m_FXs[0].activeSelf)
        {
            m_FXs[0].SetActive(true);
        }
        // The effect is placed on item _index, pulled 1 unit forward, with local y set to 0.
        m_FXs[0].transform.position = selectItems[_index].transform.position;
        m_FXs[0].transform.AddLocalPositionZ(-1f);
        m_FXs[0].transform.SetLocalPositionY(0);

        // The highlighted item's flag turns white and every other flag turns grey (180, 180, 180).
        mFlagSpr[_index].color = UnityEngine.Color.white;
        for (int i = 0; i < mFlagSpr.Length; i++)
        {
            if (i == _index)
                continue;
            mFlagSpr[i].color = MyTool.GetColor(180f, 180f, 180f, 255f);
        }

        // Wraps around, so with three items the order runs 0, 1, 2, 0.
        _index++;
        if (_index >= selectItems.Length)
        {
            _index = 0;
        }
    }

    public void CancelMarqueeFx(int index)
    {
        // Stops the marquee so it cannot move an effect away from the chosen item.
        if (IsInvoking("MarqueeFx"))
        {
            CancelInvoke("MarqueeFx");
        }
        
        // Every effect is shown on the chosen item; the name checks below only adjust placement.
        for (int i = 0; i < m_FXs.Length; i++)
        {
            if (!m_FXs[i].activeSelf)
            {
                m_FXs[i].SetActive(true);
            }
            m_FXs[i].transform.position = selectItems[index].transform.position;
            m_FXs[i].transform.AddLocalPositionZ(-1f);
            if (m_FXs[i].name == "70032")
            {
                m_FXs[i].transform.SetPositionY(0);
            }
            if (m_FXs[i].name == "70033")
            {
                // "70033" drops 300 units from its slot over 0.3 s; for index 1 it goes from (0,
                // 103, -1) to (0, -197, -2).
                TweenPosition tp = m_FXs[i].AddComponent<TweenPosition>();
                tp.from = m_FxPos[index];
                tp.to = m_FxPos[index] + new Vector3(0, -300, -1);
                tp.duration = 0.3f;
            }
            if (m_FXs[i].name == "70034")
            {
                m_FXs[i].transform.SetPositionY(0);
                m_FXs[i].transform.AddLocalPositionX(-15);
            }
        }
    }

	public UILabel mLblDesc;
}
