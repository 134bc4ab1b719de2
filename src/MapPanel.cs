/*
 * Map screen UI object. On Init it registers its events, fetches the MapPanelCom view from its
 * GameObject, and loads every ChapterModel config entry. It initializes each chapter before
 * building the view.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPanel : PririTo.UIObject
{

    public MapPanelCom m_panel;
    List<ChapterModel> _chapterModels;

    int _jumpToIndex;

    public override void Init()
    {
        base.Init();

        InitEvent();

        m_panel = gameObject.GetMonoBehaviour<MapPanelCom>();

        // Every chapter model runs InitData in the loop below before InitView is called, so the
        // view is built only from initialized data.
        _chapterModels = ConfigObjectUtils.GetAllData<ChapterModel>();

        foreach (var item in _chapterModels)
        {
            item.InitData();
        }

        // -1 is the same value OpenMap uses by default when no chapter index is given.
        InitView(-1);
    }

    /// <summary>
    /// Open MapPanel
    /// </summary>
    /// <param name="index">The index of the chapter to jump to</param>
    public static void OpenMap(int index = -1)
    {
    }

    public void InitView(int index)
    {
    }

    void UpdateChapter()
    {
    }

    void UpdateIndex(bool needTween)
    {
    }

    async void JumpTo(int index, bool needTween = true)
    {

    }

    void InitEvent()
    {
    }

    void DestoryEvent()
    {
    }

    void RefreshMapPanel(object[] args)
    {
    }

    void OnClickCloseBtn()
    {
    }

    public override void Close()
    {
        base.Close();
    }

    async void InspectGuide()
    {
    }
}
