/*
 * Unity component that stores one ePropId reward id on its GameObject.
 */
using UnityEngine;

public class SlotRewardItemCom : MonoBehaviour {
    public ePropId rewardId;
}
