/*
 * Drives level 3 with timed commands and checks its state after each step. ToMicroscope plays the
 * whole treatment in one fixed order: band, cotton, saline canel, test tube, the three removals,
 * ear bud and blood. It asserts the selected tool after every command and returns the level
 * component. Both tests reuse it. One runs it with and without phone input; the other goes on to
 * steer the glass with the joystick and leave through the back button.
 */
using UnityEngine;
using Xunit;

public class Level3Tests
{
	/// <summary>Treats level 3 up to the microscope view, checking each step; the test tube comes off by a tap, or by a swipe on a phone.</summary>
	private static MoveToolForLevel3 ToMicroscope(TestGame game, bool mobile)
	{
		game.ToTreatment(3);
		MoveToolForLevel3 level = MoveToolForLevel3.instance;
		Transform band = level.tools.Find("Band"), canel = level.tools.Find("Saline Canel"), tube = level.tools.Find("TestTube");

		game.Run("drag -3.5 -6 1.5 -0.5", "wait 0.5");
		Assert.Equal(Tool.TapOnBand, level.currentSelectedTool);
		Assert.Equal(level.handCollider.position + new Vector3(-0.4f, -0.1f, 0f), band.position);
		game.Run("tap 1.1 0.2", "wait 0.5");
		Assert.Equal(Tool.TapOnHand, level.currentSelectedTool);
		Assert.Same(level.bandSprite[2], band.GetComponent<SpriteRenderer>().sprite);
		game.Run("tap 1.5 -1.5", "wait 0.5");
		Assert.True(level.vein.activeSelf);
		Assert.Equal(Tool.Cotton, level.currentSelectedTool);

		game.Run("drag -1.5 -6 1.5 -2", "wait 4");
		Assert.Equal(Tool.SalineCanel, level.currentSelectedTool);
		// The cotton is expected back within 0.1 of the point its drag started from, since the
		// squared distance is compared with 0.01.
		Assert.True(Vector3.SqrMagnitude(level.tools.Find("Cotton").position - new Vector3(-1.5f, -6f, 0f)) < 0.01f);
		game.Run("drag 0.5 -6 1.5 -2.1", "wait 2");
		Assert.Equal(Tool.AttachTestTube, level.currentSelectedTool);
		Assert.Equal(0f, canel.GetChild(0).Find("needle1").localScale.y);
		Assert.True(tube.gameObject.activeSelf);

		game.Run("drag 2.5 -6 0.97 -4.04", "wait 2");
		Assert.Equal(Tool.RemoveTestTube, level.currentSelectedTool);
		Assert.Same(level.testTubeSprite[2], tube.GetComponent<SpriteRenderer>().sprite);
		// The phone run swipes from the tube by (-0.4, -0.4) instead of tapping it. Either input
		// must hide the tube and move on to RemoveBand.
		game.Run(mobile ? "drag 1.2 -4.2 0.8 -4.6 0.2" : "tap 1.2 -4.2", "wait 1.5");
		Assert.Equal(Tool.RemoveBand, level.currentSelectedTool);
		Assert.False(tube.gameObject.activeSelf);

		game.Run("tap 1.1 0.2", "wait 0.5");
		Assert.Equal(Tool.RemoveSalineCanel, level.currentSelectedTool);
		Assert.False(band.gameObject.activeSelf);
		game.Run("tap 1.35 -2.9", "wait 2");
		Assert.Equal(Tool.EarBud, level.currentSelectedTool);
		Assert.False(canel.gameObject.activeSelf);

		game.Run("drag -3.5 -8.5 1.5 -2.1", "wait 4");
		Assert.Equal(Tool.blood, level.currentSelectedTool);
		game.Run("drag -1.5 -8.5 3.5 4.4", "wait 0.5");
		Assert.True(level.microscope.GetChild(0).GetComponent<SpriteRenderer>().enabled);
		// The microscope view shows the level's child 1 with the joystick and back button and
		// hides child 0. The joystick test starts from this state.
		Assert.True(level.transform.GetChild(1).gameObject.activeSelf && game.scene.game.joystick.activeSelf && game.scene.game.backButton.activeSelf);
		Assert.False(level.transform.GetChild(0).gameObject.activeSelf);
		return level;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LevelThreeIsTreatedStepByStep(bool mobile)
	{
		using (TestGame game = new TestGame(3, mobile))
		{
			ToMicroscope(game, mobile);
		}
	}

	[Fact]
	public void JoystickMovesTheGlassWithinTheScreenAndBackCompletesTheTask()
	{
		using (TestGame game = new TestGame(3))
		{
			MoveToolForLevel3 level = ToMicroscope(game, false);
			Transform glass = game["Glass"].transform, cell = game["Blood Cell 1"].transform;
			Vector3 cellStart = cell.localPosition;

			game.Run("joystick 75 0 0.5");
			Assert.Equal(0.75f, glass.position.x, 3);
			Assert.Equal(0f, glass.position.y, 2);
			// However long the diagonal push lasts, x must stop at 5.4 - 1.5 = 3.9. Ten seconds
			// down must likewise stop y at -9.6 + 1.5 = -8.1.
			game.Run("joystick 150 150 3");
			Assert.Equal(5.4f - 1.5f, glass.position.x, 2);
			game.Run("joystick 0 -150 10");
			Assert.Equal(-9.6f + 1.5f, glass.position.y, 2);
			// Once the joystick commands end, the glass must stay put for another second, while
			// the blood cell must have moved from where it began.
			Vector3 stopped = glass.position;
			game.Run("wait 1");
			Assert.Equal(stopped, glass.position);
			Assert.NotEqual(cellStart, cell.localPosition);

			// Back ends the task: child 0 returns, child 1 and the joystick hide, the patient's
			// face shows the smile sprite and the candy appears.
			game.Run("button BackButtonClicked", "wait 0.3");
			Assert.True(level.transform.GetChild(0).gameObject.activeSelf);
			Assert.False(level.transform.GetChild(1).gameObject.activeSelf || game.scene.game.joystick.activeSelf);
			CharacterAnimation patient = game.scene.game.character.GetComponent<CharacterAnimation>();
			Assert.Same(patient.smile, patient.Face.GetComponent<SpriteRenderer>().sprite);
			Assert.True(game.UI.candy.activeSelf);
		}
	}
}
