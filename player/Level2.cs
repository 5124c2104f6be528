using UnityEngine;

public partial class GameScene
{
	private void BuildLevel2(GameObject level)
	{
		Add<MoveToolForLevel2>(level);
	}
}
