/*
 * Draws one route of ten points from a DoorsMapResponse. The current point is made clickable and
 * carries the marker mObjXX, passed points get a "Cleared" overlay, and route lines from the
 * current point onward are shown. NextLevel 0 means the route is finished, and InitFinal is used
 * instead. A sweep stores rewards per level, then a coroutine walks the levels in ascending order,
 * moving the route along and floating reward items. It disables the host's buttons meanwhile, then
 * re-enables them and sends request 0. isMopup keeps points unclickable while the sweep runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.think.ResConst;
using com.think.messages;
using com.think.manager.dialog;

public class ExclusiveLevelRouteItem : MonoBehaviour
{
    public GameObject mRewardItemPre;
    /// <summary>
    /// Point index 0 to 9 within this route.
    /// </summary>
    [HideInInspector]
    public int mCurrentPoint;

    public GameObject[] mRouteLines;
    public GameObject[] mPoints;
    public Transform mObjXX;

    /// <summary>
    /// mopupTime is the pause after each swept level; rewardTime is the wait before each reward
    /// appears.
    /// </summary>
    [SerializeField]
    private float mopupTime = 1;
    [SerializeField]
    private float rewardTime = 0.5f;

    private bool isMopup = false;

    /// <summary>
    /// Level number mapped to that level's rewards; it is re-sorted before the sweep walks it.
    /// </summary>
    private Dictionary<int, List<ResourceResponse>> m_sweepAwardList;

    private DoorsMapResponse response;
    public DoorsMapResponse Response
    {
        get
        {
            return response;
        }
        set
        {
            response = value;
            if (response.NextLevel == 0)
            {
                InitFinal();
            }
            else
            {
                // Level to point: NextLevel 13 gives (12) % 10 = 2, the third point; NextLevel 10
                // gives 9.
                Init((response.NextLevel - 1) % 10);
            }
        }
    }

    public DoorsSweepResponse DsResponse
    {
        set
        {
            m_sweepAwardList = value.SweepAwardList;
            InitMopup();
        }
    }
    
    public void Init(int currentPoint)
    {
        mCurrentPoint = currentPoint;
        // A finished route disables every point and hides the marker; the route lines are still
        // updated below.
        if (response.IsFinish)
        {
            for (int i = 0; i < mPoints.Length; i++)
            {
                mPoints[i].collider.enabled = false;
            }
            mObjXX.gameObject.SetActive(false);
        }
        else
        {
            // During a sweep the marker is hidden, and the !isMopup check keeps every point
            // unclickable.
            if (isMopup)
            {
                mObjXX.gameObject.SetActive(false);
            }
            for (int i = 0; i < mPoints.Length; i++)
            {
                if (i == mCurrentPoint && !isMopup)
                {
                    mPoints[i].collider.enabled = true;
                    // The marker is reparented under the current point and centred on it.
                    mObjXX.parent = mPoints[i].transform;
                    mObjXX.localPosition = Vector3.zero;
                    // The listener is added only once per point. Its closure reads the response
                    // field at click time, so a newer Response is honoured.
                    if (mPoints[i].GetComponent<UIEventListener>() == null)
                    {
                        UIEventListener.Get(mPoints[i]).onClick = (o) =>
                        {
                            // Below Need_level, the player only gets a dialog and the selection
                            // scene is not opened.
                            if ( com.think.data.cache.player.PlayerManager.instance.PlayerLevel < response.Need_level)
                            {
                                DialogManager.instance.OpenConfirmDialog("等级达到" + response.Need_level + "，可继续挑战。");
                                return;
                            }
                            ExclusiveLevelSelect q = SceneManager.Instance.loadScene<ExclusiveLevelSelect>(SceneEnum.ExclusiveLevelSelect);
                            // The selection screen shows DoorsCurrentLevel + 1 as its level.
                            q.Init(response.DoorsCurrentLevel + 1);
                        };
                    }
                }
                else
                {
                    mPoints[i].collider.enabled = false;
                    // Points already passed get a cleared overlay, once.
                    if (i < mCurrentPoint && mPoints[i].transform.Find("Cleared") == null)
                    {
                        // The overlay is a copy of the point's first child. It is named "Cleared"
                        // so the Find check above stops repeat Init calls from adding it twice.
                        GameObject obj = Instantiate(mPoints[i].transform.GetChild(0).gameObject) as GameObject;
                        obj.name = "Cleared";
                        obj.transform.parent = mPoints[i].transform;
                        obj.transform.localScale = new Vector3(68, 93, 1);
                        obj.transform.localPosition = new Vector3(25, 40f, 0f);
                        UISprite spr = obj.GetComponent<UISprite>();
                        spr.depth = 2;
                        spr.spriteName = "21032";
                    }
                }
            }
        }


        for (int i = 0; i < mRouteLines.Length; i++)
        {
            if (i <= mCurrentPoint - 1)
            {
                ChangeRouteLine(mRouteLines[i], false);
            }
            else
            {
                ChangeRouteLine(mRouteLines[i], true);
            }
        }
    }

    private void InitFinal()
    {
        for (int i = 0; i < mPoints.Length; i++)
        {
            // On a finished route every point answers a click with the reset-to-retry dialog.
            mPoints[i].collider.enabled = true;
            mObjXX.gameObject.SetActive(false);
            if (mPoints[i].GetComponent<UIEventListener>() == null)
            {
                UIEventListener.Get(mPoints[i]).onClick = (o) =>
                {
                    DialogManager.instance.OpenConfirmDialog("关卡挑战完毕，重置可重新挑战");
                };
            }
            // Points that already have their overlay are skipped, so InitFinal can run more than
            // once.
            if (mPoints[i].transform.Find("Cleared") != null) continue;
            GameObject obj = Instantiate(mPoints[i].transform.GetChild(0).gameObject) as GameObject;
            obj.name = "Cleared";
            obj.transform.parent = mPoints[i].transform;
            obj.transform.localScale = new Vector3(68, 93, 1);
            obj.transform.localPosition = new Vector3(25, 40f, 0f);
            UISprite spr = obj.GetComponent<UISprite>();

            spr.depth = 2;
            spr.spriteName = "21032";
        }
    }

    #region 扫荡
    void InitMopup()
    {
        if (m_sweepAwardList == null)
        {
            return;
        }
        isMopup = true;
        StartCoroutine(StartMopup());
    }

    IEnumerator StartMopup()
    {
        // Levels are sorted by key and the dictionary rebuilt, so the sweep visits them in
        // ascending order.
        m_sweepAwardList = m_sweepAwardList.OrderBy(entry => entry.Key)
                                       .ToDictionary(pair => pair.Key, pair => pair.Value);
        // Relies on ExclusiveLevel.Instance existing; its buttons stay hidden until the sweep
        // ends.
        ExclusiveLevel.Instance.SetBtnAble(false);
        foreach (KeyValuePair<int, List<ResourceResponse>> sweepAward in m_sweepAwardList)
        {
            // Same mapping as Response, so level 21 lands on point 0.
            GameObject obj = mPoints[(sweepAward.Key - 1) % 10];
            List<ResourceResponse> list = sweepAward.Value;
            // Init runs with isMopup set, which moves the cleared overlays and lines forward
            // without making any point clickable.
            Init((sweepAward.Key - 1) % 10);
            for (int i = 0, cnt = list.Count; i < cnt; i++)
            {
                yield return new WaitForSeconds(rewardTime);
                
                GameObject objPre = Utils.getInst(obj, mRewardItemPre);
                objPre.GetComponent<ExclusiveLevelRewardItem>().Response = list[i];
                TweenPosition tp = objPre.AddComponent<TweenPosition>();
                // Each reward rises from 20 to 80 units above where it spawned over 0.5 s and is
                // destroyed after 0.6 s. With the default times, a level with 3 rewards takes 3 ×
                // 0.5 + 1 = 2.5 s.
                tp.from = new Vector3(objPre.transform.position.x, objPre.transform.position.y + 20, objPre.transform.position.z);
                tp.to = new Vector3(objPre.transform.position.x, objPre.transform.position.y + 80, objPre.transform.position.z);
                tp.duration = 0.5f;
                Destroy(objPre, 0.6f);
            }

            yield return new WaitForSeconds(mopupTime);
        }
        ExclusiveLevel.Instance.SetBtnAble(true);
        // After the last level the map is re-requested with id 0, and only then is isMopup
        // cleared.
        RequestFactory.SendDoorsRequest(0);
        isMopup = false;
    }

    /// <summary>
    /// Floats each reward 10 units up, waiting mopupTime before each one.
    /// </summary>
    IEnumerator ShowResource(GameObject obj, List<ResourceResponse> list)
    {
        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            yield return new WaitForSeconds(mopupTime);
            GameObject objPre = Utils.getInst(obj, mRewardItemPre);
            objPre.GetComponent<ExclusiveLevelRewardItem>().Response = list[i];
            TweenPosition tp = objPre.AddComponent<TweenPosition>();
            tp.from = objPre.transform.position;
            tp.to = new Vector3(objPre.transform.position.x, objPre.transform.position.y + 10, objPre.transform.position.z);
            tp.duration = 0.5f;
            Destroy(objPre, 0.6f);
        }
    }
    #endregion

    private void ChangeRouteLine(GameObject route,bool isChange )
    {
        // true shows the line and false hides it.
        route.SetActive(isChange);
    }
}
