/*
 * Activates the level object chosen by the saved Levelup value and keeps enemies patrolling for a
 * per-level delay before switching them to attack. Awake hides the player, joystick and shoot
 * button. GetReady shows them again, clears the shared Waypoints flag and asks GameManagerS to
 * place the player. After the delay it sets the flag, so every enemy starts running to its
 * shooting points.
 */
using UnityEngine;
using System.Collections;

public class GameStart : MonoBehaviour {
	
	public GameObject[] Levels;
	public GameObject playerJoyStick;

	public GameObject Player;
	public GameObject ShootButton;
	
	void Awake () 
	{
		// Levels needs an entry for each Levelup value, which runs from 0 to 5 in the shown code.
		Levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
		Player.SetActive(false);
		playerJoyStick.SetActive(false);
		ShootButton.SetActive(false);

	}
	// Use this for initialization
	
	void Start () {
		
		StartCoroutine(GetReady());
	}
	
	IEnumerator GetReady()
	{
		Player.SetActive(true);
		playerJoyStick.SetActive(true);
		// This flag is static and shared by all enemies, and false keeps them patrolling. Each
		// enemy's own start_Shooting also sets it to true four seconds after that enemy starts.
		Waypoints.inPlayerInRange = false;
		ShootButton.SetActive(true);
		// Levelup 0 waits 15 seconds before placing the player; the other levels place the player
		// first and then wait 6 to 9 seconds.
		if(PlayerPrefs.GetInt("Levelup") == 0)
		{
			yield return new WaitForSeconds(15f);
			GameObject.Find("GameManager").SendMessage("playerPosition");
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;
			
		}
		else if(PlayerPrefs.GetInt("Levelup") == 1)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(9f);

			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 2)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(6f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 3)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(7f);

			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 4)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(8f);
		
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 5)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(8f);
			
			Player.SetActive(true);
			
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			Waypoints.inPlayerInRange = true;

		}
	}
	
	IEnumerator PlayerCarAnimation()
	{
		yield return new WaitForSeconds(12f);
		Player.SetActive(true);
		playerJoyStick.SetActive(true);
		GameObject.Find("GameManager").SendMessage("playerPosition");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ChangeLevel(int level)
	{
		
		// level must be at least 1. GetReady reads Levelup from PlayerPrefs rather than this
		// argument.
		Levels[level-1].SetActive(false);
		Levels[level].SetActive(true);
		GameObject.Find("GameManager").SendMessage("playerPosition");
		StartCoroutine(GetReady());
	}
}
