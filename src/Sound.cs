using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music and sound effects by clip name. Every name gets its own AudioSource on one persistent
/// object per kind ("BGM" or "SFX"), with its clip from Resources Sound/BGM or Sound/SFX, so
/// several music tracks can play at once.
/// </summary>
public static class Sound {
	static Dictionary<string, AudioSource> bgm = new Dictionary<string, AudioSource>();
	static Dictionary<string, AudioSource> sfx = new Dictionary<string, AudioSource>();
	static GameObject bgmHolder, sfxHolder;
	static float bgmVol = 1f, sfxVol = 1f;

	static AudioSource Get(Dictionary<string, AudioSource> sources, ref GameObject holder, string kind, string name) {
		AudioSource src;
		if (!sources.TryGetValue(name, out src) || src == null) {
			if (holder == null) {
				holder = new GameObject(kind);
				Object.DontDestroyOnLoad(holder);
			}
			src = holder.AddComponent<AudioSource>();
			src.clip = Resources.Load("Sound/" + kind + "/" + name) as AudioClip;
			sources[name] = src;
		}
		return src;
	}

	/// <summary>
	/// Starts a looping track beside those already playing; a track that StopBGM kept resumes where
	/// it stopped, and one already playing goes on.
	/// </summary>
	public static void StartBGM(string name) {
		AudioSource src = Get(bgm, ref bgmHolder, "BGM", name);
		src.loop = true;
		src.volume = bgmVol;
		if (!src.isPlaying) src.Play();
	}

	/// <summary>
	/// Stops the named track, or every track when the name is null. keep pauses it instead, for a
	/// caller that saved GetCurrentBGM to start the same tracks again later.
	/// </summary>
	public static void StopBGM(string name = null, bool keep = false) {
		foreach (KeyValuePair<string, AudioSource> kv in bgm) {
			if (name != null && kv.Key != name) continue;
			if (keep) kv.Value.Pause();
			else kv.Value.Stop();
		}
	}

	public static void StartSFX(string name, bool loop = false) {
		AudioSource src = Get(sfx, ref sfxHolder, "SFX", name);
		src.loop = loop;
		src.volume = sfxVol;
		src.Stop();
		src.Play();
	}

	public static void StopSFX(string name) {
		AudioSource src;
		if (sfx.TryGetValue(name, out src)) src.Stop();
	}

	public static bool IsPlayingSFX(string name) {
		AudioSource src;
		return sfx.TryGetValue(name, out src) && src.isPlaying;
	}

	public static bool IsPlayingBGM(string name) {
		AudioSource src;
		return bgm.TryGetValue(name, out src) && src.isPlaying;
	}

	/// <summary>The names of the tracks playing now; empty, never null, when none is.</summary>
	public static string[] GetCurrentBGM() {
		List<string> names = new List<string>();
		foreach (KeyValuePair<string, AudioSource> kv in bgm) {
			if (kv.Value.isPlaying) names.Add(kv.Key);
		}
		return names.ToArray();
	}

	public static void SetVolumeBGM(float volume) {
		bgmVol = volume;
		foreach (AudioSource src in bgm.Values) src.volume = volume;
	}

	public static void SetVolumeSFX(float volume) {
		sfxVol = volume;
		foreach (AudioSource src in sfx.Values) src.volume = volume;
	}
}
