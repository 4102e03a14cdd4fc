/*
 * Represents one selectable item on the choice screen. SendToFightRequest records mSelectId on the
 * screen, sends request 1, disables all items, and stops the marquee on index mSelectId - 1. After
 * 10 s it restores only this item's collider. SetResult shows one of two result sprites.
 */
using UnityEngine;

public class ExclusiveLevelSelectItem : MonoBehaviour
{
    public int mSelectId;
    public UISprite mSprResult;
    private void SendToFightRequest()
    {
        ExclusiveLevelSelect.Instance.CurrentSelectId = mSelectId;
        RequestFactory.SendDoorsRequest(1);
        ExclusiveLevelSelect.Instance.SetAllItemDisable();
        ExclusiveLevelSelect.Instance.CancelMarqueeFx(mSelectId - 1);
        // Only this item's collider comes back after 10 s; the others stay disabled.
        Invoke("ResetBtnAble", 10);
    }

    public void SetResult(int id)
    {
        mSprResult.gameObject.SetActive(true);
        // id 1 shows "21065", and any other id shows "21066".
        mSprResult.spriteName = id == 1 ? "21065" : "21066";
    }

    private void ResetBtnAble()
    {
        gameObject.collider.enabled = true;
    }
}
