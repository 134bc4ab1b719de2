// Stand-in for the view helpers that some views' Awake calls (Paint, EmojiText,
// ItemOperateGovernment) and the RayCastTargetCom they look up. Their code is not part of the
// project and nothing in it says what they change, so here they leave the view as it is;
// RayCastTargetCom only holds its flag.
using UnityEngine;

public static class Paint
{
    public static void RemoveComponents(Transform root) { }
}

public static class EmojiText
{
    public static void ChangeEmojiValue(Transform root) { }
}

public static class ItemOperateGovernment
{
    public static void RemovePartText(Transform root) { }
}

public class RayCastTargetCom : MonoBehaviour
{
    public bool raycastTarget = true;
}
