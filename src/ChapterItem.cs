/*
 * A BaseItemAdapter for one chapter entry. It holds a ChapterModel, a list of machine id strings
 * and a ChapterItemCom panel, with methods for build and reward clicks, view refresh, selection
 * and disposal.
 */
using System.Collections.Generic;
using UnityEngine;
using PririTo;

public class ChapterItem : BaseItemAdapter
{
    public ChapterItemCom m_panel;

    private ChapterModel _chapterModel;

    private List<string> _unlockMachineIds;

    
    public override void Init(GameObject gameObject)
    {

    }


    /// <summary>
    /// 建造按钮点击
    /// </summary>
    private void BuildCB()
    { 


    }

    /// <summary>
    /// 点击领取
    /// </summary>
    private void GetReward()
    {
 
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    /// <param name="index"></param>
    /// <param name="param"></param>
    public override void UpdateView(int index, object param)
    {
       
    }

   

    public override void SetSelect(bool isSelect)
    {
   
    }

    public override void Dispose()
    {
 
    }
}
