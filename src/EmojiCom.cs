/*
 * Plays one emoji at a time from a list of particle systems, either once on request or every three
 * seconds from a coroutine. Enabling starts the loop when autoPlayLoopEmoji is set, and disabling
 * stops it. Starting the loop stops all of this component's coroutines first, so only one loop
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EmojiCom : MonoBehaviour
{
    public List<ParticleSystem> emojis;

    public bool autoPlayLoopEmoji;

    private void OnEnable()
    {
        if (autoPlayLoopEmoji)
        {
            PlayLoopRandomEmoji();
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void PlayRandomEmoji()
    {
        // Every emoji that is still playing stops first, so only the newly chosen one shows.
        foreach (ParticleSystem emoji in emojis)
        {
            if (emoji.isPlaying)
            {
                emoji.Stop();
            }
        }
        emojis.Random().Play();
    }

    public void PlayLoopRandomEmoji()
    {
        StopAllCoroutines();
        StartCoroutine(LoopRandomEmoji());
    }

    public void StopLoopRandomEmoji()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// A random emoji every three seconds.
    /// </summary>
    private System.Collections.IEnumerator LoopRandomEmoji()
    {
        while (true)
        {
            // The wait comes before the play, so the first emoji appears three seconds after the
            // loop starts.
            yield return new WaitForSeconds(3f);
            PlayRandomEmoji();
        }
    }
}
