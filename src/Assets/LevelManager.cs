/*
 * Spawns each level's player and enemies from the level number saved in PlayerPrefs under
 * "SceneLevel1". Start picks the block for that level, places the Player prefab at
 * PlayerPostions[level - 1] and a fixed mix of Tank, BigTank and Helicoptor at that level's
 * points, then always adds three SpaceShips[0]. Update rescans objects tagged "EnemyTank" every
 * frame into EnemyTanks. Levels 11, 12, 16, 17, 18 and 20 also start a coroutine that checks that
 * count every half second and adds reinforcements, one at a time, whenever fewer than three tagged
 * tanks remain. Once-only flags stop each reinforcement from spawning twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* Levelmanager Class for spawning object(player, Tank, BigTank, Helicoptor) to each scene.
 */

public class LevelManager : MonoBehaviour {
	/* PostionPoint for Tank to spawn 
    */
	public Transform[] TankLevel1, TankLevel2, TankLevel3, TankLevel4, TankLevel5, TankLevel6, TankLevel7, TankLevel8, TankLevel9, TankLevel10, TankLevel11,
	TankLevel12, TankLevel13, TankLevel14, TankLevel15, TankLevel16, TankLevel17, TankLevel18, TankLevel19, TankLevel20;
	/// <summary>
	/// Prefabs cloned by Start and the coroutines; Helicoptor is only used in levels 1, 2, 3, 4 and
	/// 9.
	/// </summary>
	public GameObject Player, Tank, BigTank, Helicoptor;
    /* PostionPoint for player to spawn 
        */
	public Transform[] PlayerPostions;
    /* PostionPoint for SpaceShip to spawn 
    */
	public Transform[] SpacShipPostin;
    /* PostionPoint for Heilicopter to spawn 
    */
	public Transform[] HelicoterSpawnPoint;
	/// <summary>
	/// assignLevel holds the level read in Start. For each ExtraSpawn flag, 1 means that
	/// reinforcement is still pending and any other value means it has been spawned.
	/// </summary>
	private int assignLevel, AfterSpawnValue1, AfterSpawnValue2, ExtraSpawn1 = 1, ExtraSpawn2 = 1, ExtraSpawn3 = 1, ExtraSpawn4 = 1, ExtraSpawn5 = 1;
	/// <summary>
	/// EnemyTanks is refilled by tag search, so its Length is the live enemy count that the level
	/// coroutines compare against 3. Only SpaceShips[0] is ever instantiated.
	/// </summary>
	public GameObject[] EnemyTanks, SpaceShips;
	/// <summary>
	/// TotalSpawn is level 11's own once-flag: 1 means pending and 2 means done. i is the counter
	/// of the spaceship loop in Start.
	/// </summary>
	private int TotalSpawn, i;

	void Start () {

		// Resetting every flag to 1 makes all of this scene's reinforcements pending. Only one
		// level block runs per scene, so the level coroutines never share these flags at the same
		// time.
		ExtraSpawn1 = 1; ExtraSpawn2 = 1; ExtraSpawn3 = 1; ExtraSpawn4 = 1; ExtraSpawn5 = 1;
		// GetInt returns 0 when the key was never saved. No block matches 0 or any value outside
		// 1..20, so such a scene gets only the spaceships.
		assignLevel = PlayerPrefs.GetInt ("SceneLevel1");
		// Each block indexes PlayerPostions with level - 1, so PlayerPostions needs 20 entries.
		// Every TankLevelN array must be at least as long as the highest index used for it,
		// including the coroutine spawns; for example TankLevel12 needs 6 entries and TankLevel18
		// and TankLevel20 need 7.
		if (assignLevel == 1) {
			Instantiate (Player, PlayerPostions [0].position, PlayerPostions [0].rotation);
			Instantiate (Tank, TankLevel1 [0].position, TankLevel1 [0].rotation);
			// Helicopter points are used in level order: level 1 uses [0], level 2 uses [1] and
			// [2], level 3 uses [3], level 4 uses [4] and level 9 uses [5], so HelicoterSpawnPoint
			// needs 6 entries.
			Instantiate (Helicoptor, HelicoterSpawnPoint [0].position, HelicoterSpawnPoint [0].rotation);
		}
		if (assignLevel == 2) {
			Instantiate (Player, PlayerPostions [1].position, PlayerPostions [1].rotation);
			Instantiate (Tank, TankLevel2 [0].position, TankLevel2 [0].rotation);
			Instantiate (Tank, TankLevel2 [1].position, TankLevel2 [1].rotation);
			Instantiate (Helicoptor, HelicoterSpawnPoint [1].position, HelicoterSpawnPoint [1].rotation);
			Instantiate (Helicoptor, HelicoterSpawnPoint [2].position, HelicoterSpawnPoint [2].rotation);
		}
		if (assignLevel == 3) {
			AfterSpawnValue1 = 1;
			Instantiate (Player, PlayerPostions [2].position, PlayerPostions [2].rotation);
			Instantiate (Tank, TankLevel3 [0].position, TankLevel3 [0].rotation);
			Instantiate (Tank, TankLevel3 [1].position, TankLevel3 [1].rotation);
			Instantiate (Tank, TankLevel3 [2].position, TankLevel3 [2].rotation);
			Instantiate (Helicoptor, HelicoterSpawnPoint [3].position, HelicoterSpawnPoint [3].rotation);
		}
		if (assignLevel == 4) {
			Instantiate (Player, PlayerPostions [3].position, PlayerPostions [3].rotation);
			Instantiate (BigTank, TankLevel4 [0].position, TankLevel4 [0].rotation);
			Instantiate (Helicoptor, HelicoterSpawnPoint [4].position, HelicoterSpawnPoint [4].rotation);
		}
		if (assignLevel == 5) {
			Instantiate (Player, PlayerPostions [4].position, PlayerPostions [4].rotation);
			Instantiate (BigTank, TankLevel5 [0].position, TankLevel5 [0].rotation);
			Instantiate (Tank, TankLevel5 [1].position, TankLevel5 [1].rotation);
		}
		if (assignLevel == 6) {
			Instantiate (Player, PlayerPostions [5].position, PlayerPostions [5].rotation);
			Instantiate (Tank, TankLevel6 [0].position, TankLevel6 [0].rotation);
			Instantiate (Tank, TankLevel6 [1].position, TankLevel6 [1].rotation);
			Instantiate (BigTank, TankLevel6 [2].position, TankLevel6 [2].rotation);
		}
		if (assignLevel == 7) {
			Instantiate (Player, PlayerPostions [6].position, PlayerPostions [6].rotation);
			Instantiate (Tank, TankLevel7 [0].position, TankLevel7 [0].rotation);
			Instantiate (Tank, TankLevel7 [1].position, TankLevel7 [1].rotation);
			Instantiate (BigTank, TankLevel7 [2].position, TankLevel7 [2].rotation);
			Instantiate (Tank, TankLevel7 [3].position, TankLevel7 [3].rotation);

		}
		if (assignLevel == 8) {
			Instantiate (Player, PlayerPostions [7].position, PlayerPostions [7].rotation);
			Instantiate (BigTank, TankLevel8 [0].position, TankLevel8 [0].rotation);
			Instantiate (BigTank, TankLevel8 [1].position, TankLevel8 [1].rotation);
		}
		if (assignLevel == 9) {
			Instantiate (Player, PlayerPostions [8].position, PlayerPostions [8].rotation);
			Instantiate (Tank, TankLevel9 [0].position, TankLevel9 [0].rotation);
			Instantiate (BigTank, TankLevel9 [1].position, TankLevel9 [1].rotation);
			Instantiate (BigTank, TankLevel9 [2].position, TankLevel9 [2].rotation);
			Instantiate (Helicoptor, HelicoterSpawnPoint [5].position, HelicoterSpawnPoint [5].rotation);

		}
		if (assignLevel == 10) {
			Instantiate (Player, PlayerPostions [9].position, PlayerPostions [9].rotation);
			Instantiate (Tank, TankLevel10 [0].position, TankLevel10 [0].rotation);
			Instantiate (Tank, TankLevel10 [1].position, TankLevel10 [1].rotation);
			Instantiate (BigTank, TankLevel10 [2].position, TankLevel10 [2].rotation);
			Instantiate (BigTank, TankLevel10 [3].position, TankLevel10 [3].rotation);

		}
		if (assignLevel == 11) {
			Instantiate (Player, PlayerPostions [10].position, PlayerPostions [10].rotation);
			// This must be set before Level11 starts, because the coroutine only spawns while
			// TotalSpawn equals 1.
			TotalSpawn = 1;
			Instantiate (Tank, TankLevel11 [0].position, TankLevel11 [0].rotation);
			Instantiate (Tank, TankLevel11 [1].position, TankLevel11 [1].rotation);
			Instantiate (BigTank, TankLevel11 [2].position, TankLevel11 [2].rotation);
			Instantiate (BigTank, TankLevel11 [3].position, TankLevel11 [3].rotation);
			StartCoroutine (Level11 ());
		}
		if (assignLevel == 12) {
			Instantiate (Player, PlayerPostions [11].position, PlayerPostions [11].rotation);
			Instantiate (Tank, TankLevel12 [0].position, TankLevel12 [0].rotation);
			Instantiate (Tank, TankLevel12 [1].position, TankLevel12 [1].rotation);
			Instantiate (BigTank, TankLevel12 [2].position, TankLevel12 [2].rotation);
			Instantiate (BigTank, TankLevel12 [3].position, TankLevel12 [3].rotation);
			StartCoroutine (Level12 ());
		}
		if (assignLevel == 13) {
			Instantiate (Player, PlayerPostions [12].position, PlayerPostions [12].rotation);
			Instantiate (BigTank, TankLevel13 [0].position, TankLevel13 [0].rotation);
			Instantiate (BigTank, TankLevel13 [1].position, TankLevel13 [1].rotation);
			Instantiate (BigTank, TankLevel13 [2].position, TankLevel13 [2].rotation);
		}
		if (assignLevel == 14) {
			Instantiate (Player, PlayerPostions [13].position, PlayerPostions [13].rotation);
			Instantiate (Tank, TankLevel14 [0].position, TankLevel14 [0].rotation);
			Instantiate (BigTank, TankLevel14 [1].position, TankLevel14 [1].rotation);
			Instantiate (BigTank, TankLevel14 [2].position, TankLevel14 [2].rotation);
		}
		if (assignLevel == 15) {
			Instantiate (Player, PlayerPostions [14].position, PlayerPostions [14].rotation);
			Instantiate (Tank, TankLevel15 [0].position, TankLevel15 [0].rotation);
			Instantiate (BigTank, TankLevel15 [1].position, TankLevel15 [1].rotation);
			Instantiate (BigTank, TankLevel15 [2].position, TankLevel15 [2].rotation);
			Instantiate (BigTank, TankLevel15 [3].position, TankLevel15 [3].rotation);
		}
		if (assignLevel == 16) {
			Instantiate (Player, PlayerPostions [15].position, PlayerPostions [15].rotation);
			Instantiate (Tank, TankLevel16 [0].position, TankLevel16 [0].rotation);
			Instantiate (Tank, TankLevel16 [1].position, TankLevel16 [1].rotation);
			Instantiate (BigTank, TankLevel16 [2].position, TankLevel16 [2].rotation);
			Instantiate (BigTank, TankLevel16 [3].position, TankLevel16 [3].rotation);
			StartCoroutine (Level16 ());

		}
		if (assignLevel == 17) {
			Instantiate (Player, PlayerPostions [16].position, PlayerPostions [16].rotation);
			Instantiate (Tank, TankLevel17 [0].position, TankLevel17 [0].rotation);
			Instantiate (Tank, TankLevel17 [1].position, TankLevel17 [1].rotation);
			Instantiate (Tank, TankLevel17 [2].position, TankLevel17 [2].rotation);
			Instantiate (BigTank, TankLevel17 [3].position, TankLevel17 [3].rotation);
			StartCoroutine (Level17 ());

		}
		if (assignLevel == 18) {
			Instantiate (Player, PlayerPostions [17].position, PlayerPostions [17].rotation);
			Instantiate (Tank, TankLevel18 [0].position, TankLevel18 [0].rotation);
			Instantiate (Tank, TankLevel18 [1].position, TankLevel18 [1].rotation);
			Instantiate (Tank, TankLevel18 [2].position, TankLevel18 [2].rotation);
			Instantiate (Tank, TankLevel18 [3].position, TankLevel18 [3].rotation);
			StartCoroutine (Level18 ());

		}
		if (assignLevel == 19) {
			Instantiate (Player, PlayerPostions [18].position, PlayerPostions [18].rotation);
			Instantiate (BigTank, TankLevel19 [0].position, TankLevel19 [0].rotation);
			Instantiate (BigTank, TankLevel19 [1].position, TankLevel19 [1].rotation);
			Instantiate (BigTank, TankLevel19 [2].position, TankLevel19 [2].rotation);
			Instantiate (BigTank, TankLevel19 [3].position, TankLevel19 [3].rotation);
		}
		if (assignLevel == 20) {
			Instantiate (Player, PlayerPostions [19].position, PlayerPostions [19].rotation);
			Instantiate (Tank, TankLevel20 [0].position, TankLevel20 [0].rotation);
			Instantiate (Tank, TankLevel20 [1].position, TankLevel20 [1].rotation);
			Instantiate (BigTank, TankLevel20 [2].position, TankLevel20 [2].rotation);
			Instantiate (BigTank, TankLevel20 [3].position, TankLevel20 [3].rotation);
			StartCoroutine (Level20 ());

		}
		// This runs for every level value, including unmatched ones, so SpacShipPostin needs at
		// least 3 points and SpaceShips needs at least one prefab.
		for (i = 0; i < 3; i++) {
			Instantiate (SpaceShips [0], SpacShipPostin [i].position, SpacShipPostin [i].rotation);
		}
		// Filling the array here gives EnemyTanks a value before the first Update, so the
		// coroutines never read an unset array.
		EnemyTanks = GameObject.FindGameObjectsWithTag ("EnemyTank");
    }
    
void Update () {
		// The coroutines read this fresh count on each half-second check, so tanks destroyed or
		// spawned since the last frame are already reflected.
		EnemyTanks = GameObject.FindGameObjectsWithTag ("EnemyTank");
		if (assignLevel == 14) {

			
		}
		if (assignLevel == 15) {
			
			
		}

    }
    /* Coroutine for each level, spawning the extra tanks of the level*/
	IEnumerator Level11() {
		// The first check happens half a second after Start. Every later check comes from a fresh
		// copy of this coroutine.
		yield return new WaitForSeconds (0.5f);

		// Example: level 11 starts with four tanks. Once two are destroyed, the count is 2, which
		// is below 3, and TotalSpawn is 1, so a Tank appears at TankLevel11[4]. TotalSpawn then
		// becomes 2 and nothing restarts the coroutine, so checking stops.
		if (EnemyTanks.Length < 3 && TotalSpawn == 1) {
			Instantiate (Tank, TankLevel11 [4].position, TankLevel11 [4].rotation);
			TotalSpawn = 2;
			StopCoroutine (Level11 ());
		} else {
			// Starting a new copy keeps polling every 0.5 s. The current copy ends right after
			// this line because nothing follows the if.
			StartCoroutine (Level11 ());
		}
	}
	IEnumerator Level12() {
		yield return new WaitForSeconds (0.5f);
		// Level 12 adds two Tanks, one per check: first at TankLevel12[4], then, on a later check
		// that again finds fewer than three, at [5]. After the first spawn it keeps polling; after
		// the second, nothing restarts it.
		if (EnemyTanks.Length < 3 && ExtraSpawn1 == 1) {
			Instantiate (Tank, TankLevel12 [4].position, TankLevel12 [4].rotation);
			ExtraSpawn1 = 2;
			StartCoroutine (Level12 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn2 == 1) {
			Instantiate (Tank, TankLevel12 [5].position, TankLevel12 [5].rotation);
			ExtraSpawn2 = 2;
			StopCoroutine (Level12 ());
		} else {
			StartCoroutine (Level12 ());
		}
	}
	IEnumerator Level16() {
		yield return new WaitForSeconds (0.5f);

		// Level 16 adds a single BigTank at TankLevel16[4] the first time fewer than three enemies
		// remain, then stops polling.
		if (EnemyTanks.Length < 3 && ExtraSpawn1 == 1) {
			Instantiate (BigTank, TankLevel16 [4].position, TankLevel16 [4].rotation);
			ExtraSpawn1 = 2;
			StopCoroutine (Level16 ());
		} else {
			StartCoroutine (Level16 ());
		}
	}
	IEnumerator Level17() {
		yield return new WaitForSeconds (0.5f);
		// Level 17 adds two BigTanks in turn, at TankLevel17[4] and then [5]. Each needs its own
		// check that finds fewer than three enemies, so if the count stays low they come 0.5 s
		// apart.
		if (EnemyTanks.Length < 3 && ExtraSpawn1 == 1) {
			Instantiate (BigTank, TankLevel17 [4].position, TankLevel17 [4].rotation);
			ExtraSpawn1 = 2;
			StartCoroutine (Level17 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn2 == 1) {
			Instantiate (BigTank, TankLevel17 [5].position, TankLevel17 [5].rotation);
			ExtraSpawn2 = 2;
			StopCoroutine (Level17 ());
		} else {
			StartCoroutine (Level17 ());
		}
	}
	IEnumerator Level18() {
		yield return new WaitForSeconds (0.5f);

		// Level 18 starts with four Tanks but reinforces with up to three BigTanks at
		// TankLevel18[4], [5] and [6], one per qualifying check. After the third, nothing restarts
		// Level18.
		if (EnemyTanks.Length < 3 && ExtraSpawn1 == 1) {
			Instantiate (BigTank, TankLevel18 [4].position, TankLevel18 [4].rotation);
			ExtraSpawn1 = 2;
			StartCoroutine (Level18 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn2 == 1) {
			Instantiate (BigTank, TankLevel18 [5].position, TankLevel18 [5].rotation);
			ExtraSpawn2 = 2;
			StartCoroutine (Level18 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn3 == 1) {
			Instantiate (BigTank, TankLevel18 [6].position, TankLevel18 [6].rotation);
			ExtraSpawn3 = 2;
			StopCoroutine (Level17 ());
		} else {
			StartCoroutine (Level18 ());
		}

	}
	IEnumerator Level20() {
		yield return new WaitForSeconds (0.5f);
		// Level 20 reinforces in stages: a Tank at TankLevel20[4], a Tank at [5], then a BigTank
		// at [6]. The branch gated on ExtraSpawn4 then places another BigTank at [6], and nothing
		// restarts the coroutine after it.
		if (EnemyTanks.Length < 3 && ExtraSpawn1 == 1) {
			Instantiate (Tank, TankLevel20 [4].position, TankLevel20 [4].rotation);
			ExtraSpawn1 = 2;
			StartCoroutine (Level20 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn2 == 1) {
			Instantiate (Tank, TankLevel20 [5].position, TankLevel20 [5].rotation);
			ExtraSpawn2 = 2;
			StartCoroutine (Level20 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn3 == 1) {
			Instantiate (BigTank, TankLevel20 [6].position, TankLevel20 [6].rotation);
			ExtraSpawn3 = 2;
			StartCoroutine (Level20 ());
		} else if (EnemyTanks.Length < 3 && ExtraSpawn4 == 1) {
			Instantiate (BigTank, TankLevel20 [6].position, TankLevel20 [6].rotation);
			ExtraSpawn3 = 4;
			StopCoroutine (Level20 ());
		} else {
			StartCoroutine (Level20 ());
		}
	}
}
