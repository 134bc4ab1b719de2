using System;
using System.Collections.Generic;
using System.Numerics;

/// <summary>
/// The machines of the chapter being played, as the machine screens use them: found by type,
/// upgraded and built at their prices, and the manager of each machine type.
/// </summary>
public class MachineController
{
	private static readonly MachineController inst = new MachineController();

	public static MachineController Inst()
	{
		return inst;
	}

	/// <summary>
	/// The current chapter's machines that match, in the order they were saved (a new one last).
	/// </summary>
	public List<MachineModel> GetMachines(Predicate<MachineModel> match)
	{
		ChapterInfo chapter = DataStatic.player.CurrentChapter();
		return DataStatic.machines.FindAll(m =>
			chapter != null && chapter.machines != null && chapter.machines.Contains(m.info) && match(m));
	}

	public List<MachineModel> GetMachines(eMachineType type)
	{
		return GetMachines(m => m.machineType == type);
	}

	/// <summary>
	/// The player's manager of the machine type, or, while none is hired, the manager table's one
	/// at level 0; null when the table has none for the type.
	/// </summary>
	public ManagerModel GetManager(eMachineType type)
	{
		ManagerData data = Mgr.protoMgr.GetData().m_ManagerData.Find(d => (eMachineType)d.MachineType == type);
		if (data == null)
		{
			return null;
		}
		ManagerInfo info = DataStatic.player.playerInfo.managers?.Find(m => m.id == data.Id);
		return new ManagerModel(info ?? new ManagerInfo {id = data.Id});
	}

	/// <summary>
	/// The machine goes up a level when the player can pay the next level's price.
	/// </summary>
	public void Upgrade(MachineModel model)
	{
		BigInteger price = model.GetNextLevelNeedPrice();
		if (!DataStatic.player.IsEnough(model.CurrencyType, price))
		{
			return;
		}
		DataStatic.player.Subtract(model.CurrencyType, price, 0, false, true, null);
		model.info.lv++;
		DataStatic.player.Save();
		AppEntry.Evt.FireEvent(Events.OnMachineLvChange, model);
	}

	/// <summary>
	/// Paid at its price, the machine is built: a new one joins the current chapter, at level 1 at
	/// least, as a new save's built machines are; the scene opens its slot, and it is unlocked.
	/// </summary>
	public void Build(MachineModel model)
	{
		ChapterInfo chapter = DataStatic.player.CurrentChapter();
		BigInteger price = model.GetNeedPrice();
		if (!DataStatic.player.IsEnough(model.CurrencyType, price))
		{
			return;
		}
		DataStatic.player.Subtract(model.CurrencyType, price, 0, false, true, null);
		if (!chapter.machines.Contains(model.info))
		{
			chapter.machines.Add(model.info);
			DataStatic.machines.Add(model);
		}
		model.info.lv = Math.Max(model.info.lv, 1);
		// The chapter scene unlocks the slots still locked, so the event goes before the unlock.
		AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, model.id, chapter.id);
		model.info.isUnlocked = true;
		DataStatic.player.Save();
	}

	/// <summary>
	/// Another machine of the type can be built: the chapter has one to build after and the player
	/// can pay its price.
	/// </summary>
	public bool CheckCanBuild(eMachineType type)
	{
		List<MachineModel> machines = GetMachines(type);
		return machines.Count > 0 && DataStatic.player.IsEnough(machines[machines.Count - 1].CurrencyType,
			machines[machines.Count - 1].GetNeedPrice());
	}
}
