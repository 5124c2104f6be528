/*
 * xUnit tests that play level 2 through TestGame with scripted drags, taps and waits. ToSyringe
 * carries the treatment from the first tool to the syringe step and returns the level singleton,
 * so both tests continue from the same state. One test finishes and replays the level. The other
 * checks how the syringe's piston follows drags in several directions, once with the second
 * TestGame argument false and once true.
 */
using UnityEngine;
using Xunit;

public class Level2Tests
{
	/// <summary>Treats level 2 up to the syringe step, checking each step on the way.</summary>
	private static MoveToolForLevel2 ToSyringe(TestGame game)
	{
		game.ToTreatment(2);
		MoveToolForLevel2 level = MoveToolForLevel2.instance;
		Transform piston = level.injection.transform.Find("piston");

		game.Run("drag -3.5 -6 0 0.3", "wait 0.5");
		Assert.Equal(ToolLevel2.AttachAmpule, level.currentSelectedTool);
		game.Run("drag -1.5 -6 -0.5 -2.3", "wait 2");
		Assert.True(level.arrow.activeSelf);
		// The piston is dragged from its own current position, 1.27 down. After the wait it sits
		// at local y -1.3 and the saline step begins.
		game.Drag(piston.position, piston.position - new Vector3(0f, 1.27f, 0f));
		game.Run("wait 1.5");
		Assert.Equal(ToolLevel2.Saline, level.currentSelectedTool);
		Assert.Equal(-1.3f, piston.localPosition.y);

		game.Run("drag 0.4 -4.5 3 1", "wait 1");
		Assert.Equal(ToolLevel2.AttachInjection, level.currentSelectedTool);
		// Using the saline swaps the stand to its second sprite and hides the saline tool.
		Assert.Same(level.salineStandSprite[1], level.salineStand.GetComponent<SpriteRenderer>().sprite);
		Assert.False(level.tools.Find("Saline").gameObject.activeSelf);

		game.Run("drag -3.5 -6 3 1 1", "wait 1.5");
		Assert.Equal(ToolLevel2.PushInjection, level.currentSelectedTool);
		Assert.True(level.isCollisionDetected && level.arrow.activeSelf);
		// The push drags the piston 1.25 up. It ends the injection step and brings out the cotton,
		// syringe and band-aid.
		game.Drag(piston.position, piston.position + new Vector3(0f, 1.25f, 0f));
		game.Run("wait 1");
		Assert.Equal(ToolLevel2.TapOnHand, level.currentSelectedTool);
		Assert.False(level.injection.activeSelf);
		Assert.True(level.tools.Find("Cotton").gameObject.activeSelf && level.tools.Find("Syringe").gameObject.activeSelf && level.tools.Find("BandAid").gameObject.activeSelf);

		// The tap on the hand at (1.8, -3.6) reveals the vein and starts the cotton step.
		game.Run("tap 1.8 -3.6", "wait 1");
		Assert.True(level.vein.activeSelf);
		Assert.Equal(ToolLevel2.Cotton, level.currentSelectedTool);
		game.Run("drag -3 -8.3 2.29 -3.5", "wait 0.5");
		Assert.True(level.spirit.activeSelf);
		game.Run("wait 3.5");
		Assert.Equal(ToolLevel2.Syringe, level.currentSelectedTool);
		Assert.False(level.tools.Find("Cotton").gameObject.activeSelf);
		return level;
	}

	[Fact]
	public void LevelTwoIsTreatedStepByStep()
	{
		using (TestGame game = new TestGame(2))
		{
			MoveToolForLevel2 level = ToSyringe(game);
			Transform syringe = level.tools.Find("Syringe");
			CharacterAnimation patient = game.scene.game.allCharacter.GetChild(UIController.characterId).GetComponent<CharacterAnimation>();

			game.Run("drag -1 -6.8 1.8 -4.4", "wait 1.5");
			Assert.Equal(ToolLevel2.BandAid, level.currentSelectedTool);
			// After the syringe step the first needle's y scale reads 0 and the patient's face
			// shows the sad sprite.
			Assert.Equal(0f, syringe.Find("needle1").localScale.y);
			Assert.Same(patient.sad, patient.Face.GetComponent<SpriteRenderer>().sprite);

			game.Run("drag 1.5 -8.3 1.8 -4.1", "wait 0.5");
			Assert.Equal(ToolLevel2.Clock, level.currentSelectedTool);
			Assert.Equal(level.handCollider.position, level.tools.Find("BandAid").position);
			AudioSource tick = level.clock.GetComponent<AudioSource>();
			Assert.True(level.clock.GetComponent<Animation>().IsPlaying("Clock") && tick.isPlaying);
			// The sound button stops the clock's ticking while the clock step goes on.
			game.Run("button SoundButtonClicked");
			Assert.False(tick.isPlaying);

			game.Run("wait 2");
			// The clock step still holds after 2 s and has ended by 3 s, when the clock is hidden
			// and an interstitial is shown.
			Assert.Equal(ToolLevel2.Clock, level.currentSelectedTool);
			game.Run("wait 1");
			Assert.Equal(ToolLevel2.None, level.currentSelectedTool);
			Assert.False(level.clock.gameObject.activeSelf);
			Assert.Contains("Interstitial shown", game.Output);

			// Played again, the syringe's pull follows the drag from the empty position.
			game.Run("wait 3", "button DoneButtonClicked", "tap 0 0", "wait 2.5", "button LevelCompleteDoneClicked");
			game.ToTreatment(2);
			Transform piston = level.injection.transform.Find("piston");
			game.Run("drag -3.5 -6 0 0.3", "wait 0.5", "drag -1.5 -6 -0.5 -2.3", "wait 2");
			game.Drag(piston.position, piston.position - new Vector3(0f, 0.4f, 0f));
			// A 0.4 pull leaves the piston at local y -0.55 to two decimals. This is short of a
			// full pull, so the tool stays AttachAmpule.
			Assert.Equal(-0.55f, piston.localPosition.y, 2);
			Assert.Equal(ToolLevel2.AttachAmpule, level.currentSelectedTool);
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void InjectionPistonFollowsADragDownAndLeftAlongTheBarrel(bool mobile)
	{
		using (TestGame game = new TestGame(2, mobile))
		{
			MoveToolForLevel2 level = ToSyringe(game);
			Injection plunger = level.tools.Find("Syringe").GetComponent<Injection>();
			Vector3 start = plunger.piston.transform.position;

			game.Drag(start, start + new Vector3(0.5f, -0.5f, 0f));
			// A drag down and to the right leaves the piston where it was.
			Assert.Equal(start, plunger.piston.transform.position);

			game.Drag(start, start + new Vector3(-0.5f, -0.6f, 0f));
			Vector3 moved = plunger.piston.transform.position;
			Assert.Equal(-0.6f, moved.y - start.y, 2);
			// Down and left, the piston takes the drag's y and moves x by y / 2.3. For a y change
			// of -0.6 that is about -0.26.
			Assert.Equal((moved.y - start.y) / 2.3f, moved.x - start.x, 2);
			// The syringe's info text then shows a negative value.
			Assert.StartsWith("-", plunger.info.text);

			game.Drag(moved, moved + new Vector3(-1f, -1.2f, 0f));
			// A longer drag stops the piston within 0.1 above downPos.y.
			Assert.InRange(plunger.piston.transform.localPosition.y, plunger.downPos.y - 0.1f, plunger.downPos.y);
		}
	}
}
