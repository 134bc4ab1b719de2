/*
 * A receptionist figure whose VIP greeting and emoji calls go to an EmojiCom, which plays one
 * random emoji per call.
 */
using UnityEngine;

public class ReceptionistCom : BasePersonCom
{
    public Transform talkingPos;

    public Transform standingPos;

    public string idleAnimName;

    public string walkAnimName;

    public EmojiCom emoji;

    private void Start()
    {
    }

    /// <summary>
    /// The receptionist greets the VIP: an emoji shows.
    /// </summary>
    public void PlayVIPAppearedAnim()
    {
        PlayEmoji();
    }

    public void PlayEmoji()
    {
        emoji.PlayRandomEmoji();
    }

    public void StopEmoji()
    {
        StopCoroutine("LoopPlayEmoji");
    }
}
