using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The chapter the scene shows: its saved ChapterInfo, and a model for each part ChapterCom sets
/// up. The supermarket, the workshop and the managers are the player's, shared by every chapter.
/// </summary>
public class ChapterModel
{
	public ChapterInfo info;

	public bool isLock;

	public int chapter;

	public CenterMachineModel centerMachine;

	public List<MachineModel> machines;

	public List<ForkliftModel> step1Forklifts, step2Forklifts, step5Forklifts, step6Forklifts;

	public List<PotatoFieldModel> potatoFields;

	/// <summary>
	/// Each truck drives the line of its own id, so the lines are the trucks' lines.
	/// </summary>
	public List<TransportTruckModel> transportTrucks;

	public List<int> lines;

	public PileModel pileMachine = new PileModel();

	public SuperMarketModel superMarket;

	public WorkShopModel workShop;

	public ManagerModel sellingManager, transportManager, warehouseManager;

	public ChapterModel(ChapterInfo info)
	{
		this.info = info;
		InitData();
	}

	/// <summary>
	/// Builds the parts' models anew from the save.
	/// </summary>
	public void InitData()
	{
		PlayerInfo player = DataStatic.player.playerInfo;
		isLock = !info.isUnlocked;
		chapter = info.id;
		centerMachine = new CenterMachineModel(info.centerMachineInfo);
		// The chapter's machines are the ones DataStatic holds, so a change shows everywhere.
		machines = (info.machines ?? new List<MachineInfo>()).Select(m => DataStatic.machines.Find(d => d.info == m) ?? new MachineModel(m)).ToList();
		step1Forklifts = Forklifts(info.step1Forklifts);
		step2Forklifts = Forklifts(info.step2Forklifts);
		step5Forklifts = Forklifts(info.step5Forklifts);
		step6Forklifts = Forklifts(info.step6Forklifts);
		potatoFields = (info.potatoFields ?? new List<PotatoFieldInfo>()).Select(f => new PotatoFieldModel(f)).ToList();
		transportTrucks = (info.transportTrucks ?? new List<TransportTruckInfo>()).Select(t => new TransportTruckModel(t) { line = t.id }).ToList();
		lines = transportTrucks.Select(t => t.line).ToList();
		superMarket = new SuperMarketModel(player.supermarketInfo);
		workShop = new WorkShopModel(player.workShopInfo);
		List<ManagerModel> managers = ManagerModel.Instance.GetManagerCardModels();
		sellingManager = managers.Find(m => m.GetManagerType() == eManagerType.Selling);
		transportManager = managers.Find(m => m.GetManagerType() == eManagerType.Transport);
		warehouseManager = managers.Find(m => m.GetManagerType() == eManagerType.Warehouse);
	}

	private static List<ForkliftModel> Forklifts(List<ForkliftInfo> infos)
	{
		return (infos ?? new List<ForkliftInfo>()).Select(f => new ForkliftModel(f)).ToList();
	}
}

/// <summary>
/// The chapter's centre machine: its saved CenterMachineInfo.
/// </summary>
public class CenterMachineModel
{
	public CenterMachineInfo info;

	public CenterMachineModel(CenterMachineInfo info)
	{
		this.info = info;
	}
}
