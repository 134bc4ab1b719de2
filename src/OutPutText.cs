using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Reveals its text one step every 0.1 s. Rich-text tags found by GetAllRichTextIndex are written
/// in one step.
/// </summary>
public class OutPutText : Text
{
    private string fullText;
    private int index;
    private float lastUpdateTime;
    private float updateGap = 0.1f;
    Dictionary<int, string> dic = null;
    public bool isFinishTxtAnim;

    public override string text
    {
        get
        {
            return base.text;
        }
        set
        {
            // Tag positions are rebuilt on every assignment because FixedUpdate looks them up in
            // dic. The text shows from its start again.
            dic = GetAllRichTextIndex(value);
            fullText = value;
            index = 0;
            isFinishTxtAnim = false;
            base.text = "";
        }
    }

    public Dictionary<int, string> GetAllRichTextIndex(string t)
    {

        Dictionary<int, string> originDic = new Dictionary<int, string>();
        GetRichText(originDic, @"</?\ba[^abd][^><]*>", t, "</a>");
        GetRichText(originDic, @"</?\bb[^><]*>", t, "</b>");
        GetRichText(originDic, @"</?\bc[^><]*>", t, "</c>");
        GetRichText(originDic, @"</?\bi[^><]*>", t, "</i>");
        GetRichText(originDic, @"</?\bs[^><]*>", t, "</s>");

        return originDic;
    }

    void GetRichText(Dictionary<int, string> originDic, string pattern, string txt, string endStr)
    {
        Regex reg = new Regex(pattern);
        MatchCollection collection = reg.Matches(txt);
        foreach (Match item in collection)
        {
            // Keys are match start indices, so two matches at the same index would throw on Add.
            originDic.Add(item.Index, item.Value);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The text the view starts with is revealed as text assigned later is.
        text = base.text;
        lastUpdateTime = Time.time;
    }

    private void FixedUpdate()
    {
        // Gating on Time.time gives one step per 0.1 s whatever the FixedUpdate rate.
        if (Time.time - lastUpdateTime < updateGap)
        {
            return;
        }
        lastUpdateTime = Time.time;
        if (index >= fullText.Length)
        {
            isFinishTxtAnim = true;
            return;
        }
        char c = fullText[index];
        string s = c.ToString();
        if (dic.ContainsKey(index))
        {
            s = dic[index];
            index = index + s.Length - 1;
        }
        index++;
        base.text += s;
    }
    /// <summary>
    /// 强制结束动效
    /// </summary>
    public void FinishTxt()
    {
        // With index at the end, the next FixedUpdate only marks the animation finished.
        index = fullText.Length;
        base.text = fullText;
        isFinishTxtAnim = true;
    }
}
