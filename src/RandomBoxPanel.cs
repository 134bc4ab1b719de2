/*
 * Drives a spinning item box. OpenUI creates the panel and stores the items and start index, and
 * Init, run once the view loads, wires the spin button and list callbacks and shows those items.
 * Each spin refills m_list with freshly rolled items, plays a spin tween and stops the scroll at
 * the SwapTimes position. When the list adapter reports the scroll is over, OnScrollOver resets
 * SwapTimes, replays the light and confetti, and opens ChestOpenPanel with the rolled items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PririTo;

public class RandomBoxPanel : UIObject
{
    public RandomBoxPanelCom m_panel;

    /// <summary>
    /// As many as the box shows: InitView sets it from its items.
    /// </summary>
    public int MinItemCount;
    // 交换次数
    private int SwapTimes = 0;
    // 道具列表
    private List<WorkShopItemModel> m_list = new List<WorkShopItemModel>();

    private string _itemName;

    // What OpenUI was given, shown once the view stands.
    private List<WorkShopItemModel> _items;
    private int _index;

    public RandomBoxPanel() : base()
    {

    }

    public override void Init()
    {
        base.Init();
        m_panel = _myGameObject.GetComponent<RandomBoxPanelCom>();
        m_panel.SpinBtn.onClick.AddListener(() =>
        {
            AppEntry.Evt.FireEvent(Events.OnSpinSound);
            OnClickSpinFirst();
        });
        m_panel.listAdapter.OnItemClick += OnChangeTitleName;
        m_panel.listAdapter.ScrollOver = OnScrollOver;
        // InitView runs here because it needs m_panel, which exists only after the GetComponent
        // above; _items and _index were set by OpenUI.
        InitView(_items, _index);
    }

    /// <summary>
    /// Every call opens a new panel; index must be a valid position in items. The view loads on a
    /// later frame and Init shows the items then.
    /// </summary>
    public static void OpenUI(List<WorkShopItemModel> items, int index)
    {
        RandomBoxPanel r = Mgr.uiMgr.Add<RandomBoxPanel>();
        r._items = items;
        r._index = index;
    }

    public void InitView(List<WorkShopItemModel> items, int index)
    {
        _itemName = items[index].ItemType.ToString();
        // The box rolls as many items as it shows, and a tap before the first spin picks one of
        // these.
        MinItemCount = items.Count;
        // Copied because OnClickSpinFirst clears m_list, which would otherwise empty the caller's
        // list.
        m_list = new List<WorkShopItemModel>(items);
        // Cells left from an earlier InitView are disposed before the grid is rebuilt.
        if (m_panel.listAdapter.datas.Count > 0)
        {
            m_panel.listAdapter.Dispose();
        }
        GameExtension.SetActive(m_panel.SpinBtn.gameObject, true);
        m_panel.listAdapter.SetShrinkDistance();
        m_panel.listAdapter.SetGridColsAndRows(1, items.Count);
        m_panel.listAdapter.spacing = new Vector2(0f, 0f);
        m_panel.listAdapter.SetData(items);
        m_panel.listAdapter.GoToPage(index);
        UITools.SetImageSprite(m_panel.DiamondImg, UITools.CustomPath + "Diamond.png");
        UITools.SetImageSprite(m_panel.Diamond1Img, UITools.CustomPath + "Diamond.png");
        UITools.SetImageSprite(m_panel.Diamond2Img, UITools.CustomPath + "Diamond.png");
        UITools.SetImageSprite(m_panel.Diamond3Img, UITools.CustomPath + "Diamond.png");
        UITools.SetImageSprite(m_panel.Diamond4Img, UITools.CustomPath + "Diamond.png");
    }

    private void OnClickSpinFirst()
    {
        Mgr.uiMgr.Close<RandomBoxSelectChoice>();
        if (SwapTimes <= 0)
        {
            // The scroll effect is set up only while SwapTimes is zero or less, that is, on the
            // first spin after opening or after OnScrollOver resets it.
            new ScrollEffectUtil(m_panel.listScroll, m_panel.ScrollLimiterRectLygp, m_panel.listAdapter).Initialize();
        }
        m_panel.ContentLygp.padding.left = 185;
        // m_list empties here, so the first pass of the loop below takes the fixed-weight branch
        // and every later pass takes the other one.
        m_list.Clear();

        Mgr.uiMgr.Close<RandomBoxSelectChoice>();
        GameExtension.SetActive(m_panel.SpinBtn.gameObject, false);
        m_panel.LightImg.transform.DOKill();
        m_panel.LightImg.transform.localPosition = new Vector3(-960f, 0f, 0f);
        m_panel.ConfettiBlastRainbow.gameObject.SetActive(false);

        // Quality weights for the first rolled item, one per index that the result is cast to;
        // they sum to 100.
        int[] itemQuality = new int[5] { 37, 30, 20, 10, 3 };
        for (int i = 0; i < MinItemCount; i++)
        {
            var r = new WorkShopItemModel();
            if (m_list.Count == 0)
            {
                // Random.Range with int arguments excludes its upper bound, hence the + 1 so
                // LittleRed can be drawn; Num likewise falls in 2 to 4.
                r.ItemType = (ItemType)UnityEngine.Random.Range((int)ItemType.LittleBlue, (int)ItemType.LittleRed + 1);
                r.Quality = (ItemQuality)UITools.GetProbability(itemQuality);// 随机品质
                r.Num = UnityEngine.Random.Range(2, 5);
            }
            else
            {
                // r is new here, so r.Quality is ItemQuality's default value. minQuality adds
                // rarity to it and caps the sum at Red before the quality is rolled from the array
                // built for it.
                var rarity = (int)ItemQuality.Red - AuxUtil.Rarity.Random((int)ItemQuality.White, (int)ItemQuality.Red);
                var minQuality = r.Quality + rarity > ItemQuality.Red ? ItemQuality.Red : r.Quality + rarity;
                r.ItemType = (ItemType)UnityEngine.Random.Range((int)ItemType.LittleBlue, (int)ItemType.LittleRed + 1);
                r.Quality = (ItemQuality)UITools.GetProbability(ProbabilityHelper.GetArray(minQuality));// 随机品质
                r.Num = UnityEngine.Random.Range(2, 5);
            }
            m_list.Add(r);
        }
        // The list shows the rolled items, which the spin turns and a tap or the stop picks by index.
        m_panel.listAdapter.SetData(m_list);

        // The sequence plays the SpinWheel tween, waits 1 second, then plays the stop tween. The
        // spin button, hidden above, returns only when all three finish, so a new spin cannot
        // start mid-animation.
        var t = CommonFunction.SpinWheel(m_list, 2f);
        Sequence spinSequence = DOTween.Sequence();
        spinSequence.Append(t);
        spinSequence.AppendInterval(1f);
        // The old SwapTimes is used and then incremented, clamped to the last item. With 5 items,
        // spins stop at 0, 1, 2, 3, 4; the stop at the last ends the scroll, which starts it over.
        spinSequence.Append(m_panel.listScroll.BreakAtIndex(Mathf.Clamp(SwapTimes++, 0, m_list.Count - 1)));
        spinSequence.OnComplete(() =>
        {
            GameExtension.SetActive(m_panel.SpinBtn.gameObject, true);
        });
    }

    private void OnChangeTitleName(int oldIndex, int newIndex)
    {
        // newIndex indexes m_list, which holds the given items before the first spin and the
        // rolled items after it.
        _itemName = m_list[newIndex].ItemType.ToString();

        Mgr.audioMgr.PlaySound("41", 1f);
        m_panel.listAdapter.ItemClick().Set(0, m_list[newIndex].ItemType, -1);
        Mgr.uiMgr.Close<WorkItemDetailPanel>();

        m_panel.listScroll.BreakAtIndex(newIndex);
    }

    private void RandomSwap()
    {
        GameExtension.SetActive(m_panel.SpinBtn.gameObject, false);
    }

    private void OnScrollOver()
    {
        // Padding and SwapTimes both go back to 0, undoing what a spin set, so the next spin
        // starts as the first did.
        m_panel.ContentLygp.padding.left = 0;
        SwapTimes = 0;
        new ScrollEffectUtil(m_panel.listScroll, m_panel.ScrollLimiterRectLygp, m_panel.listAdapter).Initialize();
        m_panel.LightImg.transform.DOKill();
        m_panel.LightImg.transform.localPosition = new Vector3(-960f, 0f, 0f);
        m_panel.ConfettiBlastRainbow.gameObject.SetActive(true);
        GameExtension.SetActive(m_panel.SpinBtn.gameObject, true);
        // The light was killed and moved back to -960 just above, so this half-second slide to 960
        // always starts from the same point.
        m_panel.LightImg.transform.DOLocalMove(new Vector3(960f, 0f, 0f), 0.5f, false);

        List<ItemModel> list = new List<ItemModel>();
        for (int i = 0; i < m_list.Count; i++)
        {
            var model = ItemInfo.GetModelByType(m_list[i].ItemType);
            model.Num = m_list[i].Num;
            model.Quality = m_list[i].Quality;
            list.Add(model);
        }
        Mgr.uiMgr.Add<ChestOpenPanel>().itemModels = list;
    }

    private void OnClickSpinTwice()
    {
        Mgr.uiMgr.Close<RandomBoxSelectChoice>();
    }

    private void InspectGuide()
    {
        // The PlayerPrefs key persists across sessions, so the tips panel is added at most once on
        // a device.
        if (!PlayerPrefs.HasKey("InspectGuide"))
        {
            Mgr.uiMgr.Add<TipsOnThePanel>();
            PlayerPrefs.SetInt("InspectGuide", 1);
        }
    }

    public override void Close()
    {
        AppEntry.Evt.FireEvent(Events.OpenGuideMsg, -1);
        base.Close();
    }
}
