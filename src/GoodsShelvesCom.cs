using System;
using UnityEngine;

public class GoodsShelvesCom : MonoBehaviour
{
    private float posZ = 0.99f;
    private float posX_min = -3.500f;
    private float posX_max = -1.935f;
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
        this.posX_min -= 0.412f;
        this.posX_max -= 0.412f;//得到台子的坐标

        // The 11th call reaches -8.032 and wraps: z rises 1.96 and the unshifted range is used.
        if (this.posX_min < -7.823f)
        {//超过台子上限数量时，换行
            this.posZ = this.posZ + 0.98f * 2f;
            this.posX_min = -3.500f;
            this.posX_max = -1.935f;
        }

        z = this.posZ;
        x = UnityEngine.Random.Range(posX_min, posX_max);

    }
}
