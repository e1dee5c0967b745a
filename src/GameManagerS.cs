/*
 * Tracks player health and enemy kills for the running level, drives wave progression and the
 * pause, game-over and level-complete menus, and raises the saved unlock value. Kills arrive as
 * EnemyCount messages, one per death from EnemyDie. Each level's kill total is split in three: the
 * first two thirds send nextWave to WaveManager, and the last freezes time behind the
 * level-complete menu. PlayerPrefs carries state between scenes, with Levelup as the level being
 * played and Level as the unlock bound that LevelComplete reads. GameStart sends playerPosition
 * before play so that both sliders match the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManagerS : MonoBehaviour {
	/// <summary>
	/// EnemyCounter counts kills in the current level and is set back to 0 when the level's final
	/// threshold is reached.
	/// </summary>
	int TotalEnemy, EnemyCounter;
	
	public Slider PlayerHealth,EnemyHealth;
	public GameObject player;

	public GameObject[] PlayerPoints;
	public GameObject[] menues;
	
	/// <summary>
	/// Player hit points; playerPosition copies this into PlayerHealth's max and value so the
	/// slider starts full.
	/// </summary>
	public float health = 200f;
	
	int target_enemy;

	void Awake() {

	}
	void Start () {
		// GetInt returns 0 for an absent key, so a first run stores Level 2, which leaves the
		// buttons named 0 and 1 selectable in LevelComplete.
		if(PlayerPrefs.GetInt("Level") == 0)
		{
			PlayerPrefs.SetInt("Level",2);
			
		}
		else
		{
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			
			// Escape quits only from the main menu, detected either by an active MainMenu object
			// or by the loaded scene's name; elsewhere the key is ignored.
			if (GameObject.Find ("MainMenu") || (Application.loadedLevelName == "MainMenu")) 
			{
				
				Application.Quit ();
			}
		}
	}
	public void CalculatePlayerHealth(float hp)
	{
		health -= hp;
		PlayerHealth.value = health;
		// GameObject.Find returns only active objects, so once the game-over menu is showing,
		// further hits do not start another GameOver coroutine.
		if(health < 0 && !GameObject.Find("GameOver"))
		{
			StartCoroutine(GameOver());
		}
	}
	IEnumerator GameOver()
	{
		// Both waits come before timeScale is set to 0, because WaitForSeconds runs on scaled time
		// and would never finish once time is frozen.
		yield return new WaitForSeconds(2.0f);
		LoadMenu(2);
		yield return new WaitForSeconds(0.1f);
		PlayerPrefs.SetInt("GameOverAd", 1);
		Time.timeScale = 0f;	
	}
	
	
	/// <summary>
	/// In the shown code, index 1 is the pause menu opened by the Pause button, 2 is shown on game
	/// over and 3 on level completion.
	/// </summary>
	public void LoadMenu(int index)
	{
		
		menues[index].SetActiveRecursively(true);
		
	}
	
	public void UnLoadMenu(int index)
	{
		menues[index].SetActiveRecursively(false);
		
		// Hiding any menu also resumes time, undoing the freeze applied by GameOver, Menu or the
		// Pause button.
		Time.timeScale = 1f;
	}
	
	public void EnemyCount(int enemy)
	{
		EnemyCounter += enemy;
		// The enemy slider counts down from the level total set in playerPosition; on Levelup 1 it
		// goes from 12 to 11 on the first kill.
		EnemyHealth.value -= enemy;
		Debug.Log("EnemyCounter == " +EnemyCounter );
		// Thresholds per Levelup are 3, 6 and 9 for 0; 4, 8 and 12 for 1; 5, 10 and 15 for 2 and
		// 3; 6, 12 and 18 for 4 and 5. The equality tests mean each threshold acts once, at
		// exactly that count.
		if(PlayerPrefs.GetInt("Levelup") == 0)
		{
			if(EnemyCounter == 3)
			{
				Debug.Log("first way completed");
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 6)
			{
			
				Debug.Log ("second Wave");
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 9)
			{
				// The counter is cleared before the unlock update and the menu coroutine, so
				// counting restarts from 0.
				EnemyCounter = 0;
				
				Debug.Log (PlayerPrefs.GetInt("Level"));
				PlayerPrefSet();
				Debug.Log (PlayerPrefs.GetInt("Level"));
				StartCoroutine(Menu());
			}
			
		}
		else if(PlayerPrefs.GetInt("Levelup") == 1)
		{
			if(EnemyCounter == 4)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				
			}
			else if(EnemyCounter == 8)
			{
				
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 12)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
			}
		}
		else if(PlayerPrefs.GetInt("Levelup") == 2)
		{
			if(EnemyCounter == 5)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				
			}
			else if(EnemyCounter == 10)
			{
				
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				}
			else if(EnemyCounter == 15)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
			}
		}
		else if(PlayerPrefs.GetInt("Levelup") == 3)
		{
			if(EnemyCounter == 5)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 10)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				
			}
			else if(EnemyCounter == 15)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
			}
		}
		else if(PlayerPrefs.GetInt("Levelup") == 4)
		{
			if(EnemyCounter == 6)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 12)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				
			}
			else if(EnemyCounter == 18)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
			}
		}
		else if(PlayerPrefs.GetInt("Levelup") == 5)
		{
			if(EnemyCounter == 6)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
			}
			else if(EnemyCounter == 12)
			{
				GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
				
			}
			else if(EnemyCounter == 18)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				
				StartCoroutine(Menu());
			}
		}
	}
	
	void PlayerPrefSet()
	{
		// Level is raised only when the played level is exactly two below it. For example, Level 2
		// with Levelup 0 gives 3, and then Levelup 1 gives 4. Replaying an older level leaves
		// Level unchanged.
		if(PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level"))
		{
			
			if(PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
			{
				PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);
			}
			else
			{
				
			}
		}
	}
	IEnumerator Menu()
	{
		// A 0.3 second delay on scaled time before the level-complete menu appears and time is
		// frozen.
		yield return new WaitForSeconds(0.3f);
		LoadMenu(3);
		PlayerPrefs.SetInt("GameOverAd",1);
		Time.timeScale = 0f;
				
	}
	
	public void playerPosition()
	{
		
		player.SetActive(true);
		// Levelup 0 keeps the player where the scene placed it. Levels 1 to 5 move the player to
		// the PlayerPoints entry with the same index, so PlayerPoints needs at least six entries.
		if(PlayerPrefs.GetInt("Levelup") == 0)
		{
			target_enemy = 9;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
		}
		if(PlayerPrefs.GetInt("Levelup") == 1)
		{
			target_enemy = 12;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[1].transform.position.x,PlayerPoints[1].transform.position.y,PlayerPoints[1].transform.position.z);
			
		}
		else if(PlayerPrefs.GetInt("Levelup") == 2)
		{
			target_enemy = 15;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[2].transform.position.x,PlayerPoints[2].transform.position.y,PlayerPoints[2].transform.position.z);
		}
		else if(PlayerPrefs.GetInt("Levelup") == 3)
		{
			target_enemy = 15;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[3].transform.position.x,PlayerPoints[3].transform.position.y,PlayerPoints[3].transform.position.z);
		}
		else if(PlayerPrefs.GetInt("Levelup") == 4)
		{
			target_enemy = 18;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[4].transform.position.x,PlayerPoints[4].transform.position.y,PlayerPoints[4].transform.position.z);
		}
		else if(PlayerPrefs.GetInt("Levelup") == 5)
		{
			target_enemy = 18;
			EnemyHealth.maxValue = target_enemy;
			EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[5].transform.position.x,PlayerPoints[5].transform.position.y,PlayerPoints[5].transform.position.z);
		}
		// Health is not reset here, so the player slider shows whatever health remains, at full
		// width.
		PlayerHealth.maxValue = health;
		PlayerHealth.value = health;
	}
}
