using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using PririTo;
using DG.Tweening;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


/// <summary>
/// Plays three reward images like a slot reel. rewardImgList, progress and imgPos each need at
/// least three entries, because indices 0 to 2 are used directly.
/// </summary>
public class UIRollerAnimManager
{
    int id;
    public ePropId rewardId;
    int zeroIndex;
    public List<Image> rewardImgList;
    float[] progress;
    float originProgress;
    Vector3[] imgPos;
    Vector3 originScale;
    Vector3 targetScale;
    float offset;
    float duration;
    float time;
    bool canAutoStop;
    public bool canStopUpdatePos;
    public bool isReadyStop;
    Action cb;
    float space;
    float AniMoveSpeed;
    float speed;
    float delay;
    
    /// <summary>
    /// Both stop flags are cleared first so a reused instance does not stop at once because of a
    /// previous run.
    /// </summary>
    /// <summary>
    /// Reel id of three images that roll between originProgress (their lowest place, taken from
    /// the first) and offset, growing toward the middle as space sets; they rest where they stand.
    /// </summary>
    public UIRollerAnimManager(int id, List<Image> images, float offset, float space)
    {
        this.id = id;
        rewardImgList = images;
        this.offset = offset;
        this.space = space;
        progress = new float[images.Count];
        imgPos = images.ConvertAll(image => image.transform.localPosition).ToArray();
        originScale = images[0].transform.localScale;
        originProgress = images[0].transform.localPosition.y;
    }

    /// <summary>
    /// Stopped once the images went back to rest.
    /// </summary>
    public bool IsStop
    {
        get { return canStopUpdatePos; }
    }

    /// <summary>
    /// The reel shows its own one of the rewards.
    /// </summary>
    public void SetRewardId(List<ePropId> rewardIds)
    {
        rewardId = rewardIds[id];
    }

    public void SetAnim(float _duration,float _delay = 0, float _speed = 10)
    {
        canStopUpdatePos = false;
        isReadyStop = false;
        duration = _duration;
        delay = _delay;
        speed = _speed;
        
        Anim();
    }
    public void Anim()
    {
        
        // This schedules a position and scale step after delay seconds; each step schedules the
        // next until the reel is told to stop.
        SupportBehavior.inst.AddCbAfter(delay, () =>
        {
            FixedUpdateCB();
        });
        
    }
    void FixedUpdateCB()
    {
        rewardImgList[0].transform.localPosition = MovePosition(0);
        rewardImgList[1].transform.localPosition = MovePosition(1);
        rewardImgList[2].transform.localPosition = MovePosition(2);

        // Scales are set after all positions because MoveScale reads the progress values that
        // MovePosition has just stored.
        rewardImgList[0].transform.localScale = MoveScale(0);
        rewardImgList[1].transform.localScale = MoveScale(1);
        rewardImgList[2].transform.localScale = MoveScale(2);
        // When isReadyStop is set, each image tweens back to its rest position and scale over
        // duration minus 0.2 s. Keep duration above 0.2 so the tween length stays positive.
        if (isReadyStop)
        {
            rewardImgList[0].transform.DOLocalMove(imgPos[0], duration-0.2f);
            rewardImgList[0].transform.DOScale(originScale, duration - 0.2f);
            
            rewardImgList[1].transform.DOLocalMove(imgPos[1], duration-0.2f);
            rewardImgList[1].transform.DOScale(originScale, duration - 0.2f);

            rewardImgList[2].transform.DOLocalMove(imgPos[2], duration-0.2f);
            rewardImgList[2].transform.DOScale(originScale, duration - 0.2f);
            canStopUpdatePos = true;
        }
        else
        {
            Anim();
        }
    }

    async void Acceleration()
    {
        float RealTime = 0f;
        while (RealTime <= duration)
        {
            RealTime += 0.01f;
            await Task.Delay(10);
        }

        Vector3 tmp = new Vector3(0,AniMoveSpeed,0);
        time += Time.deltaTime;
        if (time <= speed*Time.deltaTime)
        {
            for (int i = 0; i < 3; i++)
            {
                rewardImgList[i].transform.position += tmp * Time.time;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                if (progress[i] < offset)
                {
                    rewardImgList[i].transform.position += tmp * Time.time;
                }
            }
        }
        

        
    }

    /// <summary>
    /// Returns the y the caller writes back, speed further on, with x and z forced to 0. After
    /// passing offset, the returned y is originProgress.
    /// </summary>
    Vector3 MovePosition(int i)
    {
        progress[i] = rewardImgList[i].transform.localPosition.y + speed;
        if (progress[i] > offset)
        {
            progress[i] = originProgress;
            rewardImgList[i].transform.localPosition += new Vector3(0,-1086,0);
        }

        return new Vector3(0, progress[i], 0);
    }
    
    /// <summary>
    /// delta is half the travel between originProgress and offset, and the distance is the
    /// image's from the middle of that travel. Distances are clamped to delta, so the scale runs
    /// from 1 (far) up to 1 + 1/space (at distance 0). Example: delta 500, distance 250, space 2
    /// gives 0.5 / 2 + 1 = 1.25.
    /// </summary>
    Vector3 MoveScale(int i)
    {
        var delta = Mathf.Abs(originProgress - offset) / 2;
        var origin = Mathf.Abs(progress[i] - (delta+originProgress));
        if (origin >= delta)
        {
            origin = delta;
        }
        var targetScale = (1 - origin / delta) /space+1f;

        return new Vector3(targetScale, targetScale, targetScale);
    }
    /// <summary>
    /// Destroys the image GameObjects themselves, so the list holds destroyed objects afterwards.
    /// </summary>
    public void Dispose()
    {
        foreach (var item in rewardImgList)
        {
            GameObject.Destroy(item.gameObject);
        
        }
    }
}

/// <summary>
/// Each material is created once and shared by every image it is assigned to, so changing a
/// property on it affects all of them.
/// </summary>
public static class UIShader
{
    private static Material _grayMat;
    private static Material _vagueMat;

    private static Material GetGrayMat()
    {
        if (_grayMat == null)
        {
            var shader = Mgr.assetMgr.LoadFromResource<Shader>(eAssetType.Prefab, "Shaders/UISpriteGray");
            // Nothing is cached when the shader fails to load, so the next call tries the load
            // again and the image keeps the default UI material.
            if (shader == null)
            {
                return null;
            }

            _grayMat = new Material(shader);
        }

        return _grayMat;
    }

    private static Material GetVagueMat()
    {
  
        if (_vagueMat == null)
        {
            var shader = Mgr.assetMgr.LoadFromResource<Shader>(eAssetType.Prefab, "Shaders/UISpriteBlur");
            if (shader == null)
            {
                return null;
            }

            _vagueMat = new Material(shader);
        }

        return _vagueMat;
    }

    public static void SetUIGray(Image img)
    {
        img.material = GetGrayMat();
    }

    public static void SetUIVague(Image img)
    {
        img.material = GetVagueMat();
    }

    /// <summary>
    /// A null material makes the Image fall back to its default UI material.
    /// </summary>
    public static void Recovery(Image img)
    {
        img.material = null;
    }
}

public class WorkShopPanel : UIObject
{
	public WorkShopPanelCom m_panel;

	private float _time;

	private List<WorkShopItemModel> _disModels;

	private List<WorkShopItemModel> _NomarlModels;

	private WorkShopMenu DiscountNode;

	private WorkShopMenu NomarlNode;

	private CostRes _cost;

	public override void Init()
	{
	}

	private void InitView()
	{
	}

	private void InitEvent()
	{
	}

	private void GemRefresh()
	{
	}

	private void UpdateView()
	{
	}

	private void RefreshUI(object[] param)
	{
	}

	private void CloseUI()
	{
	}

	private void Refresh()
	{
	}

	private void UpdateTime()
	{
	}

	private void Update()
	{
	}

	private void DestoryEvent()
	{
	}

	/// <summary>
	/// Declared async void, so callers cannot await it and exceptions it throws do not reach them.
	/// </summary>
	private async void InspectGuide(object[] param = null)
	{
	}

	public override void Close()
	{
	}

	public WorkShopPanel()
	{
	}
}
