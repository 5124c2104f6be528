using UnityEngine;

public partial class GameScene
{
	private void BuildLevel3(GameObject level)
	{
		Add<MoveToolForLevel3>(level);
	}
}
