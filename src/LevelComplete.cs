/*
 * Level-select button that is enabled only when the number in its object name is below the saved
 * Level unlock; pressing it stores Levelup and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {
	public int num;
	private Button myButton;
	public AudioSource btnSound;
	// Use this for initialization
	void Awake () 
	{
		if(gameObject.GetComponent<Button>())
		{
			myButton = GetComponent<Button>();
			// int.Parse throws when the name is not a plain integer.
			num = int.Parse(myButton.name);
		}
	}
	void Start () 
	{
		if(myButton)
		{
			// With Level 3, the buttons numbered 0 to 2 are enabled.
			if(num<PlayerPrefs.GetInt("Level"))
			{
				
				myButton.interactable = true;
			}
			else
			{
				
				myButton.interactable = false;
			}
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void BtnControl(int level)
	{
		
			PlayerPrefs.SetInt("GameOverAd", 1);
		if (PlayerPrefs.GetInt("sound")==1) 
		{
			btnSound.Play();
		}
		PlayerPrefs.SetInt("Levelup",level);
		Application.LoadLevel("LoadingScene 1");
	}
	public void BtnBack(string btnback)
	{
		if (PlayerPrefs.GetInt("sound")==1) 
		{
			btnSound.Play();
		}
		if(btnback == "back")
		{
			
			Application.LoadLevel(0);
		}

	}
}
