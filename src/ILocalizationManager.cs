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

	/// <summary>
	/// The sprite that the current language's text of k names.
	/// </summary>
	Sprite GetSprite(string k);

	Font GetFont();
}
