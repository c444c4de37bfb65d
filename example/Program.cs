// The start: plays the engine's part. Builds the level as its scene file would, runs the frame loop
// and hands on what the player does, one command a line from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level {
	/// <summary>
	/// Builds and starts the level, then passes each line of standard input to Do until input ends;
	/// game time only moves on a wait command.
	/// </summary>
	static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start() {
		// Build is kept as the level's builder, so Engine.Load and every reload after
		// Application.LoadLevel clear the objects and pending invokes and build the scene afresh.
		Engine.level = Build;
		Engine.Load();
	}

	/// <summary>
	/// The parent is set before the active flag. An inactive parent still hides children that are
	/// themselves active, as with coinText under LevelCompleted.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		if (parent) o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	static void Build() {
		Application.loadedLevelName = "Level";
		var player = New("player", tag: "player");
		player.AddComponent<Collider>();
		player.AddComponent<Rigidbody>().velocity = new Vector3(0, 1, 10);
		player.AddComponent<ballscript>();
		var f = player.AddComponent<finishScript>();
		f.CountDown = new[] { 3, 4, 5 };
		f.Reward = new[] { 100, 150, 200 };
		f.TimesForMissions = new[] { 30f, 40f, 50f };
		f.LevelCompleted = New("LevelCompleted", active: false);
		f.GameOver = New("GameOver", active: false);
		f.abu = New("abu");
		f.coinText = New("coinText", f.LevelCompleted).AddComponent<Text>();
		f.stars = new[] { 1, 2, 3 }.Select(i => New("star" + i, f.LevelCompleted, false)).ToArray();
		f.TimeSlider = New("TimeSlider", New("TimeBar")).AddComponent<Image>();
		// Makes one Tin per count up to the largest CountDown entry: with 3, 4 and 5 this gives
		// Tin1 to Tin5, all active and tagged Tin.
		for (int i = 1; i <= f.CountDown.Max(); i++) New("Tin" + i, tag: "Tin").AddComponent<Collider>();
		var finish = New("finish");
		finish.AddComponent<Collider>();
		finish.AddComponent<levelcompletion>().levelcomplete = New("levelcomplete", active: false);
		New("karna").AddComponent<Collider>().gameObject.AddComponent<frictionlesskarna>();
		New("water", tag: "water").AddComponent<Collider>();
		var g = New("gameOver").AddComponent<gameOver>();
		g.GameOverPanel = New("GameOverPanel", active: false);
		g.Rain = New("Rain", active: false);
	}

	/// <summary>
	/// A command is a verb and space-separated arguments, such as "stay karna 2", and an unknown
	/// verb does nothing. Find skips objects that are not active in the hierarchy, so an enter or
	/// stay aimed at a hidden or missing object is dropped.
	/// </summary>
	public static void Do(string line) {
		var a = line.Split(' ');
		var player = GameObject.Find("player");
		var o = a.Length > 1 ? GameObject.Find(a[1]) : null;
		switch (a[0]) {
			case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); break;
			case "wait": Engine.Run(float.Parse(a[1])); break;
			case "enter":
			case "stay":
				if (!o) break;
				// stay first moves the player to height a[2], with x and z at 0, so the scripts
				// that get the message see the new position.
				if (a[0] == "stay") player.transform.position = new Vector3(0, float.Parse(a[2]), 0);
				var message = a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerStay";
				// Both sides get the message, the player first, and each is handed the other's
				// collider.
				player.SendMessage(message, o.GetComponent<Collider>());
				o.SendMessage(message, player.GetComponent<Collider>());
				break;
			case "click": GameObject.Find("finish").GetComponent<levelcompletion>().restart(); break;
			case "show":
				var f = player.GetComponent<finishScript>();
				Console.WriteLine("on: " + string.Join(" ", Engine.objects.Where(x => x.activeInHierarchy).Select(x => x.name)));
				Console.WriteLine("coins: " + f.coinText.text);
				Console.WriteLine("fill: " + f.TimeSlider.fillAmount.ToString("0.00"));
				Console.WriteLine("velocity: " + player.GetComponent<Rigidbody>().velocity);
				Console.WriteLine("volume: " + AudioListener.volume);
				Console.WriteLine("saved: " + string.Join(" ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
				break;
		}
	}
}
