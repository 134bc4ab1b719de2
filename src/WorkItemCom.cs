/*
 * Icon, level and red-point references that WorkItem holds in m_panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WorkItemCom : MonoBehaviour
{
    
    public Image IconImg;
    public Image LvBgImg;
    public Image RedPointImg;
    public Text LvTxt;

    
}
