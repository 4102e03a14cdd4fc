/*
 * Runs a customer-service chat view. On start it requests the problem list in mode 1 for the
 * current problemIndex. Server replies are rendered as colour-tagged NGUI text through two
 * templates. OnAccept sends the player's question in mode 0 and prepends a pending entry whose
 * reply slot holds the submission notice. Response replaces the whole label text, while sResponse
 * and OnAccept prepend, so the newest entry sits at the top.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using com.think.data.cache.player;
using com.think.res.resource;
using UnityEngine;

public class CustomerServiceViewScript : SceneViewer
{
    public UIInput inputInfo;
    public UILabel labelInfo;

    /// <summary>
    /// Stays 0 until OnIndex sets it. The byte cast wraps larger indexes, for example 256 becomes
    /// 0.
    /// </summary>
    private byte problemIndex;

    /// <summary>
    /// Notice shown in the reply slot of any question that has no answer yet.
    /// </summary>
    private string tips = "您的信息已提交成功，请耐心等待游戏客服回复";
    /// <summary>
    /// Placeholders: # is the name, $ the question, % the support label and &amp; the reply;
    /// template2 has no %, so it is used for questions still awaiting a reply.
    /// </summary>
    private string template = "[00b7d9]#：[-]\n[ffffff]$\n[ffa03b]%[-]\n[ffef80]&[-]\n[9c9c9c]----------------------------\n";
    private string template2 = "[00b7d9]#：[-]\n[ffffff]$[-]\n[ffef80]&[-]\n[9c9c9c]----------------------------\n";
    protected override void _OnStart()
    {
        base._OnStart();
        RequestFactory.SendServiceProblemRequest(1, problemIndex, null);
    }

    private void OnAccept()
    {
        // Empty or null input is ignored, and no request is sent.
        if (inputInfo.text == null || inputInfo.text.Length == 0)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        GetGmInfo(template2, sb, Convert.ToString(PlayerManager.instance.GetProperty(Property.userName)), inputInfo.text, tips);
        // Prepending keeps the newest entry above the older history.
        labelInfo.text = sb.ToString() + labelInfo.text;
        RequestFactory.SendServiceProblemRequest(0, problemIndex, inputInfo.text);
        // Refits the collider to the label after its text grows.
        NGUITools.AddWidgetCollider(labelInfo.gameObject);
        // Cleared only after the text has been used for both the display and the request.
        inputInfo.text = string.Empty;
    }

    private void OnIndex(int index)
    {
        problemIndex = (byte)index;
    }

    public com.think.messages.ServiceProblemResponse sResponse
    {
        set
        {
            StringBuilder sb = new StringBuilder();
            GetGmInfo(template, sb, value.NickName, value.Problem_desc, value.Problem_reply);
            labelInfo.text = sb.ToString() + labelInfo.text;
        }
    }

    public com.think.messages.ServiceProblemListResponse Response
    {
        set
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value.ServiceProblemList)
            {
                // A null or empty reply counts as unanswered, so template2 is used with the notice
                // in place of a reply.
                if (item.Problem_reply == null || item.Problem_reply == string.Empty)
                {
                    GetGmInfo(template2, sb, item.NickName, item.Problem_desc, tips);
                }
                else
                {
                    GetGmInfo(template, sb, item.NickName, item.Problem_desc, item.Problem_reply);
                }
            }
            // Plain assignment, not prepending: this response is the full history and replaces
            // what was shown.
            labelInfo.text = sb.ToString();
            NGUITools.AddWidgetCollider(labelInfo.gameObject);
        }
    }

    /// <summary>
    /// The template's placeholders are replaced in one pass, so the player's own text stays as
    /// written.
    /// </summary>
    private void GetGmInfo(string temps, StringBuilder sb, string playerName, string playerDesc, string gmReply)
    {
        // Any other character is copied unchanged. For example, template2 with name "A", question
        // "B" and reply "C" gives "[00b7d9]A：[-]\n[ffffff]B[-]\n[ffa03b]" is not produced; it
        // gives "[00b7d9]A：[-]\n[ffffff]B[-]\n[ffef80]C[-]\n" plus the divider line.
        string tmp = Regex.Replace(temps, "[#$%&]", m => m.Value == "#" ? playerName : m.Value == "$" ? playerDesc : m.Value == "%" ? "游戏客服(GM)：" : gmReply);
        sb.Append(tmp);
    }
}
