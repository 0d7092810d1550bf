// The first scene: Orientation (it loads the start scene) and the objects that live across scenes.
using System.Reflection;
using UnityEngine;

public static class OrientationScene
{
	public const string Name = "Orientation";

	public static void Build()
	{
		Make.Cam();
		Make.Obj("Orientation", null, typeof(Orientation));

		AudioPlayer audio = Make.Add<AudioPlayer>("AudioPlayer", null);
		audio.players = new AudioSource[4];
		for (int i = 0; i < audio.players.Length; i++) audio.players[i] = Make.Add<AudioSource>("Channel" + i, audio.gameObject);
		audio.bgmPlayer = Make.Add<AudioSource>("Music", audio.gameObject);
		audio.lobby = new[] { Clip("lobby", 60) };
		audio.bgm = new[] { Clip("bgm0", 60), Clip("bgm1", 60) };
		// every effect gets a short blank clip named after it
		foreach (FieldInfo f in typeof(AudioPlayer).GetFields())
			if (f.GetValue(audio) is AudioPlayer.customAudio a) a.audioClip = Clip(f.Name, 0.5f);

		Make.Obj("FacebookAPI", null, typeof(FacebookAPI));
		Make.Obj("InApp", null, typeof(InApp));
		GameObject appsFlyer = Make.Obj("AppsFlyerInterface", null, typeof(AppsFlyerInterface));
		Make.Obj("AppsFlyerTrackerCallbacks", appsFlyer, typeof(AppsFlyerTrackerCallbacks));
	}

	static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}
}
