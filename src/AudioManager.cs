/*
 * Plays music and one-shot sound clips from Resources. It keeps a cache from names to clips and
 * records when each clip last played, so the same clip cannot restart within soundInterval
 * seconds. Initialize takes the first one or two AudioSource components on the object: the first
 * plays music, and the second plays sounds, or the first again when there is only one. Name-based
 * PlaySound calls resolve clips through the cache or LoadSound, then the clip-based overloads
 * apply the throttle and call PlayOneShot. All clips in the Sounds folder load at start unless
 * lazyLoad is set.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AudioManager : BaseManager<AudioManager>
{
	public bool muteMusic
	{
		get
		{
			return this.musicSource.mute;
		}
		set
		{
			this.musicSource.mute = value;
		}
	}

	public bool muteSound
	{
		get
		{
			return this.soundSource.mute;
		}
		set
		{
			this.soundSource.mute = value;
		}
	}

	protected override void Initialize()
	{
		base.Initialize();
		AudioSource[] components = base.GetComponents<AudioSource>();
		// At least one AudioSource must be on the object. With exactly one, music and sound share
		// it, so setting either mute flag mutes both.
		this.musicSource = (this.soundSource = components[0]);
		if (components.Length > 1)
		{
			this.soundSource = components[1];
		}
		if (!this.lazyLoad)
		{
			this.LoadSounds();
		}
	}

	private void LoadSounds()
	{
		AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds");
		this.sounds = new Dictionary<string, AudioClip>();
		this.soundTimes = new Dictionary<AudioClip, float>();
		foreach (AudioClip audioClip in clips)
		{
			// Add throws if two clips in the Sounds folder share a name, so names there must be
			// distinct.
			this.sounds.Add(audioClip.name, audioClip);
			this.soundTimes.Add(audioClip, 0f);
		}
	}

	/// <summary>
	/// Clips are cached under the name they were asked by. Unloadable names return null.
	/// </summary>
	public AudioClip LoadSound(string name)
	{
		if (this.sounds.ContainsKey(name))
		{
			return this.sounds[name];
		}
		AudioClip audioClip = Resources.Load<AudioClip>(Path.Combine("Sounds", name));
		if (audioClip != null)
		{
			this.sounds.Add(name, audioClip);
			if (!this.soundTimes.ContainsKey(audioClip))
			{
				this.soundTimes.Add(audioClip, 0f);
			}
		}
		return audioClip;
	}

	public void PlaySound(string name, float volumeScale = 1f)
	{
		if (this.sounds.ContainsKey(name))
		{
			this.PlaySound(this.sounds[name], volumeScale);
		}
		else
		{
			this.PlaySound(this.LoadSound(name), volumeScale);
		}
	}

	public void PlaySound(AudioClip clip, float volumeScale)
	{
		if (clip == null)
		{
			return;
		}
		if (!this.soundTimes.ContainsKey(clip))
		{
			this.soundTimes.Add(clip, 0f);
		}
		// A clip plays only if more than soundInterval seconds have passed since it last played.
		// With the default 0.05, calls at 1.00 and 1.03 produce one playback. Last-play times
		// start at 0, so a request at Time.time 0.03 is skipped.
		if (Time.time - this.soundTimes[clip] > this.soundInterval)
		{
			this.soundTimes[clip] = Time.time;
			this.soundSource.PlayOneShot(clip, volumeScale);
		}
	}

	public void PlaySound(AudioSource source, string name, float volumeScale = 1f)
	{
		if (this.sounds.ContainsKey(name))
		{
			this.PlaySound(source, this.sounds[name], volumeScale);
		}
		else
		{
			this.PlaySound(source, this.LoadSound(name), volumeScale);
		}
	}

	public void PlaySound(AudioSource source, AudioClip clip, float volumeScale)
	{
		if (source == null || clip == null)
		{
			return;
		}
		// The external source copies the sound mute state, so muteSound also silences sounds
		// routed through other sources.
		source.mute = this.soundSource.mute;
		if (!this.soundTimes.ContainsKey(clip))
		{
			this.soundTimes.Add(clip, 0f);
		}
		if (Time.time - this.soundTimes[clip] > this.soundInterval)
		{
			this.soundTimes[clip] = Time.time;
			source.PlayOneShot(clip, volumeScale);
		}
	}

	public void PlayMusic()
	{
		if (!this.musicSource.isPlaying)
		{
			this.musicSource.Play();
		}
	}

	public void StopMusic()
	{
		if (this.musicSource.isPlaying)
		{
			this.musicSource.Stop();
		}
	}

	public bool lazyLoad;

	private AudioSource musicSource;

	private AudioSource soundSource;

	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	private Dictionary<AudioClip, float> soundTimes = new Dictionary<AudioClip, float>();

	public float soundInterval = 0.05f;
}
