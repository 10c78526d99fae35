using UnityEngine;

/// <summary>
/// The run's state: pause, distance, coins, lives and the power-ups with their frame counters.
/// </summary>
public class GameAttribute : MonoBehaviour {

	public static GameAttribute gameAttribute;

	public bool pause;
	public float distance;
	public int coin;
	public int life = 1;
	public bool life_pack;

	public bool run_with_shoes;
	public bool pocket_bag;
	public bool louis_bag;
	public bool fly_with_hero;
	public bool mase;

	public int run_shoes_time;
	public int pocket_time;
	public int louis_time;
	public int fly_time;
	public int mase_time;

	private GameObject player;
	private float startZ;

	void Awake()
	{
		gameAttribute = this;
	}

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			startZ = player.transform.position.z;
	}

	void Update()
	{
		// While paused the run stands still and no counter advances.
		Time.timeScale = pause ? 0 : 1;
		if (pause)
			return;

		if (player != null)
			distance = player.transform.position.z - startZ;

		// Each power-up ends when its bar in Play_GUI is empty (1 - time * step reaches 0).
		run_with_shoes = countDown(run_with_shoes, ref run_shoes_time, 500);
		pocket_bag     = countDown(pocket_bag, ref pocket_time, 500);
		louis_bag      = countDown(louis_bag, ref louis_time, 700);
		fly_with_hero  = countDown(fly_with_hero, ref fly_time, 400);
		mase           = countDown(mase, ref mase_time, 200);
	}

	static bool countDown(bool active, ref int time, int frames)
	{
		if (!active)
			return false;
		time++;
		if (time < frames)
			return true;
		time = 0;
		return false;
	}
}
