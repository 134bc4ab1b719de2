using System.Collections.Generic;
using DG.Tweening;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;

public class HarvesterCom : BaseCarCom
{
	public HarvesterModel harvesterModel;

	/// <summary>
	/// The @ is not part of the name, so Unity serializes this as "field"; renaming it loses values
	/// set in the inspector.
	/// </summary>
	public PotatoFieldCom @field;

	public int currentLineId;

	public bool isOnPotatoLine;

	public AnimCom anim;

	public const float NORMAL_SPEED = 1f;

	public CurvySpline harvestSpline;

	public TransportTruckCom currentTruck;

	public List<TextureOffsetAnim> runTextureAnims;

	public List<ParticleSystem> runEffs;

	public List<DOTweenAnimation> runDoTweens;

	private Vector3 normalColliderSize;

	private Vector3 turningColliderSize;

	private bool isMoving;

	private const float ACC_SPEED = 2f;

	/// <summary>
	/// The part of a potato harvested so far.
	/// </summary>
	private float harvested;

	private void Start()
	{
	}

	public void PlayAnim(bool play)
	{
	}

	public void PlayDoTween(bool play)
	{
	}

	public void PlayEff(bool play)
	{
	}

	/// <summary>
	/// Overrides BaseCarCom.Update, and Unity calls this override each frame, so the base Update
	/// runs only if called from here. The harvester harvests its field: its load rises to the most
	/// it holds over its row's fillSec.
	/// </summary>
	protected override void Update()
	{
		if (harvesterModel == null)
		{
			return;
		}
		harvested += harvesterModel.maxPotatoNum * Time.deltaTime / Mgr.protoMgr.GetData().m_HarvesterData.Find(d => d.Id == idx).fillSec;
		int whole = (int)harvested;
		harvested -= whole;
		harvesterModel.currentPotatoNum = Mathf.Min(harvesterModel.maxPotatoNum, harvesterModel.currentPotatoNum + whole);
	}

	public void OnFinishLoad()
	{
	}

	public void StartHarvest()
	{
	}

	public void StopHarvest()
	{
	}

	private void RealStop()
	{
	}

	public override float GetNormalSpeed()
	{
		return 0f;
	}

	public void Init(HarvesterModel hm, PotatoFieldCom pf)
	{
		harvesterModel = hm;
		@field = pf;
	}

	public override void OnReachPoint(int id)
	{
	}

	public int idx
	{
		get { return harvesterModel.id; }
	}

	/// <summary>
	/// The harvester tips its potatoes into the truck that came for it; they leave it.
	/// </summary>
	public void UnloadPotato()
	{
		currentTruck.model.currentPotatoNum += harvesterModel.currentPotatoNum;
		harvesterModel.currentPotatoNum = 0;
	}

	public void CurrentLineReborn(int lineId)
	{
	}

	public void NextLineReady(int lineId)
	{
	}

	public int GetNextLineId()
	{
		return 0;
	}

	public int GetCurrentLineId()
	{
		return 0;
	}

	public bool IsOnPotatoLine()
	{
		return false;
	}

	public override void OnClick()
	{
	}

	protected override void OnDestroy()
	{
	}
}
