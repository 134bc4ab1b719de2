/*
 * Game-wide enums for menu tabs, record kinds, badge marks, resources, tags and tutorial step
 * kinds.
 */
using UnityEngine;

public enum eMenuType
{
    Machine = 0,
    Vechicles = 1,
}

public enum eRecord
{
    None = 0,
}

public enum eRedPointType
{
    None = 0,
    Red = 1,
    New = 2,
}

public enum eRes
{
    Money = 1,
    Gem = 2,
    OrderCoin = 3,
    /// <summary>
    /// The values jump from 3 to 15, and 15 is also ePropId.ConstructionPoints.
    /// </summary>
    ConstructionPoints = 15,
}

public enum eTag
{
    Harvester = 0,
}

public enum eTutorialType
{
    ShowInfoToContinue = 0,
    MaskClickToContinue = 1,
}
