using System;
using System.Collections.Generic;

/// <summary>
/// The models that stand while the game runs, by type: added, found by a condition, removed.
/// AddModel(index) adds the workshop config item at that place and returns it.
/// </summary>
public static class CManager
{
	private static readonly Dictionary<Type, List<object>> models = new Dictionary<Type, List<object>>();

	private static List<object> Of(Type type)
	{
		List<object> list;
		if (!models.TryGetValue(type, out list))
		{
			models[type] = list = new List<object>();
		}
		return list;
	}

	public static bool IsExistModel<T>()
	{
		return Of(typeof(T)).Count > 0;
	}

	public static T AddModel<T>(T model)
	{
		Of(typeof(T)).Add(model);
		return model;
	}

	public static WorkShopItemInfo AddModel(int index)
	{
		return AddModel(WorkShopConfig.Infos[index]);
	}

	public static List<T> GetModels<T>(Predicate<T> match, Action<List<T>> action = null)
	{
		List<T> found = Of(typeof(T)).ConvertAll(m => (T)m).FindAll(match);
		if (action != null)
		{
			action(found);
		}
		return found;
	}

	public static T GetModel<T>(Predicate<T> match)
	{
		return GetModels(match).Find(m => true);
	}

	public static void RemoveModels<T>(Predicate<T> match)
	{
		Of(typeof(T)).RemoveAll(m => match((T)m));
	}
}
