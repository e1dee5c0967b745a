/*
 * Handles menu buttons and the music and sound toggles, keeping the settings in PlayerPrefs as
 * music and sound set to 1 or 0. BtnControl decides what a button name means from which menu
 * object is active, checked in the order MainMenu, PauseMenu, GameOver, LevelUp. If none of those
 * is active, it treats the press as coming from the in-game HUD. Menu actions reach GameManagerS
 * through SendMessage, and the handlers restore the time scale that the menus freeze.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
	
	public Toggle Tmusic;
	public AudioSource Musix;
	
	public Toggle Sounds;
	public AudioSource btnSound;
	
	void Awake () 
	{
		CheckSoundToggle();
		if(PlayerPrefs.GetInt("music") == 1)
		{
			// The toggles are set only in scene index 0; in other scenes this only starts or stops
			// the music source.
			if(Application.loadedLevel == 0)
				Tmusic.isOn = true;
			Musix.Play();
		}
		else
		{
			if(Application.loadedLevel == 0)
				Tmusic.isOn = false;
			Musix.Stop ();
		}
		
	}
	
	void CheckSoundToggle()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			if(Application.loadedLevel == 0)
				Sounds.isOn = true;
		}
		else
		{
			if(Application.loadedLevel == 0)
				Sounds.isOn = false;
		}
	}
	public void BtnControl(string btnName)
	{	
		// The first active menu found wins, so each press is handled by one branch only.
		if(GameObject.Find("MainMenu"))
		{
			if(btnName == "Play")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				 Application.LoadLevel("LevelSelection");
			}
			else if(btnName == "Rate")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter.game");
			}
			else if(btnName == "More")
			{
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }
                Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
			}
		}
		
		else if(GameObject.Find("PauseMenu"))
		{
			if(btnName == "Resume")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Time.timeScale = 1f;
			}
			else if(btnName == "Retry")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				
				// Time scale is global and survives scene loads, so it is restored before a frozen
				// scene is reloaded.
				Time.timeScale = 1f;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
			
					
			}
			else if(btnName == "Main")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				Time.timeScale = 1f;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(0);
			}
		}
		else if(GameObject.Find("GameOver"))
		{
			if(btnName == "Retry")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				Time.timeScale = 1f;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
			}
			else if(btnName == "Main")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				Application.LoadLevel("MainMenu");
			}
		}
		else if(GameObject.Find("LevelUp"))
		{
			Debug.Log ("Level complete");
			if(btnName == "Next")
			{
				
				PlayerPrefs.SetInt("GameOverAd", 1);
				// Levelup 5 is the last level and returns to scene 0 instead of advancing.
				if(PlayerPrefs.GetInt("Levelup") == 5)
				{
					
					Application.LoadLevel(0);
				}
				else
				{
					GameObject.Find("GameManager").SendMessage("UnLoadMenu",3);
					// Stores the next level to play before the loading scene is loaded.
					PlayerPrefs.SetInt("Levelup",PlayerPrefs.GetInt("Levelup")+1);
					Application.LoadLevel("LoadingScene 1");
				}
			}
			else if(btnName == "Main")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				Debug.Log ("main button press");
				Application.LoadLevel("MainMenu");
			}
			else if(btnName == "Retrys")
			{
				if (PlayerPrefs.GetInt("sound")==1) 
				{
					btnSound.Play();
				}
				
				Time.timeScale = 1f;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
				
			}
		}
		else
		{
			if (PlayerPrefs.GetInt("sound")==1) 
			{
				btnSound.Play();
			}
			// In the HUD, every press plays the click sound, but only Pause acts, and it is
			// ignored while any menu is open.
			if(btnName == "Pause")
			{
				if(GameObject.Find("PauseMenu") || GameObject.Find("LevelUp") || GameObject.Find("GameOver"))
					return;
				PlayerPrefs.SetInt("GameOverAd", 1);
				// Opens menu 1 and freezes time; Resume in the PauseMenu branch undoes both.
				GameObject.Find("GameManager").SendMessage("LoadMenu",1);
				Time.timeScale = 0f;
			}
		}
	}
	public void ToggleMusic()
	{
		if(Tmusic.isOn)
		{
			PlayerPrefs.SetInt("music",1);
			Musix.Play();
		}
		else
		{
			PlayerPrefs.SetInt("music",0);
			// Pauses rather than stops, so turning music back on continues from the same point
			// within the scene.
			Musix.Pause();
		}
		
	}
	
	
	
	public void ToggleSound()
	{
		if(Sounds.isOn)
		{
			// The button handlers here and in LevelComplete play their click only when sound is 1.
			PlayerPrefs.SetInt("sound",1);
		}
		else
		{
			PlayerPrefs.SetInt("sound",0);
		}
		
	}
	void Start () 
	{
		// Each scene with this component starts unfrozen, which covers routes such as GameOver's
		// Main button that load a scene without resetting time.
		Time.timeScale = 1f;
	}
}
