using System;
using UnityEngine;

public class GoodsShelvesCom : MonoBehaviour
{
    // The row is shared by every shelf, so each shelf takes the next place along it.
    private static float posZ = 0.99f;
    private static float posX_min = -3.500f;
    private static float posX_max = -1.935f;

    public int index;

    public GoodsShelvesAttribute Attribute = new GoodsShelvesAttribute();
    private void Start()
    {
        InitPos();
    }

    private void InitPos()
    {
        GetPos(out float x, out float z);

        transform.localPosition = new Vector3(x, 0, z);//返回每个台子的坐标，取值范围根据台子数量决定
    }

    public void GetPos(out float x, out float z)
    {
        // Each call shifts the range 0.412 left first, so the first call gives -3.912 to -2.347.
        posX_min -= 0.412f;
        posX_max -= 0.412f;//得到台子的坐标

        // The 11th call reaches -8.032 and wraps: z rises 1.96 and the unshifted range is used.
        if (posX_min < -7.823f)
        {//超过台子上限数量时，换行
            posZ = posZ + 0.98f * 2f;
            posX_min = -3.500f;
            posX_max = -1.935f;
        }

        z = posZ;
        x = UnityEngine.Random.Range(posX_min, posX_max);

    }
}

/// <summary>
/// How long a shopper stays at the shelf.
/// </summary>
[Serializable]
public class GoodsShelvesAttribute
{
    public float GetWaitTime = 1f;
}
