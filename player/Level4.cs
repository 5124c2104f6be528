using UnityEngine;

public partial class GameScene
{
	private void BuildLevel4(GameObject level)
	{
		Add<MoveToolForLevel4>(level);
	}
}
