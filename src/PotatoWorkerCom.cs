/*
 * Names the worker figure's animation clips as constants, covering carrying, driving, operating,
 * standing and walking, and holds the worker's meshes. Awake only runs the base worker setup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PotatoWorkerCom : WorkerCom
{
    public const string PICK_UP_ANIM = "animation_Carry_1";

    public const string CARRY_ANIM = "animation_Carry_2";

    public const string DROP_ANIM = "animation_Carry_3";

    public const string DRIVE_ANIM = "animation_Drive";

    public const string OPERATE_ANIM = "animation_Operate";

    public const string STAND_CARRY_ANIM = "animation_Stand_Carry";

    public const string STAND_RIGHT_ANIM = "animation_Stand_Right";

    public const string WALK_ANIM = "animation_Walk";

    public const string WALK_LIFT_ANIM = "animation_Walk_Lift";

    public const string IDLE_ANIM = "animation_Standing_2";

    public List<GameObject> meshs = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();
    }
}
