/*
 * Drives the game's menus through Play, which runs a script of commands (click object and method,
 * key, wait, pref, screen) and returns a text log of scene changes, music, analytics, ads and
 * screen dumps. Each test asserts on that log. Start and Pack1 are used unqualified from Host.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Host;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {

	[Fact]
	public void StartScreenStartsTheServicesPlayLeadsToPackSelectAndEscapeQuits () {
		// Start is expected twice: once at launch and again after Escape returns from pack select.
		Assert.Equal (Start + "scene: main\n" + Start, Play ("click PlayButton PlayGame\nkey Escape\nkey Escape\nscreen\n"));
	}

	[Fact]
	public void LeaderboardAndAchievementsShowWhatWasReported () {
		string output = Play (Pack1 + "click Level1 RunLevel\nwait 3\nclick LevelFinished OnButtonContinue\nkey Escape\nkey Escape\n"
			+ "click Leaderboard ShowLeaderboard\nclick Leaderboard ShowAchievments\n");
		Assert.EndsWith (Start + "leaderboard LEADERBOARD_ID: 1\nachievements: ACHIEVEMENT_ID_FIRST_LEVEL\n", output);
	}

	[Fact]
	public void PackSelectPlaysMusicOpensThePacksLevelMapAndEscapeGoesBack () {
		string output = Play ("pref soundOn 1\nclick PlayButton PlayGame\nclick PackSelect OpenLevelPack 2\nkey Escape\nkey Escape\n");
		Assert.Contains ("scene: main\nplay: Arcade Spring\nscene: mapselect\nanalytics: Pack-2\n", output);
		Assert.Contains ("scene: main\nplay: Arcade Spring\nscene: start\n", output);
	}

	[Fact]
	public void PackSelectShowsAnAdOnReturnFromALevelOnlyAfter60SecondsAndThenNotFor60More () {
		const string level = "click Level1 RunLevel\nkey Escape\nkey Escape\nclick PackSelect OpenLevelPack 1\n";
		Assert.DoesNotContain ("ad: ", Play (Pack1 + level));
		// A return from a level gives no ad without a wait. After wait 60, two returns log exactly
		// one ad, because the second return falls within 60 seconds of the first.
		Assert.Single (Regex.Matches (Play (Pack1 + "wait 60\n" + level + level), "ad: "));
	}

	[Fact]
	public void LevelMapShowsTimesLocksTheTileAfterAnUnplayedLevelAndStartsLevels () {
		// Level1 has time 12, so it shows "12 s". Level2's pref of 0 shows "SKIPED". Level3 is
		// unplayed and shows "-", so Level4 is locked with blank text.
		string output = Play ("pref soundOn 1\npref reztime-level1-1 12\npref reztime-easy1 0\n" + Pack1
			+ "click Level4 RunLevel\nscreen\nclick Level3 RunLevel\n");
		Assert.Contains ("scene: mapselect\nanalytics: Pack-1\nplay: Arcade The Boss\n", output);
		Assert.Contains ("Level1/Result (0, 0) \"12 s\"\nLevel1/Text (0, 0) \"1\"\n", output);
		Assert.Contains ("Level2/Result (0, 0) \"SKIPED\"\nLevel2/Text (0, 0) \"2\"\n", output);
		Assert.Contains ("Level3/Result (0, 0) \"-\"\nLevel3/Text (0, 0) \"3\"\n", output);
		Assert.Contains ("Level4 (0, 0) [box_locked]\nLevel4/Result (0, 0) \"\"\nLevel4/Text (0, 0) \"\"\n", output);
		// Clicking the locked Level4 starts nothing. Only Level3 reaches the game scene.
		Assert.Single (Regex.Matches (output, "scene: game"));
		Assert.EndsWith ("scene: game\n", output);
	}
}
