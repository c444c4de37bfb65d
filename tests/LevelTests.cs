/*
 * Plays the example level through Level.Start and Level.Do and checks the lines it prints. Play
 * resets the shared static state, captures standard output and returns it as lines. Shown and On
 * pick fields out of the n-th show command, and Complete scripts a whole run of a level. The tests
 * run one at a time because they share Console output, PlayerPrefs and the engine's static lists.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's level with its commands, from clear PlayerPrefs and statics.
public class LevelTests {
	static string[] Play(params string[] commands) {
		// PlayerPrefs, volume and time scale are statics that earlier tests change. Level.Start
		// then clears the objects and pending invokes and rebuilds the scene.
		PlayerPrefs.saved.Clear();
		AudioListener.volume = 1;
		Time.timeScale = 1;
		var output = new StringWriter();
		Console.SetOut(output);
		Level.Start();
		foreach (var c in commands) Level.Do(c);
		// Splitting on \n and trimming \r gives the same lines whatever newline the platform
		// writes.
		return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
	}

	// The n-th printed line that starts with key, without the key.
	static string Shown(string[] output, string key, int n = 0) {
		// n counts show commands, so n = 1 is the second show. If there are fewer matching lines,
		// ElementAt throws.
		return output.Where(l => l.StartsWith(key + ": ")).ElementAt(n).Substring(key.Length + 2);
	}

	static string[] On(string[] output, int n = 0) { return Shown(output, "on", n).Split(' '); }

	static string[] Complete(int level, int seconds, params string[] prefs) {
		var commands = prefs.Select(p => "pref " + p).Append("pref LevelNo " + level).Append("wait " + seconds);
		// Waits the given seconds, then enters level + 2 tins, for example Tin1 to Tin3 for level
		// 1. The prefs are set before LevelNo, so a LevelNo among them is overwritten.
		commands = commands.Concat(Enumerable.Range(1, level + 2).Select(i => "enter Tin" + i));
		return Play(commands.Append("wait 2").Append("show").ToArray());
	}

	[Fact]
	public void TimerCountsDownTheLevelsTime() {
		// With LevelNo 2, 20 s against the 40 s of the second TimesForMissions entry in Build
		// leaves 0.50.
		Assert.Equal("0.50", Shown(Play("pref LevelNo 2", "wait 20", "show"), "fill"));
	}

	[Fact]
	public void TimeUpOpensGameOver() {
		var output = Play("wait 29", "show", "wait 2", "show");
		Assert.DoesNotContain("GameOver", On(output));
		Assert.Contains("GameOver", On(output, 1));
		Assert.DoesNotContain("abu", On(output, 1));
		Assert.DoesNotContain("TimeBar", On(output, 1));
		Assert.Contains("AdMob: interstitial shown", output);
	}

	[Fact]
	public void LastTinCompletesTheLevel() {
		var output = Play("wait 1", "enter Tin1", "enter Tin1", "enter Tin2", "show", "enter Tin3", "wait 0.6", "show", "wait 1", "show");
		Assert.DoesNotContain("LevelCompleted", On(output));
		// Build creates player, LevelCompleted, GameOver, abu, coinText and star1 in that order,
		// and On lists them in that order. Seeing these four in a row therefore means GameOver and
		// abu are off.
		Assert.Equal(new[] { "player", "LevelCompleted", "coinText", "star1" }, On(output, 1).Take(4));
		Assert.Contains("star3", On(output, 2));
		Assert.Equal("100", Shown(output, "coins", 1));
		// saved is a SortedDictionary, so its keys print in sorted order and the expected string
		// is fixed.
		Assert.Equal("coinscount=100 NoOfLevelsUnlocked1=2 starsforlevel1chapter1=3", Shown(output, "saved", 1));
		Assert.Contains("AdMob: interstitial shown", output);
	}

	[Theory]
	[InlineData(21, 1)]
	[InlineData(11, 2)]
	public void StarsFollowTimeLeftAndOnlyABetterResultIsSaved(int seconds, int stars) {
		var output = Complete(1, seconds);
		Assert.Equal(stars, On(output).Count(o => o.StartsWith("star")));
		Assert.Contains("starsforlevel1chapter1=" + stars, Shown(output, "saved"));
		Assert.Contains("starsforlevel1chapter1=3", Shown(Complete(1, seconds, "starsforlevel1chapter1 3"), "saved"));
		Assert.Contains("starsforlevel1chapter2=" + stars, Shown(Complete(1, seconds, "ChapterNo 2", "starsforlevel1chapter1 3"), "saved"));
	}

	[Fact]
	public void OnlyTheNewestLevelUnlocksTheNext() {
		Assert.Contains("NoOfLevelsUnlocked2=3", Shown(Complete(2, 1, "ChapterNo 2", "NoOfLevelsUnlocked2 2"), "saved"));
		Assert.Contains("NoOfLevelsUnlocked2=3", Shown(Complete(1, 1, "ChapterNo 2", "NoOfLevelsUnlocked2 3"), "saved"));
	}

	[Fact]
	public void LevelStartSetsUpAdsAndAnalytics() {
		var output = Play("wait 0.1");
		Assert.Contains("Unity Ads: initialized YOUR_UNITY_ADS_GAME_ID", output);
		Assert.Contains("Analytics: screen Playing Level", output);
		Assert.Contains("AdMob: interstitial loaded", output);
	}

	[Fact]
	public void RampSlowsOnlyWhileRising() {
		var output = Play("wait 0.1", "stay karna 1", "stay karna 2", "stay karna 2", "stay karna 1", "show");
		// The player starts at height 0, so the heights 1, 2, 2 and 1 rise twice. The expected (0,
		// 0.81, 8.10) is the start velocity (0, 1, 10) times 0.81, that is 0.9 for each rise.
		Assert.Equal("(0.00, 0.81, 8.10)", Shown(output, "velocity"));
	}

	[Fact]
	public void WaterEndsTheGame() {
		var output = Play("pref ChapterNo 3", "pref NoAds 1", "wait 0.1", "enter water", "wait 1.9", "show", "wait 0.2", "show", "wait 3", "show");
		Assert.Contains("Rain", On(output));
		Assert.DoesNotContain("GameOverPanel", On(output));
		Assert.Contains("GameOverPanel", On(output, 1));
		Assert.Single(output, "AdMob: interstitial shown");
		Assert.Equal("0", Shown(output, "volume", 2));
	}

	[Fact]
	public void RainOnlyInChapterThreeAndNoAdsWithoutNoAds() {
		var output = Play("pref ChapterNo 2", "wait 0.1", "enter water", "wait 5", "show");
		Assert.DoesNotContain("Rain", On(output));
		Assert.DoesNotContain("AdMob: interstitial shown", output);
		Assert.Equal("0", Shown(output, "volume"));
	}

	[Fact]
	public void FinishAndRestartCountLives() {
		var output = Play("wait 0.1", "enter Tin1", "enter finish", "show", "click restart", "wait 0.1", "show", "enter finish", "show");
		Assert.Contains("levelcomplete", On(output));
		Assert.Equal("Living=1", Shown(output, "saved"));
		Assert.Contains("Tin1", On(output, 1));
		Assert.DoesNotContain("levelcomplete", On(output, 1));
		Assert.Equal("Living=2", Shown(output, "saved", 2));
	}
}
