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

        // Removing before adding keeps repeated enables from subscribing twice.
        Mgr.localizationMgr.OnLocalizationChange -= UpdateView;
        Mgr.localizationMgr.OnLocalizationChange += UpdateView;
    }


    void UpdateView(object[] param = null)
    {
        if (Mgr.localizationMgr == null)
        {
            return;
        }

        if (this.assetType == eUGUIType.SPRITE)
        {
            GetComponent<Image>().sprite = Mgr.localizationMgr.GetSprite(key);
            // Resizes the Image to the new sprite's own size.
            GetComponent<Image>().SetNativeSize();
        }
        else if (this.assetType == eUGUIType.TEXT)
        {

            var text = GetComponent<Text>();
            text.text = Mgr.localizationMgr.GetText(key);
        }
    }

    void OnDestroy()
    {
        Mgr.localizationMgr.OnLocalizationChange -= UpdateView;
    }

}
