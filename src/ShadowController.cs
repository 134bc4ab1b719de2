/*
 * A MonoBehaviour that holds a light object, a list of materials and a shadow plane, all set in
 * the Inspector. Every method, including Awake, Update and the mesh-change hook, has an empty
 * body.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    [SerializeField] private GameObject m_Light;

    [SerializeField] private List<Material> m_LstMat;

    //影子平面， 
    //xyz法线 
    //w定点坐标
    [SerializeField] private Vector4 m_ShadowPlane;

    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    //人物变换时候调用
    private void OnMeshChange(object[] param)
    {
    }

    private void RefreshRender()
    {
    }


    // Update is called once per frame
    private void Update()
    {
    }

    private void UpdateShader()
    {
    }
}
