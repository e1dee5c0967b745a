/*
 * Shows one wave object at a time; nextWave, sent by GameManagerS at kill thresholds, hides the
 * current wave and activates the next one four seconds later.
 */
using UnityEngine;
using System.Collections;

public class WaveManager : MonoBehaviour {

	public GameObject [] Waves;
	int wav_number;
	
	
	// Use this for initialization
	void Start () 
	{
		Waves[wav_number].SetActive(true);

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void nextWave()
	{
		
		Waves[wav_number].SetActive(false);
		StartCoroutine(showNextWave());
	}
	IEnumerator showNextWave()
	{
		yield return new WaitForSeconds(4f);
		if(wav_number<Waves.Length-1) 
		{
			wav_number++;
			Waves[wav_number].SetActive(true);
		}
	}
}
