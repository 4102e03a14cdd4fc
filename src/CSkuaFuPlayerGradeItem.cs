using UnityEngine;
using com.think.messages;

/// <summary>
/// A ranking row; mLabels shows ranking, name, score and wheel.
/// </summary>
public class CSkuaFuPlayerGradeItem : MonoBehaviour
{
    public UILabel[] mLabels;
    public bool isSixteen;

    public NewCrossWeedOutScoreRankPlayerResponse Response
    {
        set
        {
            mLabels[0].text = value.Ranking.ToString();
            mLabels[1].text = value.UserName;
            mLabels[2].text = value.Score.ToString();
            mLabels[3].text = value.WheelNum.ToString();
        }
    }
}
