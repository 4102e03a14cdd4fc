/*
 * Displays one reward as an icon plus a "name  +num" label. The arrays are indexed by reward type
 * and supply a default sprite and name when the response has none. The Response setter picks one
 * of three paths: star rewards, texture-based types (jiugongge and yess), or atlas sprites for
 * everything else.
 */
using UnityEngine;
using com.think.messages;
using com.think.scene.generalStar;

public class ExclusiveLevelRewardItem : MonoBehaviour
{
    public UIAtlas[] m_Atlas;
    public UILabel lblreward;
    public UISprite sprIcon;
    public UITexture TexIcon;
    public UITexture TexFrag;
    /// <summary>
    /// The index equals res.Type. An empty entry means the type has no default sprite name.
    /// </summary>
    private string[] objIcon =
    { 
        string.Empty,                   //0物品      没有资源名只有数量
        "10084",                        //1铜钱
        "10083",                        //2金币
        "10080",                        //3军功
        "10211",                        //4玉石
        "10081",                        //5军令
        string.Empty,                    //6知识点
        "10077",                        //7粮食
        "10082",                        //8龙魂
        string.Empty,                   //9秘籍残页
        "10115",                        //10君主经验
        "10116",                        //11将魂
        "10080",                        //12功勋
        "10078",                        //13兵力
        string.Empty,
        string.Empty,
        string.Empty,
        "20854",
        string.Empty,
        "10076"

    };

    /// <summary>
    /// Fallback label text, used when res.Resource is null or empty.
    /// </summary>
    private string[] objName =
    {
        "物品",
        "铜钱",                   
        "金币",                       
        "军功",                       
        "玉石",                       
        "军令",                       
        "知识点",
        "粮食",                       
        "龙魂",                       
        "秘籍残页",
        "君主经验",
        "将魂",                       
        "功勋",                      
        "兵力",
        "积分",
        "星星",
        "卦象",
        "贡献值",
        "碎片",
        "银锭"

    };

    private int[] objIconFather = 
        { 
        0,                          //物品，不用了
        1,                          //铜钱
        1,                          //金币
        1,                          //军功
        1,                          //玉石
        1,                          //军令
        0,                          //知识点
        1,                          //粮食
        1,                          //龙魂
        0,                          //秘籍残页
        1,                          //君主经验"10115"
        1,                          //将魂"10116"
        1,                          //功勋"10080"
        1,                           //兵力"10078"
        0,
        0,
        0,
        1,
        0,
        1
        };

    public ResourceResponse Response
    {
        set
        {
            ResourceResponse res = value;
            // A null response leaves the item as it was.
            if (res != null)
            {
                if (res.Type == (int)RewardType.Rewardtype_star)
                {
                    // Stars always use m_Atlas[0]. A positive Icon overrides the default, so Icon
                    // 12 gives sprite name "12".
                    SetReward(m_Atlas[0], sprIcon, res.Icon > 0 ? res.Icon.ToString() : objIcon[res.Type], lblreward, !string.IsNullOrEmpty(res.Resource) ? res.Resource : objName[res.Type], res.Num.ToString());
                    // The sprite paths hide the texture icon's parent.
                    TexIcon.transform.parent.gameObject.SetActive(false);
                }
                else if (res.Type == (int)RewardType.Rewardtype_jiugongge || res.Type == (int)RewardType.Rewardtype_yess)
                {
                    // Texture types load a material from "Ui/" plus the icon number, for example
                    // Icon 305 gives "Ui/305". The sprite is hidden instead.
                    Material material = Utils.GetMaterial("Ui/" + res.Icon.ToString());
                    TexIcon.material = material;
                    sprIcon.gameObject.SetActive(false);
                    lblreward.text = string.Format("{0}  +{1}", res.Resource, res.Num);

                    // The yess type also clears TexFrag's material.
                    if (res.Type == (int)RewardType.Rewardtype_yess) TexFrag.material = null;
                }
                else
                {
                    // The atlas is chosen by the type's default entry even when Icon overrides the
                    // name. Type 1 (entry "10084") uses m_Atlas[1], and type 0 (empty) uses
                    // m_Atlas[0]. Types above 19 are outside the arrays.
                    SetReward(string.IsNullOrEmpty(objIcon[res.Type]) ? m_Atlas[0] : m_Atlas[1], sprIcon, res.Icon > 0 ? res.Icon.ToString() : objIcon[res.Type], lblreward, !string.IsNullOrEmpty(res.Resource) ? res.Resource : objName[res.Type], res.Num.ToString());
                    TexIcon.transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }

    private void SetReward(UIAtlas atlas, UISprite sprite, string icon, UILabel label, string name, string num)
    {
        sprite.atlas = atlas;
        sprite.spriteName = icon;
        // Same two-space "name  +num" format as the texture branch.
        label.text = string.Format("{0}  +{1}", name, num);
    }

}
