using UnityEngine;

public class EnemyDie : MonoBehaviour {
	public GameObject EnemyDead; 
	
	public int Enemy_hp;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Receives damage by SendMessage; the enemy dies only once hp goes below zero, so reaching
	/// exactly 0 still leaves it alive.
	/// </summary>
	void ApplyDamage(int damage) 
	{
	    Enemy_hp -= damage;
	     
	    if (Enemy_hp < 0) 
		{
			// Reports one kill to the GameManager object before this object is destroyed.
			GameObject.Find("GameManager").SendMessage("EnemyCount", 1);
			Instantiate(EnemyDead, this.transform.position, this.transform.rotation);
	        Destroy(gameObject);
	    }
	}
}
