/*
 * Each frame, the enemy measures its distance to its current target and to the object tagged
 * Player. While the shared inPlayerInRange flag is false and is_walk is set, it patrols Points in
 * a cycle, idling for three seconds at each one. Once the flag is true and is_run is set, it runs
 * at speed 5 toward the next ShootingPoint. Within one unit of that point, ShootingWait clears
 * is_run for a firing sequence of about 14 seconds. Coroutines and Update coordinate only through
 * is_run, is_walk, isToBeStoped and the static flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy AI: walks between Points while passive, then runs between ShootingPoints and fires once
/// inPlayerInRange is set.
/// </summary>
public class Waypoints : MonoBehaviour {
	public GameObject Firing;  //enemy must fire
	float next;
	Transform targetobj;
	public float moveSpeed;
	public float stop;
	public GameObject firing_point2;
   public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;
	int index;
	public GameObject[] ShootingPoints;
	public int rotationSpeed = 120;
	float playerDistance;
	public bool isFound;
	public int tempIndex;
	int counter;
	public float range = 100;
	public float range2 = 100;
	
	
	public bool is_dead;
	public bool is_run;
	public bool is_walk;
	
	
	/// <summary>
	/// Static, so setting it from GameStart or from any enemy switches every enemy between patrol
	/// and attack at once.
	/// </summary>
	public static bool inPlayerInRange = false;

	// Use this for initialization
	void Start () 
	{
		// Runs alongside Update and sets the shared flag to true after four seconds.
		StartCoroutine(start_Shooting());
		is_run =true;
		is_dead = false;
		is_walk = true;
		Firing.SetActive(false);
		
		myTransform = this.gameObject.transform;
		moveSpeed = 1f;
		counter = 1;
		
		// Points must have at least one element, because patrol begins at Points[0].
		currentPoint = Points[index];
		
		targetobj = currentPoint.transform;
		
		// Only objects named exactly Rifler or Terror get a starting animation; other enemies keep
		// their default clip.
		if(gameObject.name == "Rifler")
		{
			animation.clip = animation["Reload_squat"].clip;      
			animation.CrossFade("Reload_squat", 0.1f, PlayMode.StopAll);
		}
		else if(gameObject.name == "Terror")
		{
			gameObject.GetComponent<CapsuleCollider>().height = 2.45f;
			animation.clip = animation["Walk_Rifle"].clip;      
			animation.CrossFade("Walk_Rifle", 0.4f, PlayMode.StopAll);
		}
		
	}
	
	public void PlayerInRangeDistance(float range)
	{
		enemyStopingDistance = range;
	}
	
	float distance;
	bool isToBeStoped;
	int p;
	
	public float enemyStopingDistance = 10f;
	
	void Update () 
	{
	 distance = Vector3.Distance (myTransform.position, targetobj.position);
		 // Requires an active object tagged Player; FindWithTag returns null otherwise, and
		 // reading its transform would throw.
		 playerDistance = Vector3.Distance(myTransform.position, GameObject.FindWithTag("Player").transform.position);
		
		if(inPlayerInRange)
		{
			
			// isToBeStoped is true while ShootingWait is firing, which keeps the enemy turned
			// toward the player.
			if(isToBeStoped)
			{
     			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(GameObject.FindGameObjectWithTag("Player").transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
			}
			if(is_run)
			{
				moveSpeed = 5f;
				// The enemy moves along its own facing, and the Slerp below turns it toward the
				// target. Slerp clamps t to 1, so with rotationSpeed 120 at 60 frames per second
				// (t is about 2) the turn completes in a single frame.
				myTransform.position += myTransform.forward*moveSpeed*Time.deltaTime;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position- myTransform.position), rotationSpeed * Time.deltaTime);
			
				if(this.gameObject.name == "Rifler")
				{
					gameObject.animation.Play("Run");
				}
				else if(gameObject.name == "Terror")
				{
					animation.clip = animation["Run_Rifle"].clip;      
					animation.CrossFade("Run_Rifle", 0.4f, PlayMode.StopAll);
				}
				// Reaching the point starts ShootingWait, which clears is_run, so this branch
				// stops moving the enemy until the sequence ends.
				if(distance < 1f)
				{
					
					Debug.Log ("shoot player");
					// p steps through ShootingPoints and wraps to 0 after the last.
					if(p < ShootingPoints.Length-1)
					{
						DelayShoot();
						p++;
						Debug.Log ("p"+p);
						tempIndex = p;
						currentPoint = ShootingPoints[p ];
						targetobj = currentPoint.transform;
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position- myTransform.position), rotationSpeed * Time.deltaTime);
					}
					else
					{
						Debug.Log ("shoot player");
						DelayShoot();
						p = 0;
						Debug.Log ("p"+p);
						tempIndex = p;
						currentPoint = ShootingPoints[p ];
						targetobj = currentPoint.transform;
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position- myTransform.position), rotationSpeed * Time.deltaTime);
					}
				}
			}
		}
		else if(is_walk)
		{
			moveSpeed = 2f;
			
			if(this.gameObject.name == "Terror")
			{
				animation.clip = animation["Walk_Rifle"].clip;      
				animation.CrossFade("Walk_Rifle", 0.4f, PlayMode.StopAll);
			}
			
			// Patrol bands by distance to the current Point: between range and range2 the enemy
			// only turns; between stop and range it turns and walks at speed 2; within stop it
			// advances to the next point. Beyond range2 nothing moves it, so with both ranges at
			// 100 and a distance of 150 it stands still.
			if(distance <= range2 && distance >= range)
			{
				Debug.Log("first condition");
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			}
			else if(distance <= range && distance > stop)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward*moveSpeed*Time.deltaTime;
			}
			else if(distance <= stop)
			{
				// WalkWait clears is_walk for three seconds, so the enemy idles at the reached
				// point before heading to the next one, and the last point wraps to 0.
				if(index < Points.Length-1) 
				{
					Delay();
					index++;
					tempIndex = index;
					currentPoint = Points[index];
					targetobj = currentPoint.transform;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				}
				else
				{
					Delay();
					index = 0;
					tempIndex = index;
					currentPoint = Points[index];
					targetobj = currentPoint.transform;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				}
			}
		}
	}
	
	public void DelayShoot()
	{
		StartCoroutine(ShootingWait());
	}
	/// <summary>
	/// Fires for 8 seconds, crouches in Check for 2, then fires for 4 more. Each stage first checks
	/// the shared flag, and if it has been cleared, the enemy returns to run and walk mode and the
	/// sequence ends.
	/// </summary>
	IEnumerator ShootingWait()
	{
		is_run = false;
		
		if(inPlayerInRange)
		{
			Firing.SetActive(true);
			isToBeStoped = true;
			
			animation.clip = animation["Shot_Rifle"].clip;      
			animation.CrossFade("Shot_Rifle", 0.4f, PlayMode.StopAll);
		}
		else
		{
			Debug.Log ("Break");
			Firing.SetActive(false);
			is_run = true;
			isToBeStoped = false;
			is_walk = true;
			yield break;
		}
		
		
		yield return new WaitForSeconds(8);
		
		if(inPlayerInRange)
		{
			Firing.SetActive(false);
			// The collider shrinks to height 1 during Check and returns to 2.45 when firing
			// resumes.
			gameObject.GetComponent<CapsuleCollider>().height = 1f;
			animation.clip = animation["Check"].clip;      
			animation.CrossFade("Check", 0.4f, PlayMode.StopAll);
		}
		else
		{
			Debug.Log ("Break");
			Firing.SetActive(false);
			is_run = true;
			isToBeStoped = false;
			is_walk = true;
			yield break;
		}
		
		yield return new WaitForSeconds(2);
		
		if(inPlayerInRange)
		{
			Firing.SetActive(true);
			gameObject.GetComponent<CapsuleCollider>().height = 2.45f;
			animation.clip = animation["Shot_Rifle"].clip;      
			animation.CrossFade("Shot_Rifle", 0.4f, PlayMode.StopAll);
		}
		else
		{
			Debug.Log ("Break");
			Firing.SetActive(false);
			is_run = true;
			isToBeStoped = false;
			is_walk = true;
			yield break;
		}
		
		yield return new WaitForSeconds(4);
		
		// Ends with is_run set, so Update resumes running toward the ShootingPoint that was
		// already chosen when the shot began.
		isToBeStoped = false;
		
		Firing.SetActive(false);
		is_run = true;

		
	}
	
	public void Delay()
	{
		StartCoroutine(WalkWait());
	}
	IEnumerator WalkWait()
	{
		is_walk = false;
		
		animation.clip = animation["Idle"].clip;      
		animation.CrossFade("Idle", 0.4f, PlayMode.StopAll);
		
		yield return new WaitForSeconds(3);
		is_walk = true;
		
	}
	IEnumerator start_Shooting()
	{
		yield return new WaitForSeconds(4.0f);
		inPlayerInRange = true;
		Debug.Log("shoottinsssssszzzzzzzddddddd");
	}

}
