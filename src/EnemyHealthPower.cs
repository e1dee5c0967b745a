using UnityEngine;

public class EnemyHealthPower : MonoBehaviour {
	public float scaleValue = 0.23f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Shrinks only the x scale, by scaleValue per call; enough calls drive the scale to zero and
	/// then negative.
	/// </summary>
	public void DecreaseValue() 
	{
		transform.localScale -= new Vector3(scaleValue, 0, 0);
    }
}
