/*
 * Checks the menu side of the game from start-up: the loading page and banner, the sound and
 * more-apps buttons, and the escape key. It then covers the reception where a patient walks in,
 * the level start page, the store checklist and the set-up of level 1. Each test builds a fresh
 * TestGame, sometimes with a last unlocked level, and drives it with timed commands and button
 * names. It reads printed lines, such as the banner and URL messages, from the output.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartUpShowsTheLoadingPageThenTheMainMenuWithTheBannerHidden()
	{
		using (TestGame game = new TestGame())
		{
			// The loading page must still be up at 2.4 seconds and gone by 2.6, so the switch
			// falls between them.
			game.Run("wait 2.4");
			Assert.True(game["LoadingPage"].activeSelf);
			Assert.False(game["MainMenuPage"].activeSelf);
			game.Run("wait 0.2");
			Assert.False(game["LoadingPage"].activeSelf);
			Assert.True(game["MainMenuPage"].activeSelf);
			// Comparing the last positions of the two messages checks which banner call came last,
			// not merely that both happened.
			Assert.True(game.Output.LastIndexOf("Banner hidden") > game.Output.LastIndexOf("Banner shown"));
		}
	}

	[Fact]
	public void SoundButtonMutesAndRestoresTheMusicAndClicks()
	{
		using (TestGame game = new TestGame())
		{
			AudioSource music = game["Background Music"].GetComponent<AudioSource>();
			AudioSource click = game["Button Click"].GetComponent<AudioSource>();
			game.Run("wait 3");
			Assert.True(music.isPlaying);

			game.Run("button SoundButtonClicked");
			// Muting must stop and disable the music, disable the click source and show the second
			// sound sprite; pressing again reverses each of these.
			Assert.False(music.isPlaying || music.enabled || click.enabled || game.UI.isSoundOn);
			Assert.Same(game.UI.soundSprite[1], game["Sound Button"].GetComponent<Image>().sprite);

			game.Run("button SoundButtonClicked");
			Assert.True(music.isPlaying && click.enabled && game.UI.isSoundOn);
			Assert.Same(game.UI.soundSprite[0], game["Sound Button"].GetComponent<Image>().sprite);
		}
	}

	[Fact]
	public void MoreAppsOpensTheAddress()
	{
		using (TestGame game = new TestGame())
		{
			game.Run("wait 3", "button MoreAppButtonClicked");
			Assert.Contains("OpenURL: " + game.UI.moreAppURL, game.Output);
		}
	}

	[Fact]
	public void EscapeQuitsOnTheMainMenuOnly()
	{
		using (TestGame game = new TestGame())
		{
			// Escape while the loading page is still up must not request a quit; after 3 seconds,
			// on the main menu, it must.
			game.Run("key Escape");
			Assert.False(EngineLoop.quitRequested);
			game.Run("wait 3", "key Escape");
			Assert.True(EngineLoop.quitRequested);
		}
	}

	[Fact]
	public void PlayPicksAnUnlockedLevelAndAPatientWhoWalksIn()
	{
		using (TestGame game = new TestGame(2))
		{
			game.Run("wait 3", "button PlayButtonClicked");
			RectTransform patient = (RectTransform)game.UI.characterUI.GetChild(UIController.characterId);
			Assert.True(game["ReceptionPage"].activeSelf && patient.gameObject.activeSelf);
			Assert.InRange(game.UI.levelNumber, 1, 2);
			Assert.True(game.Output.LastIndexOf("Banner shown") > game.Output.LastIndexOf("Banner hidden"));

			game.Run("wait 1");
			// slow is the distance walked from x 600 in the first second. After the tap, the next
			// second must cover more than twice that, with the arrow and next button hidden until
			// the patient stops at x 0.
			float slow = 600f - patient.anchoredPosition.x;
			game.Run("tap 0 0", "wait 1");
			Assert.True(600f - patient.anchoredPosition.x - slow > 2f * slow);
			Assert.False(game.UI.arrow.activeSelf || game.UI.navigationButton.activeSelf);

			game.Run("wait 2");
			Assert.Equal(0f, patient.anchoredPosition.x);
			Assert.True(game.UI.arrow.activeSelf && game.UI.navigationButton.activeSelf && game.UI.levelpopup.activeSelf);
			Assert.Same(game.UI.levelPopUpSprite[game.UI.levelNumber - 1], game.UI.levelpopup.GetComponent<Image>().sprite);
			// With two levels unlocked, the first two level icons show their inner image and the
			// curtains cover the third and fourth.
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(i >= 2, game.UI.curtain.GetChild(i).GetComponent<Image>().enabled);
				Assert.Equal(i < 2, game.UI.levelIcon.GetChild(i).GetChild(0).GetComponent<Image>().enabled);
			}

			game.Run("button ReceptionBackButtonClicked");
			Assert.True(game["MainMenuPage"].activeSelf);
			Assert.False(game.UI.arrow.activeSelf);
		}
	}

	[Fact]
	public void ReceptionNextWaitsForThePatientThenOpensTheLevelStartPage()
	{
		using (TestGame game = new TestGame())
		{
			// Next pressed while the patient is still walking has no effect: eight seconds later
			// the reception is still showing.
			game.Run("wait 3", "button PlayButtonClicked", "wait 1", "button ReceptionNextButtonClicked", "wait 8");
			Assert.True(game["ReceptionPage"].activeSelf);

			game.Run("wait 3", "button ReceptionNextButtonClicked");
			Assert.False(game.UI.navigationButton.activeSelf || game.UI.arrow.activeSelf);
			game.Run("wait 6");
			Assert.True(game["LevelStartPage"].activeSelf);
			Assert.Same(game.UI.levelStartBG[0], game.UI.levelStartBGObject.sprite);

			game.Run("button LevelStartBackButtonClicked");
			Assert.True(game["ReceptionPage"].activeSelf);
			// Back from the level start page returns the patient to between x 590 and 600.
			Assert.InRange(((RectTransform)game.UI.characterUI.GetChild(UIController.characterId)).anchoredPosition.x, 590f, 600f);
		}
	}

	[Fact]
	public void StorePointsAtEachAssetInTurnThenDoneSetsTheLevelUp()
	{
		using (TestGame game = new TestGame(3))
		{
			game.ToReception();
			// Play is repeated until the pick lands on level 2, whose checklist is 1, 2, 6, 7 and
			// 12.
			while (game.UI.levelNumber != 2)
			{
				game.Run("button ReceptionBackButtonClicked", "button PlayButtonClicked", "tap 0 0", "wait 3");
			}
			game.Run("button ReceptionNextButtonClicked", "wait 6", "button LevelStartNextButtonClicked", "wait 1.1");
			Arrow arrow = game.UI.arrow.GetComponent<Arrow>();
			foreach (int id in new[] { 1, 2, 6, 7, 12 })
			{
				Vector2 asset = ((RectTransform)game.UI.allAsset.GetChild(id)).anchoredPosition;
				Assert.True(arrow.gameObject.activeSelf);
				// The arrow starts 200 below the asset it points at, and it points at the next
				// asset only after the current one is clicked.
				Assert.Equal(new Vector3(asset.x, asset.y - 200f, 0f), arrow.startPos);
				Assert.False(game["Done Button Panel"].activeSelf);

				game.Run("button AssetButtonClicked " + id);
				GameObject item = game.UI.toolBag.GetChild(0).GetChild(id).gameObject;
				Assert.True(item.activeSelf && !arrow.gameObject.activeSelf);
				game.Run("wait 1.2");
				Assert.True(item.GetComponent<Image>().enabled);
				// 1.2 seconds after a click the item is visible and still scaling, strictly
				// between 0.01 and 0.99.
				Assert.InRange(item.transform.localScale.x, 0.01f, 0.99f);
				game.Run("wait 2.3");
			}
			Assert.True(game["Done Button Panel"].activeSelf && game["StorePage"].activeSelf);
			Assert.Equal("You have finished the preparation.Please start the injection now.", game.UI.infoText.text);
			Assert.False(game.UI.congratulationText.activeSelf || arrow.gameObject.activeSelf);

			game.Run("button DoneButtonClicked");
			Assert.True(game["GamePlayPage"].activeSelf && game["Level 2"].activeSelf && game.scene.game.trayBase.activeSelf);
			Assert.False(game["Level 1"].activeSelf || game["StorePage"].activeSelf);
			Transform patient = game.scene.game.allCharacter.GetChild(UIController.characterId);
			// Done opens level 2 with the patient shown, its second-to-last child on and its last
			// child off.
			Assert.True(patient.gameObject.activeSelf && patient.GetChild(patient.childCount - 2).gameObject.activeSelf);
			Assert.False(patient.GetChild(patient.childCount - 1).gameObject.activeSelf);
		}
	}

	[Fact]
	public void LevelOneSetUpShowsThePatientsBackground()
	{
		using (TestGame game = new TestGame())
		{
			game.ToTreatment(1);
			Assert.True(game["Level 1"].activeSelf && game.scene.game.trayBase.activeSelf);
			Assert.Same(game.scene.game.level1BGSprite[UIController.characterId], game.scene.game.level1BG.GetComponent<SpriteRenderer>().sprite);
			foreach (Transform patient in game.scene.game.allCharacter)
			{
				Assert.False(patient.gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void UnityAdsIsInitialisedAndThePageEffectsAnimate()
	{
		using (TestGame game = new TestGame())
		{
			Vector3 wheel = game["Loading Wheel"].transform.eulerAngles;
			game.Run("wait 0.1");
			Assert.True(Advertisement.isInitialized);
			Assert.NotEqual(wheel, game["Loading Wheel"].transform.eulerAngles);

			game.Run("wait 2.5");
			Vector3 title = game["Title"].transform.localScale, play = game["Play Button"].transform.localScale, star = game["Falling Star"].transform.localPosition;
			game.Run("wait 0.3");
			Assert.NotEqual(title, game["Title"].transform.localScale);
			Assert.NotEqual(play, game["Play Button"].transform.localScale);
			Assert.True(game["Falling Star"].transform.localPosition.y < star.y);
		}
	}
}
