using UnityEngine;
using com.think.messages;

/// <summary>
/// A fight record row; mLabels shows the attacker, the defender and the winner.
/// </summary>
public class CSKuaFuPlayerResultItem : MonoBehaviour
{
    public UILabel[] mLabels;

    public NewCrossPlayerFightLogResponse Response
    {
        set
        {
            mLabels[0].text = value.AttackName;
            mLabels[1].text = value.DefendName;
            mLabels[2].text = value.WinName;
        }
    }
}
