using UnityEngine;
using DG.Tweening;

public interface IAudioManager : IMgr
{
	void PlayMusic(string name, float v);

	void StopMusic(string name);

	/// <summary>
	/// autoDestroy is true unless the caller passes false explicitly.
	/// </summary>
	void PlaySound(string name, float v, bool autoDestroy = true);

	void EnableSound(bool flag);

	void EnableBgm(bool flag);

	/// <summary>
	/// Pauses all the game's audio, or lets it play on.
	/// </summary>
	void PauseAll(bool pause);

	/// <summary>
	/// The loop that plays under bullet time; its volume follows how far time is slowed.
	/// </summary>
	AudioSource SlowDown { get; }
}
