/*
 * Plays a collect-resource effect. CreateResourceEffect spawns coinNum copies of a prefab one
 * after another, and each copy flies along a curved path from start to end. It calls cb once every
 * copy has been spawned. The method is async void, so it returns to its caller at the first await
 * while the loop keeps going. cb fires when the last copy sets off, not when it lands.
 */
using System.Threading.Tasks;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class ResourceAnimEffCom
{
    /// <summary>
    /// 创建资源效果，默认15个
    /// </summary>
    /// <param name="prefab">创建的预制</param>
    /// <param name="start">资源创建位置</param>
    /// <param name="end">运动到位置</param>
    /// <param name="coinNum">创建物个数</param>
    /// <param name="cb">资源创建动效完成后回调</param>
    public static async void  CreateResourceEffect(System.Action cb, GameObject prefab, Vector3 start, Vector3 end, int coinNum = 15)
    {
        float waitTime = 0;
        for (int i = 0; i < coinNum; i++)
        {
            CreateCoinAnim(prefab, start, end);
            // No wait follows the last copy, so cb runs right after it is spawned. With coinNum of
            // 0 or less the loop is skipped and cb runs at once.
            if (i + 1 == coinNum)
            {
                waitTime = 0f;
            }
            else
            {
                waitTime = Random.Range(0.15f, 0.3f);
            }
            await Task.Delay((int)(waitTime * 1000));
        }
        if (cb != null) { cb(); }

    }
    static void CreateCoinAnim(GameObject prefab, Vector3 pos, Vector3 toPos)
    {
        // A null prefab skips this copy, but the loop in CreateResourceEffect still counts it and
        // waits.
        GameObject resource = prefab == null ? null : Object.Instantiate(prefab);
        if (resource == null)
        {
            return;
        }
        float moveTime = Random.Range(0.85f, 1.15f);     // 设置货币飞行到cash所需时间
        Vector3 randomTargetPos = GetRandomAroundPos(pos, 66);     // 设置货币飞行到cash时随机的角度
        Vector3 randomTargetPos2 = GetRandomAroundPos(pos, 175);     // 设置货币飞行到cash时随机的角度2
        Transform parent = Random.Range(0, 1f) > 0.5f ? Mgr.uiMgr.GetUIRoot().transform : Mgr.uiMgr.GetUIRoot().transform;
        resource.transform.SetParent(parent);
        resource.transform.localScale = Vector3.one;

        // pos is a point in the parent's space, as the whole path is.
        resource.transform.localPosition = pos;
        resource.transform.localRotation = UnityEngine.Quaternion.identity;

        // Flight time ends up between 0.85 and 1.65 seconds, and it starts after the 0.5 second
        // delay.
        moveTime += Random.value * 0.5f;

        // The path runs from start through two random points around it, then to end. With radii 66
        // and 175, those points lie about 21 to 111 and 130 to 220 units from start.
        Vector3[] aniamtionPath = new Vector3[] { pos, randomTargetPos, randomTargetPos2, toPos };//移动路线
        resource.transform.DOLocalPath(aniamtionPath, moveTime, PathType.CatmullRom).SetEase(Ease.OutSine).SetDelay(0.5f).OnComplete(() => {
            resource.DestroyGameObject();
        });

    }

    static Vector3 GetRandomAroundPos(Vector3 pos, float radius)
    {
        // The int arguments make the angle a whole degree from 0 to 359.
        float angle = UnityEngine.Random.Range(0, 360);
        float distance = UnityEngine.Random.Range(radius - 45, radius + 45);
        float x = pos.x + Mathf.Cos(angle * Mathf.Deg2Rad) * distance;
        float y = pos.y + Mathf.Sin(angle * Mathf.Deg2Rad) * distance;
        return new Vector3(x, y, pos.z);
    }

}
