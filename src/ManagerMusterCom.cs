/*
 * Holds one set row's references; ManagerMuster sets ManagerMusterImg and fills Content with the
 * set's managers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerMusterCom : MonoBehaviour
{
    public Image ManagerMusterImg;
    public LayoutElement TopLyel;
    public LayoutGroup ContentLygp;
    public Image TitleBgImg;
    public Text TitleTxt;
    public UGUIListAdapter Content;

    private void Awake()
    {
        
    }
}
