using UnityEngine;

/// <summary>
/// The game's sound: music on one looping source, each sound on a source of its own that is
/// removed when its clip ends (unless told to stay), and the slow-down loop that bullet time turns
/// up. Clips load from Resources by name. EnableSound and EnableBgm switch sound and music.
/// </summary>
public class AudioManager : IAudioManager
{
	private GameObject root;
	private AudioSource music;
	private bool soundOn = true;
	private bool bgmOn = true;

	public AudioSource SlowDown { get; private set; }

	public void Init()
	{
		root = new GameObject("[Audio]");
		Object.DontDestroyOnLoad(root);
		music = root.AddComponent<AudioSource>();
		music.loop = true;
		SlowDown = root.AddComponent<AudioSource>();
		SlowDown.loop = true;
		SlowDown.volume = 0f;
	}

	public bool IsInited()
	{
		return root != null;
	}

	public bool CanSkip()
	{
		return false;
	}

	public void Dispose()
	{
		Object.Destroy(root);
	}

	public void PlayMusic(string name, float v)
	{
		music.clip = Resources.Load<AudioClip>(name);
		music.volume = v;
		if (bgmOn)
		{
			music.Play();
		}
	}

	public void StopMusic(string name)
	{
		if (music.clip != null && music.clip.name == name)
		{
			music.Stop();
		}
	}

	public void PlaySound(string name, float v, bool autoDestroy = true)
	{
		if (!soundOn)
		{
			return;
		}
		var source = root.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(name);
		source.volume = v;
		source.Play();
		if (autoDestroy)
		{
			Object.Destroy(source, source.clip == null ? 0f : source.clip.length);
		}
	}

	public void EnableSound(bool flag)
	{
		soundOn = flag;
	}

	public void EnableBgm(bool flag)
	{
		bgmOn = flag;
		if (flag && music.clip != null)
		{
			music.Play();
		}
		else
		{
			music.Pause();
		}
	}

	public void PauseAll(bool pause)
	{
		AudioListener.pause = pause;
	}
}
