/*
 * Wraps one saved field record (PotatoFieldInfo) together with its static PotatoFieldData row,
 * found by id, plus a harvester model and the unlock price. The setters write to the stored
 * record, while name, area, quantity, ids, price and chapters come from the row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

public class PotatoFieldModel
{
	private PotatoFieldData data;
	private PotatoFieldInfo info;
	public HarvesterModel harvester;
	private BigInteger _unlockPrice;
	private List<int> UnlockChapter;

	/// <summary>
	/// One saved field with its PotatoFieldData row (by id), its harvester and its unlock price.
	/// </summary>
	public PotatoFieldModel(PotatoFieldInfo info)
	{
		this.info = info;
		data = Mgr.protoMgr.GetData().m_PotatoFieldData.Find(d => d.Id == info.id);
		// When the record has no harvester, a new HarvesterInfo carrying the field's own id is
		// built for it.
		harvester = new HarvesterModel(info.harvester ?? new HarvesterInfo { id = info.id });
		// The row keeps the price as text. It is parsed once here, and BigInteger.Parse throws on
		// null or non-numeric text.
		_unlockPrice = BigInteger.Parse(data.UnlockPrice);
	}

	public List<float> GetPercents()
	{
		return info.percent;
	}

	public float GetPercent(int i)
	{
		return info.percent[i];
	}

	public void SetPercents(List<float> ps)
	{
		info.percent = ps;
	}

	public void SetPercent(int i, float p)
	{
		info.percent[i] = p;
	}

	public bool IsUnlocked()
	{
		return info.isUnlocked;
	}

	public void SetUnlocked(bool isUnlocked)
	{
		info.isUnlocked = isUnlocked;
	}

	public string GetName()
	{
		return data.Name;
	}

	public string GetArea()
	{
		return data.Area;
	}

	public string GetProduceQuantity()
	{
		return data.ProduceQuantity;
	}

	public int GetId()
	{
		return data.Id;
	}

	public int GetPotatoFieldId()
	{
		return data.PotatoFieldId;
	}

	public BigInteger GetUnlockPrice()
	{
		return _unlockPrice;
	}

	public List<int> GetUnlockChapter()
	{
		// Each call builds a new list from the row's chapters and also keeps it in UnlockChapter.
		return UnlockChapter = data.UnlockChapter.ToList();
	}
}
