using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class ActivityItem : BaseItemAdapter
{
    /// <summary>
    /// Holds the button and image references of the activity item prefab. It is public, so it can
    /// be assigned from outside this class.
    /// </summary>
    public ActivityItemCom m_panel;
    private ActivityInfo activityInfo;
    
    // 初次显示Icon时要加 lightimg 动画
    private bool InitIcon;
    

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="gameObject"></param>
    public override void Init(GameObject gameObject)
    {
        
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="param"></param>
    public override void UpdateView(int index, object param)
    {

    }


    /// <summary>
    /// 点击Item
    /// </summary>
    public override void OnClickItem()
    {

    }



    public override void Dispose()
    {
     
    }

}
