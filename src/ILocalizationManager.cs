using System.Collections.Generic;
using UnityEngine;

public interface ILocalizationManager : IMgr
{
	List<SystemLanguage> GetExistLanguage();

	SystemLanguage GetCurLanguage();

	/// <summary>
	/// Events has a matching ChangeLanguage entry for announcing this change.
	/// </summary>
	void ChangeLanguage(SystemLanguage language);

	Dictionary<string, string> GetCurDic();

	string GetStr(string k);

	Font GetFont();
}
