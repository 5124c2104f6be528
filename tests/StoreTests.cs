/*
 * Checks GameController's asset checklist without TestGame. A bare controller is added, then the
 * engine is loaded and one frame is run before its methods are called.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>The store's checklist for level 2 (ids 1, 2, 6, 7, 12), ticked in any order.</summary>
	[Fact]
	public void StoreChecklistPointsAtTheNextAssetUntilAllAreClicked()
	{
		EngineLoop.Reset();
		GameController controller = new GameObject("GameController").AddComponent<GameController>();
		EngineLoop.Load();
		EngineLoop.Frame();

		// After SplitAssetValue(1), AssetIndexValue names the first unclicked id in list order.
		// Clicking 2 first keeps it at 1, an unlisted id returns false, and after 12 it is -1
		// until the list is split again.
		controller.SplitAssetValue(1);
		Assert.Equal(1, controller.AssetIndexValue());
		Assert.False(controller.CheckAllAssetClicked(2));
		Assert.Equal(1, controller.AssetIndexValue());
		Assert.False(controller.CheckAllAssetClicked(1));
		Assert.Equal(6, controller.AssetIndexValue());
		Assert.False(controller.CheckAllAssetClicked(99));
		controller.CheckAllAssetClicked(6);
		controller.CheckAllAssetClicked(7);
		Assert.True(controller.CheckAllAssetClicked(12));
		Assert.Equal(-1, controller.AssetIndexValue());

		controller.SplitAssetValue(1);
		Assert.Equal(1, controller.AssetIndexValue());
	}
}
