/*
 * Drives one production machine in the scene. Init binds a MachineModel, gathers the child meshes,
 * registers for global events, builds a speed manager and applies the unlock state. Each mesh is
 * hooked back to this machine, which plays its start sound and, on the mesh's product event, puts
 * the output item onto the out pile. Update pushes the speed manager's speed and duration to every
 * mesh each frame, except while a timed boost from SetAcc runs. When a mesh finishes and destroys
 * itself, OnCurrentMachineDestroy clones it in place so the machine can work again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MachineCom : BaseObjectCom
{
	/// <summary>
	/// The model is set here, and RefreshUnlock and InitSpeed read it, so they run after it.
	/// </summary>
	public virtual void Init(MachineModel m, bool canUnlock)
	{
		this.model = m;
		this.canUnlockInThisChapter = canUnlock;
		// InitMesh has to come before RefreshUnlock, which hands the unlock flag to the meshes
		// gathered here.
		this.InitMesh();
		this.InitEvts();
		this.InitSpeed();
		this.RefreshUnlock();
	}

	private void InitMesh()
	{
		// The list is cleared, not created, so it must already exist; the Add below throws on
		// null. A second Init rebuilds it from the current children.
		if (this.machineMeshs != null)
		{
			this.machineMeshs.Clear();
		}
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			// Only direct children are scanned; a mesh nested deeper is not picked up.
			if (child.gameObject.GetComponent<BaseMachineCom>() != null)
			{
				BaseMachineCom mesh = child.gameObject.GetComponent<BaseMachineCom>();
				this.HookMesh(mesh);
				this.machineMeshs.Add(mesh);
			}
		}
		if (this.machineMeshs.Count > 0)
		{
			this.ActiveMesh(0);
		}
		// Read from this GameObject itself, replacing any value set before. If there is none it is
		// null, which CreateProduct allows for.
		this.outPile = base.GetComponent<BasePileCom>();
	}

	/// <summary>
	/// Each mesh reports to this machine: its start sound and its products.
	/// </summary>
	private void HookMesh(BaseMachineCom mesh)
	{
		mesh.parentCom = this;
		mesh.onStartPlayAnimCb = this.OnStartPlayAnim;
		mesh.onCreateProductCb = this.OnCreateProduct;
	}

	public int GetId()
	{
		return this.model.id;
	}

	public bool IsWorking()
	{
		// Means a worker is assigned, not that a mesh is mid-cycle; BaseMachineCom.IsWorking
		// answers that.
		return this.worker != null;
	}

	public void CameraFocusSelf()
	{
		Managers.camera.camCom.SetFollowTarget(this.CollisionsCom);
	}

	public void InitEvts()
	{
		// Init and the chapter both call this: what is already registered goes first, so each
		// handler is registered once. Each registration is paired with a removal in OnDestroy, so
		// keep the two lists in step.
		this.DestroyEvts();
		AppEntry.Evt.AddListener(Events.OnCanSpeedEvolve, new Action<object[]>(this.OnCanSpeedEvolve));
		AppEntry.Evt.AddListener(Events.OnMachineSpeedLvChange, new Action<object[]>(this.OnMachineSpeedLvChange));
		AppEntry.Evt.AddListener(Events.OnMachineLvChange, new Action<object[]>(this.OnMachineLvChange));
		AppEntry.Evt.AddListener(Events.OnUnlockManager, new Action<object[]>(this.OnUnlockManager));
		AppEntry.Evt.AddListener(Events.UpdateBuffInfo, new Action<object[]>(this.UpdateBuffInfo));
		AppEntry.Evt.AddListener(Events.OnMachineUnlocked, new Action<object[]>(this.OnMachineUnlocked));
	}

	private void OnDestroy()
	{
		AppEntry.Evt.RemoveListener(Events.OnCanSpeedEvolve, new Action<object[]>(this.OnCanSpeedEvolve));
		AppEntry.Evt.RemoveListener(Events.OnMachineSpeedLvChange, new Action<object[]>(this.OnMachineSpeedLvChange));
		AppEntry.Evt.RemoveListener(Events.OnMachineLvChange, new Action<object[]>(this.OnMachineLvChange));
		AppEntry.Evt.RemoveListener(Events.OnUnlockManager, new Action<object[]>(this.OnUnlockManager));
		AppEntry.Evt.RemoveListener(Events.UpdateBuffInfo, new Action<object[]>(this.UpdateBuffInfo));
		AppEntry.Evt.RemoveListener(Events.OnMachineUnlocked, new Action<object[]>(this.OnMachineUnlocked));
	}

	public void DestroyEvts()
	{
		this.OnDestroy();
	}

	/// <summary>
	/// Locks or unlocks the machine in its save and refreshes its look.
	/// </summary>
	public void Lock(bool isLock)
	{
		this.model.info.isUnlocked = !isLock;
		this.RefreshUnlock();
	}

	/// <summary>
	/// Shows the mesh of machine m (machine 1 has the first mesh; past the last, the last).
	/// </summary>
	public void ChangeMachine(int m)
	{
		if (this.machineMeshs.Count > 0)
		{
			// Examples: m = 1 gives index 0; m = 5 with three meshes gives index 2; m = 0 or below
			// also gives 0.
			this.ActiveMesh(Mathf.Clamp(m - 1, 0, this.machineMeshs.Count - 1));
		}
	}

	private void OnCanSpeedEvolve(object[] param)
	{
		this.canspeedEvolve = true;
	}

	private void OnMachineSpeedLvChange(object[] args)
	{
		// args[0] must be a MachineModel, or the cast throws. Only the machine with the same id
		// reacts.
		MachineModel machineModel = (MachineModel)args[0];
		if (machineModel.id == this.GetId())
		{
			this.PlaySpeedEvolveEff();
			this.UpdateClassifications();
		}
	}

	public void PlayUpgradeEff()
	{
		this.upgradeEff.Play();
		Mgr.audioMgr.PlaySound("112", 1f);
		if (this.unlockEff != null && !this.unlockEff.isPlaying)
		{
			this.unlockEff.Play();
		}
	}

	public void PlaySpeedEvolveEff()
	{
		// Level 1 plays nothing; the effect and sound start from speed level 2.
		if (this.model.speedLv > 1)
		{
			this.speedEvolveEff.Play();
			Mgr.audioMgr.PlaySound("113", 1f);
		}
	}

	private void OnMachineLvChange(object[] args)
	{
		MachineModel machineModel = (MachineModel)args[0];
		if (machineModel.id == this.GetId())
		{
			this.PlayUpgradeEff();
			this.UpdateClassifications();
		}
	}

	private void OnUnlockManager(object[] args)
	{
		ManagerModel manager = (ManagerModel)args[0];
		// args[1] must be a boxed bool, or the unboxing throws.
		bool refresh = (bool)args[1];
		this.CheckIfUnlockManagerByManagerModel(manager);
		if (refresh)
		{
			this.UpdateClassifications();
		}
	}

	private void UpdateBuffInfo(object[] args)
	{
		this.InitSpeed();
		this.UpdateClassifications();
	}

	private void OnMachineUnlocked(object[] args)
	{
		// args[0] must be a boxed int.
		int machineId = (int)args[0];
		if (machineId == this.GetId())
		{
			this.PlayUnlockEff();
			this.UpdateUnlockSignal(false);
		}
		// Runs on every unlock event, whatever the id. A manager machine copies the first manager
		// of the machine named by managerId into its own list, so that machine's managers list
		// must not be empty.
		if (this.model.isManagerMachine)
		{
			MachineModel machine = DataStatic.FindMachineById(this.model.managerId);
			if (machine != null)
			{
				this.CheckIfUnlockManagerByManagerModel(machine.managers[0]);
				this.UpdateClassifications();
			}
		}
	}

	private void SetChildMachineType()
	{
		for (int i = 0; i < this.machineMeshs.Count; i++)
		{
			this.machineMeshs[i].SetMachineType(this.machineType);
		}
	}

	private void RefreshManager()
	{
		SoLogger.Log("update manager");
		for (int i = 0; i < this.model.managers.Count; i++)
		{
			// Each manager gets its own clone of managerCom under this machine, shifted 2 units
			// along -x per index. For example, the third (i = 2) sits 4 units left of the prefab's
			// local x.
			BasePotatoManagerCom basePotatoManagerCom = UnityEngine.Object.Instantiate<BasePotatoManagerCom>(this.managerCom, base.transform);
			basePotatoManagerCom.Reset();
			basePotatoManagerCom.SetData(this.model, this.model.managers[i]);
			basePotatoManagerCom.transform.localPosition = new Vector3(basePotatoManagerCom.transform.localPosition.x + i * -2, basePotatoManagerCom.transform.localPosition.y, basePotatoManagerCom.transform.localPosition.z);
			basePotatoManagerCom.InitBySaving();
		}
	}

	private void CheckIfUnlockManagerByManagerModel(ManagerModel manager)
	{
		if (this.model.managers == null)
		{
			return;
		}
		for (int i = 0; i < this.model.managers.Count; i++)
		{
			// The first manager with a matching id is updated. An id that is not in the list
			// changes nothing.
			if (this.model.managers[i].id == manager.id)
			{
				this.model.managers[i].Update(manager);
				break;
			}
		}
	}

	public void InitSpeed()
	{
		// A new manager is built on each call with the current canspeedEvolve flag, so
		// OnCanSpeedEvolve takes effect only on the next InitSpeed: from Init, UpdateBuffInfo or
		// the end of a boost.
		this.speedMgr = new MachineSpeedManager(this.GetId());
		this.speedMgr.Init(this.GetId(), this.canspeedEvolve, this.model.isManagerMachine);
	}

	public void SetAcc(float spd, float dur)
	{
		this.accDuration = dur;
		this.startAccTime = Time.time;
		this.isAccing = true;
		SoLogger.Log("on set acc:" + dur, "acc");
		// A duration of 1 makes each mesh's work loop end after one millisecond (see GetProgress).
		// While isAccing is set, Update stops overwriting these values.
		this.SetMachineMeshAnimSpeed(spd);
		this.SetMachineMeshAnimDuration(1f);
		this.accEff.gameObject.SetActive(true);
		if (this.defEffContrainer != null)
		{
			this.defEffContrainer.SetActive(false);
		}
	}

	private void SetMachineMeshAnimDuration(float dur)
	{
		for (int i = 0; i < this.machineMeshs.Count; i++)
		{
			this.machineMeshs[i].SetAnimDuration(dur);
		}
	}

	private void SetMachineMeshAnimSpeed(float spd)
	{
		for (int i = 0; i < this.machineMeshs.Count; i++)
		{
			this.machineMeshs[i].SetAnimSpeed(spd);
		}
	}

	protected override void Update()
	{
		if (this.isWarpOutAnimPlaying)
		{
			// Each flag clears once DOTween reports no running tween with that id.
			this.isWarpOutAnimPlaying = !DOTween.IsTweening("TRANS_COM_WARP_OUT_FLYUP", true);
		}
		if (this.isWarpInAnimPlaying)
		{
			this.isWarpInAnimPlaying = !DOTween.IsTweening("TRANS_COM_WARP_IN_FLYUP", true);
		}
		// Nothing about speed happens before InitSpeed has run.
		if (this.speedMgr == null)
		{
			return;
		}
		// At the end of the boost the speed manager is rebuilt. If it is ready at once, the block
		// below restores normal speed in the same frame.
		if (this.isAccing && Time.time - this.startAccTime >= this.accDuration)
		{
			this.accEff.gameObject.SetActive(false);
			if (this.defEffContrainer != null)
			{
				this.defEffContrainer.SetActive(true);
			}
			this.InitSpeed();
			this.isAccing = false;
		}
		// Overwritten every frame, so speed or duration set on a mesh elsewhere lasts at most one
		// frame while not boosting.
		if (this.speedMgr.isInited && !this.isAccing)
		{
			this.SetMachineMeshAnimSpeed(this.speedMgr.speed);
			this.SetMachineMeshAnimDuration(this.speedMgr.animDuration);
		}
	}

	public BaseMachineCom GetCurrentMesh()
	{
		return this.currentMesh;
	}

	public void RefreshUnlock()
	{
		// The machine needs its config row and the saved unlock.
		if (this.model.GetLvTemplate() != null && this.model.unlocked)
		{
			this.hasUnlocked = true;
			this.SetChildMachineType();
		}
		else
		{
			this.hasUnlocked = false;
		}
		// A locked machine's meshes take no input.
		for (int i = 0; i < this.machineMeshs.Count; i++)
		{
			this.machineMeshs[i].SetUnlock(this.hasUnlocked);
		}
		this.UpdateClassifications();
		// Managers are spawned only for manager machines, and only when managerCom is set and has
		// no children.
		if (this.model.isManagerMachine && this.managerCom != null && this.managerCom.transform.childCount == 0)
		{
			this.RefreshManager();
		}
		this.UpdateUnlockSignal(this.canUnlockInThisChapter);
	}

	private void UpdateClassifications()
	{
	}

	private bool PrevHasUnlocked()
	{
		// The first machine counts as having no unlocked predecessor. Otherwise the line of
		// currentLineDay must be in the scene, or line is null here.
		if (this.model.sibilingIndexInCurrntWorking == 0)
		{
			return false;
		}
		LineCom line = Managers.level.GetLineById(this.model.currentLineDay);
		return line.machines[this.model.siblingIndex - 1].model.unlocked;
	}

	/// <summary>
	/// Shows mesh index alone and makes it the current one.
	/// </summary>
	public virtual void ActiveMesh(int index)
	{
		for (int i = 0; i < this.machineMeshs.Count; i++)
		{
			// index must be in range; if it is not, every mesh has already been hidden when the
			// indexer below throws.
			this.machineMeshs[i].gameObject.SetActive(i == index);
		}
		this.currentMesh = this.machineMeshs[index];
	}

	/// <summary>
	/// A product of the item leaves the machine onto its out pile.
	/// </summary>
	private void CreateProduct(int itemId)
	{
		if (this.outPile != null)
		{
			// The item id is cast to ePropId, and one item enters the pile from the machine's
			// position.
			this.outPile.SetReceiveResNum((ePropId)itemId);
			this.outPile.Receive(1, base.transform.position);
		}
	}

	/// <summary>
	/// The current mesh has finished and goes: a fresh one like it, idle, takes its place and shows,
	/// so the machine keeps the look ChangeMachine chose; the out piles that fed the old one feed it.
	/// </summary>
	public void OnCurrentMachineDestroy()
	{
		// The clone copies the old mesh as it is now, mid-exit with isWorking true and a clip
		// running, hence the resets below. Unity does not serialize Action fields, and isUnlocked
		// is private, so HookMesh and SetUnlock restore both.
		int index = this.machineMeshs.IndexOf(this.currentMesh);
		BaseMachineCom fresh = UnityEngine.Object.Instantiate<BaseMachineCom>(this.currentMesh, base.transform);
		fresh.isWorking = false;
		fresh.anim.Stop();
		this.HookMesh(fresh);
		fresh.SetUnlock(this.hasUnlocked);
		// Searches the whole scene for active out piles each time a mesh finishes.
		foreach (OutPileCom pile in UnityEngine.Object.FindObjectsOfType<OutPileCom>())
		{
			if (pile.target == this.currentMesh)
			{
				pile.target = fresh;
			}
		}
		// Reusing the same index keeps ChangeMachine's numbering valid.
		this.machineMeshs[index] = fresh;
		this.ActiveMesh(index);
	}

	/// <summary>
	/// The machine drops a diamond: one gem to the player.
	/// </summary>
	public void CreateFortune()
	{
		DataStatic.player.playerInfo.SetGem(DataStatic.player.playerInfo.GetGem() + 1);
	}

	public void PlayUnlockEff()
	{
		if (this.unlockEff != null)
		{
			this.unlockEff.Play();
		}
	}

	private void OnCreateProduct(BaseMachineCom m)
	{
		SoLogger.Log("Create product");
		// The current mesh's model is this machine's model, so the row is found by this machine's
		// lvTableId. A matching row must exist, because Find returns null and the field read would
		// throw.
		int itemId = Mgr.protoMgr.GetData().m_MachineData.Find(d => d.Id == this.GetCurrentMesh().model.lvTableId).OutPropType;
		this.CreateProduct(itemId);
	}

	private void OnStartPlayAnim()
	{
		// No start sound plays during warp-in. Each listed type has a sound id, some shared; types
		// not listed play nothing.
		if (!this.isWarpInAnimPlaying)
		{
			if (this.machineType == eMachineType.Cut)
			{
				Mgr.audioMgr.PlaySound("89", 1f);
				return;
			}
			if (this.machineType == eMachineType.Foundry)
			{
				Mgr.audioMgr.PlaySound("92", 1f);
				return;
			}
			if (this.machineType == eMachineType.Draffing)
			{
				Mgr.audioMgr.PlaySound("93", 1f);
				return;
			}
			if (this.machineType == eMachineType.Shaping)
			{
				Mgr.audioMgr.PlaySound("94", 1f);
				return;
			}
			if (this.machineType == eMachineType.Form)
			{
				Mgr.audioMgr.PlaySound("95", 1f);
				return;
			}
			if (this.machineType == eMachineType.Pack)
			{
				Mgr.audioMgr.PlaySound("96", 1f);
				return;
			}
			if (this.machineType == eMachineType.Chips)
			{
				Mgr.audioMgr.PlaySound("97", 1f);
				return;
			}
			if (this.machineType == eMachineType.Fry)
			{
				Mgr.audioMgr.PlaySound("98", 1f);
				return;
			}
			if (this.machineType == eMachineType.Spice)
			{
				Mgr.audioMgr.PlaySound("99", 1f);
				return;
			}
			if (this.machineType == eMachineType.Dip)
			{
				Mgr.audioMgr.PlaySound("100", 1f);
				return;
			}
			if (this.machineType == eMachineType.Boil)
			{
				Mgr.audioMgr.PlaySound("99", 1f);
				return;
			}
			if (this.machineType == eMachineType.Pure)
			{
				Mgr.audioMgr.PlaySound("97", 1f);
				return;
			}
			if (this.machineType == eMachineType.Wash)
			{
				Mgr.audioMgr.PlaySound("94", 1f);
			}
		}
	}

	private void DestroyProgressBubble()
	{
		if (this.progressBubbleCom != null)
		{
			this.progressBubbleCom.CollisionsCom.Release();
			UnityEngine.Object.Destroy(this.progressBubbleCom.gameObject);
			this.progressBubbleCom = null;
		}
	}

	private float GetAnimProgress()
	{
		// Same millisecond scale as BaseMachineCom.GetProgress, measured from startTime over the
		// current mesh's duration.
		return (Time.time - this.startTime) * 1000f / this.GetFullDuration();
	}

	private float GetFullDuration()
	{
		return this.GetCurrentMesh().model.duration;
	}

	private void UpdateUnlockSignal(bool canUnLockChapter)
	{
		if (this.hasUnlocked)
		{
			this.unlockSignal.SetActive(false);
		}
		else if (canUnLockChapter)
		{
			if (Managers.gameDaily.playagain)
			{
				this.unlockSignal.SetActive(false);
			}
			else
			{
				this.unlockSignal.SetActive(DataStatic.currentTaskType == eGameTaskType.ChainsawTask);
			}
		}
		else
		{
			this.unlockSignal.SetActive(false);
		}
		this.unlockSignal.SetActive(false);
	}

	public override void OnClick()
	{
		SoLogger.Log("[ClickMachine]click:", "QTF");
		// Each prompt shows once per device; the PlayerPrefs flag is set right after it shows.
		if (this.machineType == eMachineType.Wash && PlayerPrefs.GetString("clickWash") != "OK")
		{
			PromptPopPanel.ShowStr(Mgr.localizationMgr.GetStr("nct_gx_3_20_click_Washing"));
			PlayerPrefs.SetString("clickWash", "OK");
		}
		if (this.machineType == eMachineType.Foundry && PlayerPrefs.GetString("click_Foundry2") != "OK")
		{
			PromptPopPanel.ShowStr(Mgr.localizationMgr.GetStr("nct_gx_3_20_click_Foundry"));
			PlayerPrefs.SetString("click_Foundry2", "OK");
		}
		// This path returns early, so the Cut machine's frame-sync event fires only when playagain
		// is off.
		if (Managers.gameDaily.playagain)
		{
			Mgr.audioMgr.PlaySound("53", 1f);
			LineCom lineById = Managers.level.GetLineById(this.model.currentLineDay);
			// Only the first machine of line day 0 shows the shopping bubble, when that line is in
			// the scene and the machine has a worker. This needs progressBubbleCom to be set.
			if (this.model.currentLineDay == 0 && lineById != null && lineById.machines.IndexOf(this) == 0 && this.worker != null)
			{
				this.progressBubbleCom.SetData(this.worker.model.shoppingBubble, -1);
				SoLogger.Log("day1 cutting machine is here , show shopping bubble!", "gx");
			}
			this.CameraFocusSelf();
			// The click is reported with the collider's position and the machine type.
			UnitData data = new UnitData
			{
				unitPos = new Vector3(this.CollisionsCom.transform.position.x, this.CollisionsCom.transform.position.y, this.CollisionsCom.transform.position.z),
				activityType = "MachineClick",
				positionType = "Update",
				levelType = "Active",
				levelNum = DataStatic.currentDay + 1000,
				side = "Front",
				unitType = this.machineType.ToString()
			};
			Mgr.analyMgr.AddUnitAct(data);
			SoLogger.Log("unitType:" + this.machineType.ToString(), "加油");
			return;
		}
		if (this.machineType == eMachineType.Cut)
		{
			// The guide is cleared, then the click is queued under FRAME_SYNC and that event is
			// fired at once.
			Managers.guide.SetDoingGuide(false);
			CUTTING_MACHINE_CLICK_FUNC value = new CUTTING_MACHINE_CLICK_FUNC(this);
			Managers.backendEvt.AddEvt("FRAME_SYNC", "CUTTING_MACHINE_CLICK_FUNC", value);
			Managers.backendEvt.Evt("FRAME_SYNC");
		}
	}

	public MachineModel model;

	public List<BaseMachineCom> machineMeshs;

	public bool canUnlockInThisChapter;

	/// <summary>
	/// Set only by ActiveMesh; BaseMachineCom reads durations through it and
	/// OnCurrentMachineDestroy replaces it.
	/// </summary>
	public BaseMachineCom currentMesh;

	public WorkerCom worker;

	public WorkerCom transportWorker;

	public eMachineType machineType;

	public BasePileCom outPile;

	public BasePileCom inPile;

	public BasePileCom middlePile;

	public ParticleSystem upgradeEff;

	public ParticleSystem speedEvolveEff;

	public ParticleSystem unlockEff;

	public ParticleSystem accEff;

	public PotatoManagerCom managerCom;

	/// <summary>
	/// Stays false until OnCanSpeedEvolve and is read only when InitSpeed builds a new speed
	/// manager.
	/// </summary>
	private bool canspeedEvolve;

	public GameObject unlockSignal;

	public List<GameObject> Classifications;

	private int lastBubbleId;

	private float accDuration;

	private float startAccTime;

	/// <summary>
	/// True from SetAcc until Update sees accDuration seconds have passed.
	/// </summary>
	private bool isAccing;

	private bool isWarpOutAnimPlaying;

	private bool isWarpInAnimPlaying;

	private MachineSpeedManager speedMgr;

	public GameObject defEffContrainer;

	/// <summary>
	/// Must be set for OnClick's shopping-bubble case. DestroyProgressBubble releases it and sets
	/// it to null.
	/// </summary>
	public ProgressBubbleCom progressBubbleCom;
}
