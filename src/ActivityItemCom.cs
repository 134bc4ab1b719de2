/*
 * Holds the Unity references for one activity list entry: its button and its progress, light and
 * icon images.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动Item预设struct
/// </summary>
public class ActivityItemCom : MonoBehaviour
{
    public Button ActivityItemBtn;

    public Image ProgressImg;

    public Image LightImg;

    public Image IconImg;


    void Awake()
    {

    }
}
