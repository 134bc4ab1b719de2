using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;

public class PotatoFieldModel
{
	private PotatoFieldData data;
	private PotatoFieldInfo info;
	public HarvesterModel harvester;
	private BigInteger _unlockPrice;
	private List<int> UnlockChapter;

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

	/// <summary>
	/// Index must already exist in the percent list.
	/// </summary>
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
		return data.name;
	}

	public string GetArea()
	{
		return data.area;
	}

	public string GetProduceQuantity()
	{
		return data.produceQuantity;
	}

	public int GetId()
	{
		return data.id;
	}

	public int GetPotatoFieldId()
	{
		return data.potatoFieldId;
	}

	public BigInteger GetUnlockPrice()
	{
		return _unlockPrice;
	}

	/// <summary>
	/// Keeps only digits, '-' and ',' before splitting, so "[1, 2]" gives [1, 2]. An empty or
	/// malformed entry makes int.Parse throw. Reparses on every call.
	/// </summary>
	public List<int> GetUnlockChapter()
	{
		return UnlockChapter = Regex.Replace(data.unlockChapter, @"[^0-9\-\,]", "").Split(',').Select(int.Parse).ToList();
	}
}
