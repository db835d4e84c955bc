/*
 * Plays levels end to end through Host.Play and checks the printed log: scene changes, analytics
 * and design events, scores, achievements, ads, and screen dumps of positions and texts. Most
 * tests open pack 1, start its first tile and wait a number of seconds, 50 frames each, before
 * reading the last scene or a position. Maps come from Host.Map and are registered for pack 1's
 * levels in order. A test without maps relies on the level text file that Resources.Load finds in
 * the Resources folder next to the binary.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Host;

public class LevelTests {
	const string Level1 = Pack1 + "click Level1 RunLevel\n";
	static readonly string Lava = Map ("1", "5");
	static readonly string Boxed = Map ("6,1,7,0,3,5", "2,2,2,0,2,2");

	[Fact]
	public void LevelIsBuiltFromItsMap () {
		string output = Play ("pref soundOn 1\n" + Level1 + "wait 1\nscreen\n", Boxed);
		// With soundOn at 1, a loop clip plays right after the level's analytics screen and design
		// event.
		Assert.Contains ("analytics: Level-level1-1\nevent: Play level:level1-1\nplay: loop", output);
		// Cells sit 2.56 apart on x and rows step down by 2.56, so the fifth column prints 10.24,
		// the sixth 12.8, and the second row has y = -2.56.
		foreach (string line in new[] { "Countdown (0, 0) \"1s\"", "LevelNumber (0, 0) \"Level 1\"", "Block2 (0, -0)", "Block3 (5.12, -0)",
			"Finish (10.24, -0)", "KillBlock (12.8, -0)", "Block (0, -2.56)", "ground (6.4, -10.56)", "Player (" }) {
			Assert.Contains (line, output);
		}
	}

	[Fact]
	public void AMissingMapGoesBackToTheLevelMap () {
		// A null registered map makes the level leave game for mapselect within five frames.
		Assert.Contains ("scene: game\nanalytics: Level-level1-1\nevent: Play level:level1-1\nscene: mapselect\n", Play (Level1 + "wait 0.1\n", (string)null));
	}

	[Theory]
	[InlineData ("tap\n", "levelcompleted")]
	[InlineData ("", "levellost")]
	public void HeroRunsTurnsAtAWallAndJumpsOverItOnATap (string tap, string scene) {
		// The tap lands on the eleventh frame. With it the run ends in levelcompleted within 200
		// more frames, and without it in levellost.
		string output = Play (Level1 + "wait 0.2\n" + tap + "wait 4\n", Map ("0,0,0,2,0,0,0,1,0", "3,2,2,2,2,2,2,2,5"));
		Assert.Equal (scene, LastScene (output));
	}

	[Theory]
	[InlineData ("finish's side turns the hero into lava", "levellost", "3,0,1,0", "2,2,2,5")]
	[InlineData ("an enemy's side loses", "levellost", "2,1,0,0,4", "2,2,2,2,2")]
	[InlineData ("an enemy's top does not", "game", "0,0,0,0,0,0,0,0,0,1", "0,0,0,0,0,0,0,0,0,4", "2,2,2,2,2,2,2,2,2,2")]
	[InlineData ("the ground loses", "levellost", "0,1", "0,2")]
	public void HeroContacts (string rule, string scene, params string[] rows) {
		Assert.True (scene == LastScene (Play (Level1 + "wait 2\n", Map (rows))), rule);
	}

	[Fact]
	public void CameraFollowsTheHeroWithCloudParallaxAndEscapeLeaves () {
		string output = Play (Level1 + "wait 0.5\nscreen\nkey Escape\n", Boxed);
		string hero = Position (output, "Player"), clouds = Position (output, "CloudsLayer0");
		Assert.StartsWith (hero, Position (output, "Main Camera"));
		Assert.NotEqual (hero, clouds);
		Assert.NotEqual (clouds, Position (output, "CloudsLayer1"));
		Assert.EndsWith ("scene: mapselect\n", output);
	}

	[Fact]
	public void EnemiesWalkTurnExplodeInLavaAndVanishAtTheGround () {
		string output = Play (Level1 + "wait 3\nscreen\n", Map ("2,1,2,0,0,4,0,2,4", "2,2,2,0,5,2,0,2,2"));
		Assert.Equal ("game", LastScene (output));
		// After 150 frames no Enemy is printed and exactly one enemy_explode copy is active.
		Assert.DoesNotContain ("Enemy (", output);
		Assert.Single (Regex.Matches (output, "enemy_explode \\("));
	}

	[Fact]
	public void LevelFinishedSavesTheTimeShowsItReportsAndContinuesToTheLevelMap () {
		// No map is registered here, so level 1 is read from the Resources folder, and the run
		// finishes within 3 s.
		string output = Play (Level1 + "wait 3\nscreen\nclick LevelFinished OnButtonContinue\nscreen\n");
		Assert.Contains ("scene: levelcompleted\nevent: Finished level:1-1 1\nscore: 1 LEADERBOARD_ID\nachievement: ACHIEVEMENT_ID_FIRST_LEVEL 100\n", output);
		Assert.Contains ("Canvas/FinishedText (0, 0) \"Level finished in 1 seconds.\"", output);
		Assert.Contains ("scene: mapselect\nanalytics: Pack-1\n", output);
		Assert.Contains ("Level1/Result (0, 0) \"1 s\"\nLevel1/Text (0, 0) \"1\"\nLevel2 (0, 0) []\nLevel2/Result (0, 0) \"-\"\nLevel2/Text (0, 0) \"2\"\n", output);
	}

	[Theory]
	[InlineData (2, "2 s")]
	[InlineData (9, "3 s")]
	[InlineData (0, "3 s")]
	public void ABetterTimeOrASkipIsReplacedAndAWorseOneKept (int stored, string shown) {
		string output = Play ("pref reztime-level1-1 " + stored + "\n" + Level1 + "wait 4\nclick LevelFinished OnButtonContinue\nscreen\n",
			Map ("0,0,0,0,0,0,0,0,0,1", "3,2,2,2,2,2,2,2,2,2"));
		Assert.Contains ("Level1/Result (0, 0) \"" + shown + "\"", output);
		// Against a run of 3 s, a stored 2 is kept and a 9 is replaced, and 0 counts as a skip and
		// is replaced too. The perfectionist achievement comes only when the real time of 9 is
		// bettered.
		Assert.Equal (stored == 9, output.Contains ("ACHIEVEMENT_ID_PERFECTIONIST"));
	}

	[Theory]
	[InlineData (5, true)]
	[InlineData (0, false)]
	public void ThePacksGradeNeedsARealTimeForAllSixLevels (int sixth, bool grade) {
		// Four levels get 5 s, level1-3 gets the case's value, and level1-1 earns its time in the
		// run; a 0 for level1-3, like a skip, withholds the grade.
		string prefs = string.Concat (new[] { "easy1", "easy2", "easy3", "level1-2" }.Select (n => "pref reztime-" + n + " 5\n"));
		string output = Play (prefs + "pref reztime-level1-3 " + sixth + "\n" + Level1 + "wait 3\n");
		Assert.Equal (grade, output.Contains ("achievement: ACHIEVEMENT_ID_GRADE_1 100"));
	}

	[Fact]
	public void LevelLostLogsAndOffersRetryOrContinue () {
		// The lava map loses within 15 frames. After the level-lost event, retry reloads game and
		// continue goes to mapselect.
		string output = Play (Level1 + "wait 0.3\nclick LevelLost OnButtonRetry\nwait 0.3\nclick LevelLost OnButtonContinue\n", Lava);
		Assert.Contains ("scene: levellost\nevent: Level lost:1-1\nscene: game\n", output);
		Assert.EndsWith ("scene: levellost\nevent: Level lost:1-1\nscene: mapselect\n", output);
	}

	[Theory]
	[InlineData ("Level1", true)]
	[InlineData ("Level2", false)]
	public void The30thRetryOfALevelEarnsStubborn (string tile, bool stubborn) {
		// The first loss plus 29 retries, then continue, a new run of the tile and one more retry:
		// on Level1 that is its 30th retry, while on Level2 it is only the first.
		string retries = string.Concat (Enumerable.Repeat ("click LevelLost OnButtonRetry\nwait 0.3\n", 29));
		string output = Play ("pref reztime-level1-1 5\n" + Level1 + "wait 0.3\n" + retries
			+ "click LevelLost OnButtonContinue\nclick " + tile + " RunLevel\nwait 0.3\nclick LevelLost OnButtonRetry\n", Lava, Lava);
		Assert.Equal (stubborn, output.Contains ("achievement: ACHIEVEMENT_ID_STUBBORN 100"));
	}

	[Fact]
	public void AnAdSkipsALostLevel () {
		string output = Play (Level1 + "wait 0.3\nclick SkipButton OnButtonSkip\nscreen\n", Lava);
		// The incentivized ad is shown and then the level map loads, with Level1 reading SKIPED.
		Assert.Contains ("ad: incentivized default\nscene: mapselect\n", output);
		Assert.Contains ("Level1/Result (0, 0) \"SKIPED\"\nLevel1/Text (0, 0) \"1\"\nLevel2 (0, 0) []\n", output);
	}

	[Theory]
	[InlineData ("pref reztime-level1-1 5\n", "no active object SkipButton")]
	[InlineData ("pref reztime-easy1 0\npref reztime-easy2 0\n", "SkipButton/DescriptionText (0, 0) \"To skip this one, finish level skipped before.\"")]
	public void NoSkipOnceTheLevelHasATimeOrWhileTwoLevelsAreSkipped (string prefs, string shown) {
		// With a time stored, no SkipButton is active, so the click reports no active object. With
		// two skipped levels, the button only shows its explanation, and in both cases no ad is
		// shown.
		string output = Play (prefs + Level1 + "wait 0.3\nscreen\nclick SkipButton OnButtonSkip\n", Lava);
		Assert.Contains (shown, output);
		Assert.DoesNotContain ("ad: incentivized", output);
	}
}
