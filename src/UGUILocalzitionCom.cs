/*
 * Keeps an Image's sprite or a Text's string set from the localization manager for its key,
 * refreshing on every enable and on every language-change event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUILocalzitionCom : MonoBehaviour
{
    public eUGUIType assetType;
    public String key;

    void OnEnable()
    {
        UpdateView();

        // Removing before adding keeps a single subscription even though OnEnable runs on every
        // re-enable.
        AppEntry.Evt.RemoveListener(Events.ChangeLanguage, UpdateView);
        AppEntry.Evt.AddListener(Events.ChangeLanguage, UpdateView);
    }


    public void UpdateView(object[] param = null)
    {
        // Without a localization manager nothing changes until a later enable or language change.
        if (Mgr.localizationMgr == null)
        {
            return;
        }

        if (this.assetType == eUGUIType.Image)
        {
            GetComponent<Image>().sprite = Mgr.localizationMgr.GetSprite(key);
            GetComponent<Image>().SetNativeSize();
        }
        else if (this.assetType == eUGUIType.Text)
        {

            var text = GetComponent<Text>();
            text.text = Mgr.localizationMgr.GetStr(key);
        }
    }

    void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.ChangeLanguage, UpdateView);
    }

}
