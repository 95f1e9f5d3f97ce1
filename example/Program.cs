// The host's part: builds one scene from every script of src/, wired as the engine's inspector would,
// runs its frames in the engine stand-in, plays the player's part at set times and prints what it shows.
using UnityEngine;
using UnityEngine.UI;

// Reset empties the scene, the pending calls and PlayerPrefs, and zeroes the scripts' statics. It
// must therefore come before the SetString calls below. The first argument becomes
// Application.loadedLevelName.
Engine.Reset (args.Length > 0 ? args[0] : "Level1 Target Shooting");
// The second and third arguments set SoundStatus and MusicStatus, each "ON" when left out. The
// audioControllerSound test checks the volume right after AddComponent, with no frame run, so both
// must be set before the scene is built.
PlayerPrefs.SetString ("SoundStatus", args.Length > 1 ? args[1] : "ON");
PlayerPrefs.SetString ("MusicStatus", args.Length > 2 ? args[2] : "ON");

// The briefing and the range.
var writer = Add<TypeWriter> ("Briefing");
writer.message = "Soldier, the range is open.";
writer.textComp = Add<Text> ("BriefingText");
writer.TypingAudio = Add<AudioSource> ("TypingAudio");
var down = Add<TargetsDown> ("Targets");
// Five disabled animators, one per target. The report prints each target's Animator as one digit,
// e.g. "01000" when only the second is up.
down.targets = Enumerable.Range (1, 5).Select (i => Idle ("Target" + i).gameObject).ToArray ();
var starter = Add<AnimatorStartTime> ("Signs");
// Four more disabled animators, printed in the report after the targets' digits.
starter.anim = Enumerable.Range (1, 4).Select (i => Idle ("Sign" + i)).ToArray ();
var stand = Add<TargetShooting> ("Stand");
stand.transform.position = new Vector3 (0f, 1f, 30f);
stand.TotalCount = 4;
stand.Target = new GameObject ("Target");
stand.TargetAddText = new GameObject ("+1");
// Prefabs sit outside the scene, so GameObject.Find sees only their clones. Instantiate copies the
// DestroyClones component into every clone.
var debris = Enumerable.Range (1, 4).Select (i => Engine.Prefab ("Debris" + i)).ToArray ();
foreach (var piece in debris) piece.AddComponent<DestroyClones> ();
(stand.DestroyedTarget1, stand.DestroyedTarget2, stand.DestroyedTarget3, stand.DestroyedTarget4) = (debris[0], debris[1], debris[2], debris[3]);

// The wildlife, the ambience and the music.
var flock = Add<BirdsAI> ("Flock");
flock.TotalBirds = 6;
flock.idle2 = true;
flock.Bird = new GameObject ("Bird");
// The bird starts with its path mover off; the flock test expects it on one frame after the weapon
// fires.
flock.Bird.AddComponent<hoMove> ().enabled = false;
flock.anim = flock.Bird.AddComponent<Animator> ();
// A prefab, so the report's search for DeadBird(Clone) finds only a spawned body.
flock.DeadBody = Engine.Prefab ("DeadBird");
flock.Sounds = Add<AudioSource> ("BirdSounds");
flock.idleSound = new AudioClip ("bird call");
var eagle = Add<EagleDeath> ("EagleSpot");
eagle.Eagle = new GameObject ("Eagle");
eagle.DeadEagle = Engine.Prefab ("DeadEagle");
var goat = Add<GoatAI> ("GoatAI");
goat.Goat = new GameObject ("Goat");
// Kept so the report can print whether the goat's source is muted.
var bleat = goat.Goat.AddComponent<AudioSource> ();
goat.Goat.AddComponent<GotsSounds> ();
goat.GoatAnimator = goat.Goat.AddComponent<Animator> ();
goat.GoatTarget = new GameObject ("GoatSpot");
goat.GoatTarget.transform.position = new Vector3 (12f, 0f, 16f);
goat.Goatidle2 = true;
goat.RuningSpeed = 5;
var horse = Add<HorseSounds> ("HorseSounds");
horse.one = Add<Image> ("Overlay");
horse.one.color = new Color (0f, 0f, 0f, 0f);
horse.Parent = new GameObject ("Horse");
(horse.Snif, horse.Walk, horse.Run, horse.Hiss) = (new GameObject ("Snif"), new GameObject ("Walk"), new GameObject ("Run"), new GameObject ("Hiss"));
horse.walking = true;
var ambience = Add<ExtraEnvirmntSounds> ("Ambience");
ambience.ExtraSounds = Add<AudioSource> ("ExtraSounds");
(ambience.Audio1, ambience.Audio2) = (new AudioClip ("forest"), new AudioClip ("eagle cry"));
var track = Add<AudioSource> ("Music");
// Added to the object that already holds the music source. The volume set from MusicStatus
// therefore reaches that source: 1 for "ON" and 0 for "OFF" in the tests.
track.gameObject.AddComponent<audioControllerSound> ();
// Only its name matters here: the delAlMove test expects an object of this name to be gone after A
// is pressed.
new GameObject ("HOTween : 4");
var chase = Add<delAlMove> ("Dinos");
chase.target = new GameObject ("Prey");
chase.target.transform.position = new Vector3 (0f, 0f, 60f);
chase.dino = new[] { Add<hoMove> ("Dino1").gameObject, Add<hoMove> ("Dino2").gameObject };
chase.dino[1].transform.position = new Vector3 (20f, 0f, 0f);

// Each entry holds a time in seconds, a line to print (null for a report only) and an action.
// Times must rise, because a step back gives Run a negative span and so no frames.
var timeline = new (float at, string what, Action act)[] {
	(2f, "hits the target", stand.DandI), (2.5f, null, Report), (4f, "shoots a bird", flock.BirdDied),
	(6f, "shoots the eagle", eagle.DeadEagleMethod), (7f, null, Report), (8f, "fires the weapon", () => WeaponBehavior.AnimalAttack = true),
	(10f, "lets the wolf attack", () => AnimalsAI.isWolfAttack = goat.GoatRun = true), (12f, "presses A", () => Engine.Press (KeyCode.A)),
	(12.1f, null, Report), (14f, "makes the horse run", horse.RunSound), (20f, null, Report), (40f, null, Report)
};
foreach (var (at, what, act) in timeline) {
	// Advances to the entry's time. For example, from 2.0 s to 2.5 s Run rounds 0.5 / 0.02 to 25
	// frames, so float error in Time.time neither drops nor adds a frame.
	Engine.Run (at - Time.time);
	if (what != null) Console.WriteLine ($"{Time.time:0.00} s: the player {what}");
	// The action runs between frames, so scripts see its effect from the next frame on.
	act ();
}

void Report () {
	// One character per behaviour: "1" when enabled, "0" when not.
	string On (IEnumerable<Behaviour> all) => string.Concat (all.Select (b => b.enabled ? "1" : "0"));
	string Names (IEnumerable<GameObject> all) => string.Join (" ", all.Where (go => go.activeSelf).Select (go => go.name));
	Console.WriteLine ($"--- {Time.time:0.00} s in {Application.loadedLevelName}");
	Console.WriteLine ($"briefing: \"{writer.textComp.text.Replace ("\n", " ")}\"");
	Console.WriteLine ($"targets up: {On (down.targets.Select (t => t.GetComponent<Animator> ()))}, animators up: {On (starter.anim)}");
	Console.WriteLine ($"targets: AssignedValue {TargetShooting.AssignedValue}, TargetShow {TargetShooting.TargetShow}; animals: TotalAnimals {AnimalsAI.TotalAnimals}, TargetShow {AnimalsAI.TargetShow}");
	// Find skips inactive objects and gives null for a missing name; the next line filters those
	// nulls out.
	var spawned = new[] { "Debris1", "Debris2", "Debris3", "Debris4", "DeadBird", "DeadEagle" }.Select (n => GameObject.Find (n + "(Clone)"));
	Console.WriteLine ($"spawned: {Names (spawned.Where (go => go != null))}");
	Console.WriteLine ($"music volume {track.volume}; muted: birds {flock.Sounds.mute}, goat {bleat.mute}; horse sounds on: {Names (new[] { horse.Snif, horse.Walk, horse.Run, horse.Hiss })}");
	Console.WriteLine ($"played: ambience [{string.Join (", ", ambience.ExtraSounds.played.Select (c => c.name))}], birds {flock.Sounds.played.Count} x {flock.idleSound.name}");
	Console.WriteLine ($"goat at {goat.Goat.transform.position}, dinos at {chase.dino[0].transform.position} and {chase.dino[1].transform.position}");
}

// The object enters the scene when constructed, so AddComponent sends Awake at once, before any
// frame.
static T Add<T> (string name) where T : Component, new() => new GameObject (name).AddComponent<T> ();

// A disabled animator, for scripts expected to switch it on.
static Animator Idle (string name) {
	var animator = Add<Animator> (name);
	animator.enabled = false;
	return animator;
}
