/*
 * Checks level 4 in two ways. The first test plays every stage through commands and world-space
 * drags on the syringe pistons. It checks the selected tool and the targets each stage clears,
 * from the ampule and microscope in the first part to the spray, push and pull injections,
 * ointment and uvula tool. It ends with the interstitial line in the output. The second test sets
 * the level's counters directly and calls CheckAllTaskComplete.
 */
using UnityEngine;
using Xunit;

public class Level4Tests
{
	[Fact]
	public void LevelFourIsTreatedStageByStage()
	{
		using (TestGame game = new TestGame(4))
		{
			game.ToTreatment(4);
			MoveToolForLevel4 level = MoveToolForLevel4.instance;
			Transform injection = level.firstPartTool.Find("Injection");
			Transform push = level.tool.Find("Injection 1").Find("piston"), pull = level.tool.Find("Injection 2").Find("piston");

			game.Run("drag -3 -5 0 0.3", "wait 0.5");
			Assert.Equal(ToolLevel4.Ampule, level.currentSelectedTool);
			Assert.Equal(new Vector3(-0.6f, -1.3f, 0f), injection.position);
			game.Run("drag -1 -5 0 -0.6", "wait 2");
			Assert.True(level.arrow.activeSelf);
			// The piston is dragged from its own world position down by 1.25. That must leave it
			// at local y -1.3 and select the microscope.
			game.Drag(injection.Find("piston").position, injection.Find("piston").position - new Vector3(0f, 1.25f, 0f));
			game.Run("wait 1.5");
			Assert.Equal(ToolLevel4.Microscope, level.currentSelectedTool);
			Assert.Equal(-1.3f, injection.Find("piston").localPosition.y);
			Assert.False(game.scene.game.trayBase.activeSelf);

			game.Run("drag 3 -5 2.5 2.2", "wait 1");
			Assert.Equal(ToolLevel4.Spray, level.currentSelectedTool);
			Assert.True(level.transform.Find("2nd Part").gameObject.activeSelf);
			// Entering the second part hides the first-part tools and the patient chosen by
			// UIController.characterId.
			Assert.False(level.firstPartTool.gameObject.activeSelf || game.scene.game.allCharacter.GetChild(UIController.characterId).gameObject.activeSelf);

			// Right to left: the first spray crosses where the hidden tray stood.
			game.Run("drag -4 -7 2 3.4", "wait 0.3");
			Assert.True(level.tool.Find("Spray").GetChild(0).gameObject.activeSelf);
			// Two sprays leave Spray selected and counterForMouth at 0. The third, ending at (-2,
			// 3.4), must hide every virus and select PushInjection.
			game.Run("wait 2.2", "drag -4 -7 0 4.6", "wait 2.5");
			Assert.Equal(ToolLevel4.Spray, level.currentSelectedTool);
			Assert.Equal(0, level.counterForMouth);
			game.Run("drag -4 -7 -2 3.4", "wait 2.5");
			Assert.Equal(ToolLevel4.PushInjection, level.currentSelectedTool);
			foreach (Transform virus in level.element.GetChild(0))
			{
				Assert.False(virus.gameObject.activeSelf);
			}

			game.Run("drag -2 -7 -1.5 0", "wait 0.5");
			Assert.True(level.isCollisionDetected && level.arrow.activeSelf);
			// A push of 0.8 stops the piston near local y -0.575 and clears the first tonsil but
			// keeps PushInjection. A second push of 0.6 on the other side reaches -0.15.
			game.Drag(push.position, push.position + new Vector3(0f, 0.8f, 0f));
			game.Run("wait 2");
			Assert.Equal(-0.575f, push.localPosition.y, 2);
			Assert.Equal(ToolLevel4.PushInjection, level.currentSelectedTool);
			Assert.False(level.element.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled);
			game.Run("drag -2 -7 1.5 0", "wait 0.5");
			game.Drag(push.position, push.position + new Vector3(0f, 0.6f, 0f));
			game.Run("wait 2.5");
			Assert.Equal(ToolLevel4.PullInjection, level.currentSelectedTool);
			Assert.Equal(-0.15f, push.localPosition.y, 2);

			game.Run("drag 0 -7 0 5.8", "wait 0.5");
			// Each of the three pulls is made at a different germ, and together they bring the
			// piston to local y -1.3.
			game.Drag(pull.position, pull.position - new Vector3(0f, 0.5f, 0f));
			game.Run("wait 2.5", "drag 0 -7 -2.5 5.3", "wait 0.5");
			game.Drag(pull.position, pull.position - new Vector3(0f, 0.6f, 0f));
			game.Run("wait 2.5", "drag 0 -7 2.5 5.3", "wait 0.5");
			game.Drag(pull.position, pull.position - new Vector3(0f, 0.4f, 0f));
			game.Run("wait 2.5");
			Assert.Equal(ToolLevel4.Ointment, level.currentSelectedTool);
			Assert.Equal(-1.3f, pull.localPosition.y, 2);
			foreach (Transform germ in level.element.GetChild(2))
			{
				Assert.False(germ.GetComponent<SpriteRenderer>().enabled);
				Assert.True(germ.GetChild(0).localScale.x > 0.95f);
			}

			game.Run("drag 2 -7 2.5 6", "wait 2", "drag 2 -7 0 6.5", "wait 2", "drag 2 -7 -2.5 6", "wait 2");
			Assert.Equal(ToolLevel4.UvulaTool, level.currentSelectedTool);
			foreach (Transform germ in level.element.GetChild(2))
			{
				Assert.True(germ.GetChild(0).GetChild(0).gameObject.activeSelf);
				Assert.False(germ.GetChild(0).GetComponent<SpriteRenderer>().enabled);
			}

			game.Run("drag 4 -7 0 2.2", "wait 2.5");
			Assert.Equal(ToolLevel4.None, level.currentSelectedTool);
			// After the uvula no tool is selected and counterForMouth is 5, one past the last
			// stage index the second test uses.
			Assert.Equal(5, level.counterForMouth);
			Assert.Contains("Interstitial shown", game.Output);
		}
	}

	/// <summary>Each stage needs all of its targets: 3 viruses, 2 tonsils, 3 germs, 3 red marks, the uvula.</summary>
	[Fact]
	public void AStageEndsOnlyWhenAllItsTargetsAreDone()
	{
		using (TestGame game = new TestGame(4))
		{
			MoveToolForLevel4 level = game["Level 4"].GetComponent<MoveToolForLevel4>();
			int[] targets = { 3, 2, 3, 3, 1 };
			// For each stage, one short of its target must fail and the exact target must pass.
			// For stage 1, a count of 1 fails and 2 succeeds.
			for (int stage = 0; stage < targets.Length; stage++)
			{
				level.counterForMouth = stage;
				level.counterForEachTool = targets[stage] - 1;
				Assert.False(level.CheckAllTaskComplete());
				level.counterForEachTool = targets[stage];
				Assert.True(level.CheckAllTaskComplete());
			}
		}
	}
}
