/*
 * Runs each script of src through Engine and checks what it leaves behind. Every test wires its
 * objects by hand, advances frames with Engine.Run, and asserts on enabled flags, active objects,
 * positions, statics and the clips each AudioSource recorded. Because the scene, pending calls and
 * script statics are all static, the assembly attribute stops tests from running in parallel.
 * Flock, Horse and Ambience build the objects that several sound tests share. Most checks fall
 * midway between frames, e.g. 1.1 s for a call due at 1.02 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a script, then the branches they rest on. Start runs in the first frame (0.02 s),
// so a call the scripts delay by d seconds lands at d + 0.02.
public class ScriptTests {
	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts at time 0 with an empty
	/// scene, no PlayerPrefs and zeroed statics.
	/// </summary>
	public ScriptTests () { Engine.Reset (); }

	static T Add<T> (string name) where T : Component, new() => new GameObject (name).AddComponent<T> ();

	/// <summary>
	/// Disabled animators named Anim0, Anim1 and so on, for scripts expected to enable them.
	/// </summary>
	static Animator[] Idle (int count) => Enumerable.Range (0, count).Select (i => { var a = Add<Animator> ("Anim" + i); a.enabled = false; return a; }).ToArray ();

	/// <summary>
	/// One digit per animator, e.g. "110000" when the first two are enabled.
	/// </summary>
	static string On (IEnumerable<Animator> animators) => string.Concat (animators.Select (a => a.enabled ? "1" : "0"));

	/// <summary>
	/// Compares within 1e-3, as positions built from many float steps drift slightly.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) => Assert.True ((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

	static BirdsAI Flock () {
		var flock = Add<BirdsAI> ("Flock");
		flock.transform.position = new Vector3 (4f, 5f, 6f);
		flock.TotalBirds = 5;
		flock.idle2 = true;
		flock.Bird = new GameObject ("Bird");
		flock.Bird.AddComponent<hoMove> ().enabled = false;
		flock.anim = flock.Bird.AddComponent<Animator> ();
		// A prefab outside the scene, so Find later sees only the spawned clone.
		flock.DeadBody = Engine.Prefab ("DeadBird");
		flock.Sounds = Add<AudioSource> ("BirdSound");
		flock.idleSound = new AudioClip ("idle");
		return flock;
	}

	static HorseSounds Horse () {
		var horse = Add<HorseSounds> ("Horse");
		horse.one = Add<Image> ("Overlay");
		horse.one.color = new Color (0f, 0f, 0f, 0f);
		horse.Parent = new GameObject ("HorseBody");
		// Starts hidden; the GotsSounds test expects the script to show it again while no flag is
		// set.
		horse.Parent.SetActive (false);
		horse.Snif = new GameObject ("Snif");
		horse.Walk = new GameObject ("Walk");
		horse.Run = new GameObject ("Run");
		horse.Hiss = new GameObject ("Hiss");
		horse.walking = true;
		return horse;
	}

	static ExtraEnvirmntSounds Ambience () {
		var ambience = Add<ExtraEnvirmntSounds> ("Ambience");
		ambience.ExtraSounds = Add<AudioSource> ("ExtraSounds");
		ambience.Audio1 = new AudioClip ("forest");
		ambience.Audio2 = new AudioClip ("eagle");
		return ambience;
	}

	[Fact]
	public void AnimatorStartTimeSwitchesAnimatorsOnTwoSecondsApart () {
		var starter = Add<AnimatorStartTime> ("Range");
		starter.anim = Idle (6);
		// Each pair is a time to run to and the expected digits. With Start at 0.02 s, switches
		// are expected at 1.02, 3.02, 5.02 and 7.02 s, so 1.1 s shows one animator on and 7.1 s
		// shows four.
		foreach (var (until, on) in new[] { (0.9f, "000000"), (1.1f, "100000"), (3.1f, "110000"), (5.1f, "111000"), (7.1f, "111100") }) {
			// Runs only the gap, e.g. 1.1 − 0.9 = 0.2 s, which is 10 frames.
			Engine.Run (until - Time.time);
			Assert.Equal (on, On (starter.anim));
		}
		// By 7.1 s only four animators are on, so the last two methods are called directly.
		starter.anim5 ();
		starter.anim6 ();
		Assert.Equal ("111111", On (starter.anim));
	}

	[Fact]
	public void TargetsDownRaisesTheTargetsInItsOrder () {
		var down = Add<TargetsDown> ("Targets");
		var animators = Idle (5);
		down.targets = animators.Select (a => a.gameObject).ToArray ();
		// Expected order: second target by 1.1 s, first by 2.4 s, then one more at each later
		// check until all five are up at 3.1 s.
		foreach (var (until, up) in new[] { (0.9f, "00000"), (1.1f, "01000"), (2.4f, "11000"), (2.6f, "11100"), (2.8f, "11110"), (3.1f, "11111") }) {
			Engine.Run (until - Time.time);
			Assert.Equal (up, On (animators));
		}
	}

	[Fact]
	public void TargetShootingCountsAHitAndBreaksTheTarget () {
		var stand = Add<TargetShooting> ("Stand");
		stand.transform.position = new Vector3 (1f, 2f, 3f);
		stand.TotalCount = 4;
		stand.Target = new GameObject ("Target");
		stand.TargetAddText = new GameObject ("+1");
		stand.DestroyedTarget1 = Engine.Prefab ("Piece1");
		stand.DestroyedTarget2 = Engine.Prefab ("Piece2");
		stand.DestroyedTarget3 = Engine.Prefab ("Piece3");
		stand.DestroyedTarget4 = Engine.Prefab ("Piece4");
		// Preset to a nonzero value, so the (4, 0) after start-up shows the script resetting it.
		TargetShooting.TargetShow = 7;
		Engine.Run (0.1f);
		Assert.Equal ((4, 0), (TargetShooting.AssignedValue, TargetShooting.TargetShow));
		// Called between frames; the +1 text shows up only after the next frame.
		stand.DandI ();
		Assert.False (stand.TargetAddText.activeSelf);
		Engine.Run (0.02f);
		Assert.True (stand.TargetAddText.activeSelf);
		// One hit takes AssignedValue from 4 to 3 and TargetShow from 0 to 1, hides the target and
		// drops four pieces at the stand's position.
		Assert.Equal ((3, 1), (TargetShooting.AssignedValue, TargetShooting.TargetShow));
		Assert.Null (GameObject.Find ("Target"));
		for (var i = 1; i <= 4; i++)
			Near (stand.transform.position, GameObject.Find ($"Piece{i}(Clone)").transform.position);
	}

	[Fact]
	public void DestroyClonesRemovesASpawnedCopyAfterTwoSeconds () {
		var debris = Engine.Prefab ("Debris");
		debris.AddComponent<DestroyClones> ();
		// The clone's DestroyClones starts in the next frame at 0.02 s. It is expected to still
		// exist at 1.9 s and to be gone by 2.1 s.
		UnityEngine.Object.Instantiate (debris, new Vector3 (), Quaternion.identity);
		Engine.Run (1.9f);
		Assert.NotNull (GameObject.Find ("Debris(Clone)"));
		Engine.Run (0.2f);
		Assert.Null (GameObject.Find ("Debris(Clone)"));
	}

	[Theory]
	[InlineData ("Level2 Target Shooting", "Soldier you have to hit 8 number\n of targets in 35 seconds.\nBe focused and manage your time properly.")]
	[InlineData ("Level11 Target Shooting", "Keep low.")]
	public void TypeWriterTypesTheLevelsBriefingALetterAtATime (string level, string briefing) {
		Engine.Reset (level);
		var writer = Add<TypeWriter> ("Briefing");
		writer.message = "Keep low.";
		writer.textComp = Add<Text> ("BriefingText");
		// The placeholder shows that the first frame replaces the text rather than appending to
		// it.
		writer.textComp.text = "placeholder";
		writer.TypingAudio = Add<AudioSource> ("Typing");
		Engine.Run (0.02f);
		Assert.Equal (briefing.Substring (0, 1), writer.textComp.text);
		Engine.Run (0.22f);
		// The second letter is expected by 0.24 s, within 0.22 s of the first.
		Assert.Equal (briefing.Substring (0, 2), writer.textComp.text);
		Engine.Run (25f);
		Assert.Equal (briefing, writer.textComp.text);
		// One recorded typing clip per letter of the briefing.
		Assert.Equal (briefing.Length, writer.TypingAudio.played.Count);
	}

	[Fact]
	public void BirdsAIIdlesFliesOffWhenShotAtAndDies () {
		PlayerPrefs.SetString ("SoundStatus", "ON");
		// Preset to 3; after 13.1 s the test expects TargetShow 0, TotalAnimals equal to the five
		// birds, and two idle calls.
		AnimalsAI.TargetShow = 3;
		var flock = Flock ();
		Engine.Run (13.1f);
		Assert.Equal ((5, 0), (AnimalsAI.TotalAnimals, AnimalsAI.TargetShow));
		Assert.Equal (new[] { "idle", "idle" }, flock.Sounds.played.Select (c => c.name));
		Assert.True (flock.anim.GetBool ("idle2"));
		Assert.False (flock.Sounds.mute);
		WeaponBehavior.AnimalAttack = true;
		Engine.Run (0.02f);
		Assert.True (flock.anim.GetBool ("gofly") && flock.anim.GetBool ("fly") && flock.Bird.GetComponent<hoMove> ().enabled);
		// The shot lands at 13.12 s. isRunfalse is expected false at 43.02 s and true with the
		// birds muted at 43.22 s, about 30 s later.
		Engine.Run (29.9f);
		Assert.False (AnimalsAI.isRunfalse);
		Engine.Run (0.2f);
		Assert.True (AnimalsAI.isRunfalse && flock.Sounds.mute);
		flock.BirdDied ();
		Assert.False (flock.Bird.activeSelf);
		// The kill moves one animal from TotalAnimals to TargetShow and leaves a body at the
		// flock's position, gone within 5.1 s.
		Assert.Equal ((4, 1), (AnimalsAI.TotalAnimals, AnimalsAI.TargetShow));
		Near (flock.transform.position, GameObject.Find ("DeadBird(Clone)").transform.position);
		Engine.Run (5.1f);
		Assert.Null (GameObject.Find ("DeadBird(Clone)"));
	}

	[Fact]
	public void EagleDeathSwapsTheEagleForItsBody () {
		var death = Add<EagleDeath> ("EagleSpot");
		death.transform.position = new Vector3 (7f, 8f, 9f);
		death.Eagle = new GameObject ("Eagle");
		death.DeadEagle = Engine.Prefab ("DeadEagle");
		// Called before any frame; one frame later the eagle is hidden. The body is gone by 5.02
		// s.
		death.DeadEagleMethod ();
		Engine.Run (0.02f);
		Assert.Null (GameObject.Find ("Eagle"));
		Near (death.transform.position, GameObject.Find ("DeadEagle(Clone)").transform.position);
		Engine.Run (5f);
		Assert.Null (GameObject.Find ("DeadEagle(Clone)"));
	}

	[Fact]
	public void GoatAIRunsToItsSpotWhenTheWolfAttacksUntilItDies () {
		var goat = Add<GoatAI> ("GoatAI");
		goat.Goat = new GameObject ("Goat");
		goat.GoatAnimator = goat.Goat.AddComponent<Animator> ();
		goat.GoatTarget = new GameObject ("GoatSpot");
		goat.GoatTarget.transform.position = new Vector3 (3f, 0f, 4f);
		goat.Goatidle2 = goat.GoatRun = true;
		goat.RuningSpeed = 5;
		Engine.Run (0.1f);
		Assert.True (goat.GoatAnimator.GetBool ("idle2"));
		Near (new Vector3 (), goat.Goat.transform.position);
		AnimalsAI.isWolfAttack = true;
		Engine.Run (0.5f);
		// At RuningSpeed 5 the goat moves 0.1 units per 0.02 s frame. After 25 frames it is 2.5
		// units along the unit direction (0.6, 0, 0.8) to (3, 0, 4), at (1.5, 0, 2), and faces
		// that direction.
		Near (new Vector3 (1.5f, 0f, 2f), goat.Goat.transform.position);
		Near (new Vector3 (0.6f, 0f, 0.8f), goat.Goat.transform.rotation * new Vector3 (0f, 0f, 1f));
		Assert.True (goat.GoatAnimator.GetBool ("run"));
		Engine.Run (1f);
		// The remaining 2.5 units take 25 frames, so after 50 it is expected to rest on the spot.
		Near (new Vector3 (3f, 0f, 4f), goat.Goat.transform.position);
		// The spot moves back to the origin, so a dead goat that still followed it would fail the
		// last check.
		goat.GoatTarget.transform.position = new Vector3 ();
		goat.GoatDeathMethod ();
		Assert.True (goat.GoatAnimator.GetBool ("die") && AnimalsAI.isRunfalse);
		goat.GoatDeath = true;
		Engine.Run (0.1f);
		Assert.False (AnimalsAI.isRunfalse);
		Near (new Vector3 (3f, 0f, 4f), goat.Goat.transform.position);
	}

	[Fact]
	public void HorseSoundsSwitchOnWhenTheOverlayClears () {
		PlayerPrefs.SetString ("SoundStatus", "ON");
		var horse = Horse ();
		var hiss = horse.Hiss.AddComponent<AudioSource> ();
		// Walk is expected on by 1.1 s, Snif by 5.1 s and Hiss by 8.1 s, with only Walk left at
		// 14.5 s. Switching Hiss on plays its source once.
		foreach (var (until, on) in new[] { (0.9f, ""), (1.1f, "Walk"), (5.1f, "Walk Snif"), (8.1f, "Walk Snif Hiss"), (14.5f, "Walk") }) {
			Engine.Run (until - Time.time);
			Assert.Equal (on, string.Join (" ", new[] { horse.Walk, horse.Snif, horse.Hiss, horse.Run }.Where (s => s.activeSelf).Select (s => s.name)));
		}
		Assert.Single (hiss.played);
		horse.RunSound ();
		Assert.True (horse.Run.activeSelf && horse.Parent.activeSelf);
	}

	[Fact]
	public void ExtraEnvirmntSoundsPlaysTheAmbience () {
		PlayerPrefs.SetString ("SoundStatus", "ON");
		var ambience = Ambience ();
		Engine.Run (10.1f);
		// Expected volume is 0.9 by 10.1 s, three clips by 17.1 s and volume 1 by 23.1 s.
		Assert.Equal (0.9f, ambience.ExtraSounds.volume);
		Engine.Run (7f);
		Assert.Equal (new[] { "forest", "eagle", "forest" }, ambience.ExtraSounds.played.Select (c => c.name));
		Engine.Run (6f);
		Assert.Equal (1f, ambience.ExtraSounds.volume);
	}

	[Fact]
	public void NothingPlaysWhenSoundStatusIsNotOn () {
		PlayerPrefs.SetString ("SoundStatus", "OFF");
		var flock = Flock ();
		var ambience = Ambience ();
		var horse = Horse ();
		Engine.Run (25f);
		Assert.Empty (flock.Sounds.played);
		Assert.Empty (ambience.ExtraSounds.played);
		Assert.False (horse.Walk.activeSelf || horse.Snif.activeSelf || horse.Hiss.activeSelf);
	}

	[Fact]
	public void GotsSoundsFollowsSoundStatusAndPauseMenuAndHaltFlagsWin () {
		// The first frame runs with sound OFF, so the goat must start muted.
		PlayerPrefs.SetString ("SoundStatus", "OFF");
		var goat = Add<AudioSource> ("GoatSounds");
		goat.gameObject.AddComponent<GotsSounds> ();
		var flock = Flock ();
		var horse = Horse ();
		Engine.Run (0.02f);
		Assert.True (goat.mute);
		PlayerPrefs.SetString ("SoundStatus", "ON");
		// Each flag is set alone for one frame, then cleared for one. The birds are expected muted
		// for every flag but IsMF, the third, hence i != 2.
		var flags = new Action<bool>[] { v => GUIControls.IsPaused = v, v => GUIControls.IsMC = v, v => GUIControls.IsMF = v, v => AnimalsAI.isRunfalse = v };
		for (var i = 0; i < flags.Length; i++) {
			flags[i] (true);
			Engine.Run (0.02f);
			Assert.True (goat.mute);
			Assert.Equal (i != 2, flock.Sounds.mute);
			Assert.False (horse.Parent.activeSelf);
			flags[i] (false);
			Engine.Run (0.02f);
			Assert.False (goat.mute || flock.Sounds.mute);
			Assert.True (horse.Parent.activeSelf);
		}
	}

	[Theory]
	[InlineData ("ON", 1f)]
	[InlineData ("OFF", 0f)]
	[InlineData ("", 0.5f)]
	public void AudioControllerSoundSetsTheMusicVolumeAtAwake (string music, float volume) {
		PlayerPrefs.SetString ("MusicStatus", music);
		var player = new GameObject ("Music");
		var sources = new[] { player.AddComponent<AudioSource> (), player.AddComponent<AudioSource> () };
		foreach (var s in sources) s.volume = 0.5f;
		player.AddComponent<audioControllerSound> ();
		// No frame runs, so the volume must be set on every source of the object during Awake.
		Assert.All (sources, s => Assert.Equal (volume, s.volume));
	}

	[Fact]
	public void DelAlMoveSendsTheDinosAtTheTargetOnA () {
		new GameObject ("HOTween : 4");
		var chase = Add<delAlMove> ("Dinos");
		chase.target = new GameObject ("Prey");
		chase.target.transform.position = new Vector3 (0f, 0f, 20f);
		chase.dino = new[] { Add<hoMove> ("Dino1").gameObject, Add<hoMove> ("Dino2").gameObject };
		chase.dino[1].transform.position = new Vector3 (20f, 0f, 20f);
		Engine.Run (0.1f);
		Assert.NotNull (GameObject.Find ("HOTween : 4"));
		Engine.Press (KeyCode.A);
		// Two frames: the key counts in the first. Each dino is then expected 2 units nearer the
		// prey, the first from the origin to (0, 0, 2) and the second from (20, 0, 20) to (18, 0,
		// 20).
		Engine.Run (0.04f);
		Assert.Null (GameObject.Find ("HOTween : 4"));
		Assert.All (chase.dino, d => Assert.False (d.GetComponent<hoMove> ().enabled));
		Near (new Vector3 (0f, 0f, 2f), chase.dino[0].transform.position);
		Near (new Vector3 (18f, 0f, 20f), chase.dino[1].transform.position);
	}
}
