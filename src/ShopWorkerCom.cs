/*
 * Extends WorkerCom with inspector-set animation name strings and a list of mesh objects for a
 * shop worker. Awake does nothing beyond the base class Awake.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Generator;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopWorkerCom : WorkerCom
{
    public string PICK_UP_ANIM;
    public string CARRY_ANIM;
    public string DROP_ANIM;

    public string DRIVE_ANIM;

    public string OPERATE_ANIM;

    public string STAND_CARRY_ANIM;
    public string STAND_RIGHT_ANIM;

    public string WALK_ANIM;
    public string WALK_LIFT_ANIM;

    public string IDLE_ANIM;

    public List<GameObject> meshs;

    protected override void Awake()
    {
        base.Awake();
    }
}
