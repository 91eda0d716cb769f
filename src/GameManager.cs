public class GameManager
{
	static GameManager instance;

	public static GameManager Instance {
		get { return instance ?? (instance = new GameManager ()); }
	}

	// The cake parts placed so far; Scene6 moves on to colouring at 13.
	public int CakePartsCount;
}
