/*
 * xUnit tests that play level 1 through TestGame: each one builds a game, scripts drags, taps,
 * button presses and waits with Run, and checks the level's state and console output after each
 * step. ToPush walks the treatment from the tool tray to the push, so two tests can start there
 * and push in their own way. The rest cover the done panel, level unlocking, interstitial loading
 * and progress saved in a prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class Level1Tests
{
	/// <summary>The drags that treat level 1 up to the push, each checked by its step.</summary>
	private static void ToPush(TestGame game)
	{
		game.ToTreatment(1);
		MoveToolForLevel1 level = MoveToolForLevel1.instance;
		LerpHand hand = level.hand.GetComponent<LerpHand>();
		Assert.True(level.hand.activeSelf && hand.startLerp);
		// Before any drag, the guiding hand must already be moving towards a point 0.5 below the
		// tray's first child.
		Assert.Equal(game.scene.game.trayBase.transform.GetChild(0).position - new Vector3(0f, 0.5f, 0f), hand.targetPosition);

		game.Run("drag -3 -5 0 0.3", "wait 0.6");
		Assert.Equal(ToolLevel1.Needle, level.currentSelectedTool);
		// After the needle step the injection rests at (-0.2, -0.6) and the hand has moved on to
		// the needle's tray slot.
		Assert.Equal(new Vector3(-0.2f, -0.6f, 0f), level.injection.transform.position);
		Assert.Equal(level.tools.Find("Injection needle").position, hand.startPosition);

		game.Run("drag -1 -5 0 -0.4", "wait 1");
		Assert.Equal(ToolLevel1.Ampule, level.currentSelectedTool);
		Assert.Equal(new Vector3(0.2f, 0.4f, 0f), level.needle.transform.position);

		game.Run("drag 1.5 -5 0.2 1.8", "wait 2");
		Assert.True(level.arrow.activeSelf && level.injection.transform.Find("injection1_needle").gameObject.activeSelf);
		// Precision 1 rounds both values to one decimal place, so any z angle near 158 passes.
		Assert.Equal(158f, level.ampule.transform.eulerAngles.z, 1);

		game.Run("drag -0.05 -0.35 -0.05 -1.55", "wait 1.5");
		Assert.Equal(ToolLevel1.Cotton, level.currentSelectedTool);
		Assert.False(level.injection.activeSelf || level.arrow.activeSelf);
		Assert.True(Vector3.SqrMagnitude(level.ampule.transform.position - level.ampule.GetComponent<SetPosition>().defaultPosition) < 0.001f);
		// Either result is accepted, because the tray's hide animation may still be running or may
		// have finished within the 1.5 s wait.
		Assert.True(game.scene.game.trayBase.GetComponent<Animation>().IsPlaying("HideTrayBase") || !game.scene.game.trayBase.GetComponent<Animation>().isPlaying);

		game.Run("drag -3 -8 1.75 1.37", "wait 0.5");
		// Half a second into the cotton step the swab is turned to 110 degrees. After three more
		// seconds the tool moves on to the push and the swab is hidden.
		Assert.Equal(110f, level.tools.Find("Cotton").eulerAngles.z, 1);
		game.Run("wait 3.5");
		Assert.Equal(ToolLevel1.PushInjection, level.currentSelectedTool);
		Assert.False(level.tools.Find("Cotton").gameObject.activeSelf);

		game.Run("drag -1 -8 0.64 0.57", "wait 0.5");
		Assert.True(level.isInjectionDetected);
		// This drag puts the first injection 0.77 right of and 1.1 above the red mark, where the
		// push starts.
		Assert.Equal(level.redMark.transform.position + new Vector3(0.77f, 1.1f, 0f), level.injection1.position);
	}

	[Fact]
	public void LevelOneIsTreatedStepByStep()
	{
		using (TestGame game = new TestGame())
		{
			ToPush(game);
			MoveToolForLevel1 level = MoveToolForLevel1.instance;
			// This push runs from y 3.56 to 2.26 with 1 as its last number. The error test below
			// changes only these values, so this drag is the one that passes.
			game.Run("drag 2.72 3.56 2.72 2.26 1", "wait 1.5");
			Assert.Equal(ToolLevel1.EarBud, level.currentSelectedTool);
			Assert.False(level.injection1.gameObject.activeSelf || level.errorText.activeSelf);
			Assert.True(level.redMark.activeSelf);

			// The ear bud drag is the last step: the tool goes to None, the hint hand is hidden
			// and an interstitial is shown.
			game.Run("drag 1.5 -8 1.9 1.11", "wait 4");
			Assert.Equal(ToolLevel1.None, level.currentSelectedTool);
			Assert.False(level.redMark.activeSelf || level.hand.activeSelf);
			Assert.Contains("Interstitial shown", game.Output);
		}
	}

	[Fact]
	public void PushTooFastOrTooSlowShowsTheErrorAndTheStepIsTriedAgain()
	{
		using (TestGame game = new TestGame())
		{
			ToPush(game);
			MoveToolForLevel1 level = MoveToolForLevel1.instance;
			SetPosition home = level.injection1.GetComponent<SetPosition>();

			// This push is the one above with 0.3 in place of 1. It brings up the first error
			// sprite at once.
			game.Run("drag 2.72 3.56 2.72 2.26 0.3", "wait 0.1");
			Assert.True(level.errorText.activeSelf);
			Assert.Same(level.errorText.GetComponent<ShowText>().textSprite[0], level.errorText.GetComponent<SpriteRenderer>().sprite);
			game.Run("wait 1.5");
			Assert.Equal(ToolLevel1.PushInjection, level.currentSelectedTool);
			Assert.True(Vector3.SqrMagnitude(level.injection1.position - home.defaultPosition) < 0.001f);
			// After the error the injection goes back to its home and the piston to local y -1.3,
			// so the push can be tried again.
			Assert.Equal(-1.3f, level.injection1.GetComponent<MoveInjection>().piston.localPosition.y);

			// This push ends at 2.36 instead of 2.26 and has 2 as its last number. It shows the
			// third error sprite, and no injection is counted as detected.
			game.Run("drag -1 -8 0.64 0.57", "wait 0.5", "drag 2.72 3.56 2.72 2.36 2", "wait 0.1");
			Assert.Same(level.errorText.GetComponent<ShowText>().textSprite[2], level.errorText.GetComponent<SpriteRenderer>().sprite);
			game.Run("wait 1.5");
			Assert.Equal(ToolLevel1.PushInjection, level.currentSelectedTool);
			Assert.False(level.isInjectionDetected);

			game.Run("drag -1 -8 0.64 0.57", "wait 0.5", "drag 2.72 3.56 2.72 2.26 1", "wait 1");
			Assert.Equal(ToolLevel1.EarBud, level.currentSelectedTool);
		}
	}

	[Fact]
	public void FinishedTreatmentEndsInTheDonePanelThenUnlocksTheNextLevel()
	{
		using (TestGame game = new TestGame())
		{
			game.ToTreatment(1);
			GameObject level1 = game["Level 1"];
			// The coroutine runs directly on the level, with no treatment first. The interstitial
			// is asserted before any frame passes, so starting the coroutine shows it at once.
			MoveToolForLevel1.instance.StartCoroutine(game.UI.TaskCompleted());
			Assert.Contains("Interstitial shown", game.Output);
			game.Run("wait 0.3");
			Assert.True(game["Jingle"].GetComponent<AudioSource>().isPlaying && game.UI.candy.activeSelf);
			Assert.Contains("InterstitialAdClosed event received.", game.Output);

			game.Run("wait 3");
			Assert.False(game.UI.candy.activeSelf);
			Assert.True(game["Done Button Panel"].activeSelf && game.UI.congratulationText.activeSelf);
			Assert.Equal("You have completed the treatment...!", game.UI.infoText.text);

			// After the done button and a tap, the reception page shows the done part and the
			// current patient's face is set to the smile sprite.
			game.Run("button DoneButtonClicked", "tap 0 0", "wait 2.5");
			GameObject patient = game.UI.characterUI.GetChild(UIController.characterId).gameObject;
			Assert.True(game["ReceptionPage"].activeSelf && game.UI.donePagePart[0].activeSelf && !game.UI.receptionPagePart[0].activeSelf);
			Assert.Same(patient.GetComponent<CharacterAnimation>().smile, patient.GetComponent<CharacterAnimation>().Face.GetComponent<UnityEngine.UI.Image>().sprite);

			game.Run("button LevelCompleteDoneClicked");
			Assert.False(level1.activeSelf || game.UI.isTaskCompleted);
			// Finishing level 1 unlocks level 2 both in the UI and in the ISN_Last_Level pref.
			Assert.Equal(2, game.UI.lastUnlockedLevelNumber);
			Assert.Equal(2, PlayerPrefs.GetInt("ISN_Last_Level"));
			Assert.True(game.UI.receptionPagePart[0].activeSelf);
		}
	}

	[Theory]
	[InlineData(2, 1, 2)]
	[InlineData(4, 4, 4)]
	public void OnlyTheNewestLevelUnlocksTheNextAndFourIsTheLast(int lastUnlocked, int finished, int unlockedAfter)
	{
		using (TestGame game = new TestGame(lastUnlocked))
		{
			game.ToReception();
			// Back and Play are pressed until the chosen level is the one to finish. The loop at
			// the end of the file shows that the choice can vary between presses.
			while (game.UI.levelNumber != finished)
			{
				game.Run("button ReceptionBackButtonClicked", "button PlayButtonClicked");
			}
			game.Run("button LevelCompleteDoneClicked");
			// With 2 unlocked, finishing level 1 leaves 2. With 4 unlocked, finishing 4 stays at
			// 4.
			Assert.Equal(unlockedAfter, game.UI.lastUnlockedLevelNumber);
		}
	}

	[Fact]
	public void InterstitialIsLoadedAgainOrFallsBackToUnityAds()
	{
		using (TestGame game = new TestGame())
		{
			// No interstitial shows before the first frame has run. After one 0.1 s wait the same
			// call shows it.
			Admob.instance.ShowInterstitial();
			Assert.DoesNotContain("Interstitial shown", game.Output);
			Assert.DoesNotContain("Unity Ads: showing", game.Output);

			game.Run("wait 0.1");
			Admob.instance.ShowInterstitial();
			Assert.Contains("Interstitial shown", game.Output);

			// An empty ad id makes the next load fail after the ad closes. The show that follows
			// then falls back to Unity Ads.
			Admob.instance.interstitialAdID = "";
			game.Run("wait 0.1");
			Assert.Contains("InterstitialAdClosed event received.", game.Output);
			Assert.Contains("InterstitialAdLoadFailed event received.", game.Output);
			Assert.DoesNotContain("Unity Ads: showing", game.Output);
			Admob.instance.ShowInterstitial();
			Assert.Contains("Unity Ads: showing an ad", game.Output);
		}
	}

	[Fact]
	public void ProgressIsKeptBetweenRuns()
	{
		// Both games share this temp file through PlayerPrefs, which writes key=value lines on
		// each SetInt and reads them back on Open.
		string prefs = Path.GetTempFileName();
		using (TestGame game = new TestGame(prefsFile: prefs))
		{
			game.ToReception();
			game.Run("button LevelCompleteDoneClicked");
		}
		using (TestGame game = new TestGame(prefsFile: prefs))
		{
			game.ToReception();
			Assert.Equal(2, game.UI.lastUnlockedLevelNumber);
			bool sawLevel2 = false;
			// Twenty rolls must stay within the two unlocked levels, and level 2 must come up at
			// least once.
			for (int i = 0; i < 20; i++)
			{
				game.Run("button ReceptionBackButtonClicked", "button PlayButtonClicked");
				Assert.InRange(game.UI.levelNumber, 1, 2);
				sawLevel2 |= game.UI.levelNumber == 2;
			}
			Assert.True(sawLevel2);
		}
		File.Delete(prefs);
	}
}
