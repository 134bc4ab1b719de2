/*
 * Holds one manager card's references, set in the editor: images, level and progress texts and
 * bars, the unlock button, tips, an info item and a red-point marker. ManagerNode fetches it from
 * its item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerNodeCom : MonoBehaviour
{
    public Image ManagerNodeImg;
    public Image ManagerIconImg;
    public LayoutElement BottomLyel;
    public Image SelectImg;
    public Image LevelImg;
    public Image ProgressBgImg;
    public Text LevelTextTxt;
    public Image ProgressBarImg;
    public Image LvUpIconImg;
    public Button UnLockBtn;
    public Text ProgressTxt;
    public Text Tips;
    public GameObject AddInfoBg;
    public PropItem2 AddInfo;

    public RedPointCom redPointCom;
    private void Awake()
    {
        
    }
}
