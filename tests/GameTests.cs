/*
 * Tests of the whole game, run through Play, which starts the scene against a fresh prefs file and
 * feeds it text commands such as click, hold, wait and show, then checks the text dump that show
 * returns. Each test makes its own Play, so saved values start empty, while Relaunch keeps that
 * prefs file to check what lasts between launches. Some tests set component fields through
 * EngineHost.Objects or Play.Get before or during play to force a case. Play.cs turns off parallel
 * test runs, since all tests share the static Commands and EngineHost.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void StartLeavesTheTitleForPlayWithTheMainBgm() {
		Play play = new Play();
		Assert.Contains("state: NONE", play.Do("show"));
		// The 0.5 s and then 0.6 s waits add up to the 1.1 s that Begin waits before play starts.
		string shown = play.Do("click BtnStart", "wait 0.5", "show");
		Assert.Contains("state: START", shown);
		Assert.Contains("panels: \n", shown);
		shown = play.Do("wait 0.6", "show");
		Assert.Contains("state: PLAY", shown);
		Assert.Contains("bgm: bgm_main volume 1", shown);
	}

	[Fact]
	public void PartyMovesByKeysAndDragWithinThePlayArea() {
		Play play = new Play().Begin();
		// Keys move the party 1 unit a second: from x -0.50, 0.25 s of holding right gives -0.25.
		Assert.Contains("SIMPLE: at (-0.25, -0.05,", play.Do("hold right", "wait 0.25", "release right", "wait 0.1", "show"));
		// A drag moves by its delta, at most 0.075 a frame, times 50/60.
		Assert.Contains("SIMPLE: at (-0.19, -0.05,", play.Do("touch 480 320", "wait 0.1", "drag 600 320", "wait 0.1", "lift", "show"));
		// Two seconds of holding would go far past, so these positions are the limits of the play
		// area: x from -0.90 to 0.80, y from -0.50 to 0.40.
		Assert.Contains("SIMPLE: at (0.80, 0.40,", play.Do("hold right", "hold up", "wait 2", "show"));
		Assert.Contains("SIMPLE: at (-0.90, -0.50,", play.Do("release right", "release up", "hold left", "hold down", "wait 2", "show"));
	}

	[Fact]
	public void EachShotTypeFiresItsVolley() {
		// The rounded values of the shots of that prefab in play, in order.
		float[] Shots(string prefab, Func<Transform, float> value) {
			// Only active clones count, and sorting the values makes the check independent of
			// spawn order.
			return EngineHost.Objects.Where(o => o.name == prefab + "(Clone)" && o.activeSelf)
				.Select(o => (float)Math.Round(value(o.transform), 3)).OrderBy(v => v).ToArray();
		}
		Play play = new Play().Begin();
		// Level 4 on every PlayerStatus makes each shot type fire its full volley.
		foreach (PlayerStatus status in EngineHost.Objects.SelectMany(o => o.GetComponents<PlayerStatus>())) {
			status._ShotLvl = 4;
		}
		// With one enemy present, a single 0.02 s press fires four shots of each of the three
		// types, 12 in all.
		Assert.Contains("enemies 1, shots 12,", play.Do("wait 1.45", "hold space", "wait 0.02", "release space", "show"));
		// The four straight shots sit 0.05 apart, centred on the party's y of -0.05.
		Assert.Equal(new[] { -0.125f, -0.075f, -0.025f, 0.025f }, Shots("ShotSimple", t => t.position.y));
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Shots("ShotSimple", t => t.eulerAngles.z));
		// eulerAngles runs from 0 to 360, so angles of -25 and -35 degrees show as 335 and 325.
		Assert.Equal(new[] { 25f, 35f, 325f, 335f }, Shots("ShotSlanting", t => t.eulerAngles.z));
		// The tracking shots leave 0.2 s apart from the parking spot (x 1000).
		for (int left = 1; left <= 4; left++, play.Do("wait 0.2")) {
			// The count is checked before each 0.2 s wait, so the first check sees one tracking
			// shot already gone.
			Assert.Equal(left, Shots("ShotTracking", t => t.position.x).Count(x => x < 1));
		}
	}

	[Fact]
	public void ShotsKillAnEnemyForAHundredPointsAndAKill() {
		// SIMPLE at the height of the first enemy (y -0.38), then one volley.
		Play play = new Play().Begin();
		// From y -0.05, 0.33 s of holding down reaches -0.38; the 1.12 s wait gives the enemy time
		// to appear.
		play.Do("hold down", "wait 0.33", "release down", "wait 1.12");
		EnemyCtrl enemy = Play.Get<EnemyCtrl>("Enemy(Clone)");
		play.Do("hold space", "wait 0.02", "release space");
		// Steps in 0.02 s frames until the first hits land, so the hp check does not depend on
		// shot flight time.
		play.Until(() => enemy._Hp < 5);
		Assert.Equal(3, enemy._Hp);
		play.Do("hold space");
		// The kill sound and the score of 100 show up on the same screen.
		Assert.Contains("se: se_kill", play.Until("label LblScore: SCORE:100 \n"));
		Assert.Equal(1, Play.Get<ScoreGui>("ScoreGui").GetKillCnt());
	}

	[Fact]
	public void HitsHurtGuardForAMomentAndDeathEndsTheGameWithResultsSaved() {
		// SIMPLE in the first enemy's path (y -0.38); out of it and back in while guarded.
		Play play = new Play().Begin();
		play.Do("hold down", "wait 0.33", "release down");
		// One hit takes hp from 3 to 2 and plays the damage sound.
		Assert.Contains("se: se_dmg", play.Until("SIMPLE: at (-0.50, -0.38, 0.00) hp 2/3"));
		// Out 0.1 s left and back 0.1 s right ends on the same spot, and hp stays 2/3 because the
		// guard is still on.
		string shown = play.Do("hold left", "wait 0.1", "release left", "hold right", "wait 0.1", "release right", "show");
		Assert.Contains("SIMPLE: at (-0.50, -0.38, 0.00) hp 2/3", shown);
		play.Do("hold space", "wait 5", "release space");
		shown = play.Until("state: GAMEOVER");
		Assert.Contains("panels: PnlGameOver\n", shown);
		Assert.Contains("label LblGameOverScore: SCORE:100 \nlabel LblGameOverRun: RUN:108m\nlabel LblGameOverKill: KILL:1\n", shown);
		Assert.Contains("label LblLvlSIMPLE: DEAD", shown);
		string[] keys = { Save.KEY_INT_HI_SCORE, Save.KEY_INT_HI_RUN, Save.KEY_INT_LOG_01, Save.KEY_INT_LOG_02, Save.KEY_INT_LOG_03,
			Save.KEY_INT_LOG_04, Save.KEY_INT_LOG_05, Save.KEY_INT_LOG_06, Save.KEY_INT_LOG_07 };
		// A default of -1 makes a missing key fail the check instead of matching by chance.
		Assert.Equal(new[] { 100, 108, 1, 100, 108, 1, 1, 1, 2 }, keys.Select(key => Save.GetPrefInt(key, -1)));
	}

	[Fact]
	public void LevelUpShowsItsTextThenReturnsToPlay() {
		Play play = new Play().Begin();
		play.Do("hold space");
		string shown = play.Until("state: LVLUP");
		Assert.Contains("text LvlUpTextTRACKING: LEVEL UP!", shown);
		Assert.Contains("label LblLvlTRACKING: Lv 2", shown);
		Assert.Contains("TRACKING: at (-0.70, -0.25, 0.00) hp 4/4 lv 2", shown);
		Assert.Contains("se: se_lvlup", shown);
		// Three tweens of 0.3 s, then play again.
		Assert.Contains("state: LVLUP", play.Do("wait 0.85", "show"));
		// The state turns back to PLAY between 0.85 s and 0.95 s, just after the three 0.3 s
		// tweens.
		shown = play.Do("wait 0.1", "show");
		Assert.Contains("state: PLAY", shown);
		Assert.DoesNotContain("LEVEL UP!", shown);
	}

	[Fact]
	public void StageChangesWithAFlashAtTheSetDistance() {
		Play play = new Play();
		// Set before Begin so the stage changes at 10 m instead of the usual distance.
		Play.Get<ScoreGui>("ScoreGui")._AmountDistanceChangeStage = 10;
		string shown = play.Begin().Until("state: FLASH");
		Assert.Contains("label LblRun: RUN:10m", shown);
		Assert.Contains("se: se_flash", shown);
		Assert.NotNull(Commands.Find("EffectFlash"));
		shown = play.Until("state: PLAY");
		// After the flash the next map is shown, no enemies are left, and the last map is saved as
		// 1.
		Assert.Contains("map: Map01\n", shown);
		Assert.Contains("enemies 0,", shown);
		Assert.Null(Commands.Find("Flash"));
		Assert.Equal(1, Save.GetPrefInt(Save.KEY_INT_LAST_MAP, 0));
	}

	[Fact]
	public void BestRunSignAppearsNearTheSavedBestOnALaterRun() {
		Play play = new Play();
		// Over saves a best run of 100 m, and Relaunch keeps it in the same prefs file.
		play.Over();
		play.Relaunch();
		Assert.DoesNotContain("MY BEST", play.Begin().Do("hold space", "show"));
		// The sign first shows at 95 m, 5 m before the saved best.
		Assert.Contains("label LblRun: RUN:95m", play.Until("text Kanban: MY BEST 100m"));
	}

	[Fact]
	public void PauseFreezesPlayUntilResumedAndReturnsToTheTitle() {
		Play play = new Play().Begin();
		// The run grows 5 m a second, so one second of play shows RUN:5m.
		Assert.Contains("label LblRun: RUN:5m", play.Do("wait 1", "click BtnPause", "show"));
		// A further second while paused leaves the run at 5 m and the music stopped.
		string shown = play.Do("wait 1", "show");
		Assert.Contains("state: PAUSE", shown);
		Assert.Contains("panels: PnlPause\n", shown);
		Assert.Contains("label LblRun: RUN:5m", shown);
		Assert.Contains("bgm: none", shown);
		shown = play.Do("click BtnPlay", "wait 1.3", "show");
		Assert.Contains("state: PLAY", shown);
		Assert.Contains("panels: \n", shown);
		Assert.DoesNotContain("label LblRun: RUN:5m", shown);
		Assert.Contains("bgm: bgm_main", shown);
		shown = play.Do("click BtnPause", "click BtnReturn", "wait 0.5", "show");
		Assert.Contains("state: NONE", shown);
		Assert.Contains("panels: PnlTitle\n", shown);
	}

	[Fact]
	public void BackKeyClosesPanelsPausesResumesLeavesGameOverAndQuitsTheTitle() {
		// The commands, then one press of the back key and the screen.
		string[] Back(params string[] before) {
			return before.Concat(new[] { "hold escape", "wait 0.1", "release escape", "wait 0.1", "show" }).ToArray();
		}
		Play play = new Play();
		// The back key closes the settings panel and the play log panel, leaving the title.
		Assert.Contains("panels: PnlTitle\n", play.Do(Back("click BtnSetting")));
		Assert.Contains("panels: PnlTitle\n", play.Do(Back("wait 1", "click BtnPlayLog")));
		play.Over();
		// After Over, the back key goes from game over to the title.
		Assert.Contains("state: NONE", play.Do(Back()));
		play.Begin();
		Assert.Contains("state: PAUSE", play.Do(Back()));
		Assert.Contains("state: PLAY", play.Do(Back()));
		// Backing out of play only toggles pause; quitting comes from the title alone.
		Assert.False(EngineHost.QuitRequested);
		play.Relaunch();
		play.Do(Back());
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void SettingsAreSavedAndAppliedOnTheNextLaunch() {
		Play play = new Play();
		// Turning BGM off sets its volume to 0 at once.
		string shown = play.Do("click BtnSetting", "click CheckBoxBgm", "show");
		Assert.Contains("checkbox CheckBoxBgm: off", shown);
		Assert.Contains("bgm: none volume 0", shown);
		play.Relaunch();
		// After a relaunch the saved setting is applied: the main BGM plays at volume 0.
		Assert.Contains("bgm: bgm_main volume 0", play.Begin().Do("show"));
		shown = play.Do("click BtnPause", "click BtnSetting", "show");
		Assert.Contains("checkbox CheckBoxBgm: off", shown);
		Assert.Contains("checkbox CheckBoxSe: on", shown);
	}

	[Fact]
	public void PlayLogPanelShowsTheSavedLogs() {
		Play play = new Play();
		play.Over();
		// Exits game over by calling the panel's handler by name, then opens the play log.
		string shown = play.Do("click PnlGameOver OnBtnExitClicked", "wait 0.1", "click BtnPlayLog", "show");
		// These are the totals Over's game leaves: its score, run, kills and levels.
		Assert.Contains("label LblLog01: 1\nlabel LblLog02: 300\nlabel LblLog03: 100\nlabel LblLog04: 3\n"
			+ "label LblLog05: 1\nlabel LblLog06: 1\nlabel LblLog07: 2\n", shown);
	}

	[Fact]
	public void LeaderboardAndAdButtonsReachTheirServices() {
		// Console output is captured to see the service calls and is restored in finally, even
		// when the run throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			// With Japanese as the language the GameFeat button is active; in English, as the last
			// line shows, it is not.
			new Play(SystemLanguage.Japanese).Do("wait 0.1", "click BtnGooglePlayGameService", "click BtnGameFeat");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Social: leaderboard shown", log.ToString());
		Assert.Contains("GameFeat: ad shown", log.ToString());
		Assert.Contains("no active object BtnGameFeat", new Play().Do("wait 0.1", "click BtnGameFeat"));
	}

	[Fact]
	public void FpsLabelShowsSixtyAfterASecond() {
		Assert.Contains("label LblFPS: FPS:60\n", new Play().Do("wait 1.1", "show"));
	}

	[Fact]
	public void TileMapBuildersWeldVerticesAndDropSharedFaces() {
		StringWriter two = new StringWriter(), one = new StringWriter();
		TileMapExample.Run(new StringReader("##\n"), two);
		TileMapExample.Run(new StringReader("#\n"), one);
		// Two separate tiles would have 16 vertices and 16 triangles; welding the 4 shared
		// vertices and dropping the 2 triangles of each touching face leaves 12 of each.
		Assert.Contains("collider 12 vertices 12 triangles", two.ToString());
		Assert.Contains("collider 8 vertices 8 triangles", one.ToString());
	}

	[Fact]
	public void PlayLogKeepsTheBestLevelsAndAddsTotalsUpToTheCap() {
		new Play();
		// This log keeps the highest value: 3 after 7 leaves 7.
		Common.SetPlayLog(Save.KEY_INT_LOG_05, 7);
		Common.SetPlayLog(Save.KEY_INT_LOG_05, 3);
		Assert.Equal(7, Common.GetPlayLog(Save.KEY_INT_LOG_05));
		// This log adds values up to 999999999: 999999990 plus 9 reaches the cap, and adding 1
		// more stays there.
		Common.SetPlayLog(Save.KEY_INT_LOG_02, 999999990);
		Common.SetPlayLog(Save.KEY_INT_LOG_02, 9);
		Assert.Equal(999999999, Common.GetPlayLog(Save.KEY_INT_LOG_02));
		Common.SetPlayLog(Save.KEY_INT_LOG_02, 1);
		Assert.Equal(999999999, Common.GetPlayLog(Save.KEY_INT_LOG_02));
	}

	[Fact]
	public void SaveAnswersTheDefaultForAMissingOrUnreadableValue() {
		new Play();
		Assert.Equal(7, Save.GetPrefInt(Save.KEY_INT_HI_SCORE, 7));
		// A stored value that cannot be read also gives back the default.
		PlayerPrefs.SetString(Save.KEY_INT_HI_SCORE, "not base64");
		Assert.Equal(7, Save.GetPrefInt(Save.KEY_INT_HI_SCORE, 7));
	}

	[Fact]
	public void DifficultyRisesOnlyToItsLimits() {
		Play play = new Play();
		EnemyGenerator generator = Play.Get<EnemyGenerator>("EnemyGenerator");
		// With no delay between steps, difficulty rises every frame, so after 2 s each value has
		// reached its limit.
		generator._DifficultyUpTime = 0;
		play.Begin().Do("wait 2");
		Assert.Equal(0.25f, generator._AdventTime);
		Assert.Equal(1.25f, generator._SpeedEnemy);
		Assert.Equal(0.75f, generator._SpeedBullet);
		Assert.Equal(-1f, Play.Get<ScrollMap>("ScrollMap")._Speed);
	}

	[Fact]
	public void TrackingVolleyWithNoEnemyFiresNothing() {
		// Three volleys of SIMPLE and SLANTING, none of TRACKING.
		Assert.Contains("enemies 0, shots 6,", new Play().Begin().Do("hold space", "wait 0.5", "show"));
	}
}
