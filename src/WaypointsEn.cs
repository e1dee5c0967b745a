/*
 * Drives a rifle-carrying walker that patrols Points and, once the Player-tagged object comes
 * within enemyStopingDistance, runs between ShootingPoints and fires. Update turns toward or steps
 * toward the current target according to distance bands. ActiveAI swaps that target on timers.
 * Both share targetobj, moveSpeed, isToBeStoped and Firing.
 */
using UnityEngine;
using System.Collections;

public class WaypointsEn : MonoBehaviour {

	// speed of the rotation
	public int rotationSpeed=120;
	//distance from the target
	public float range=100.0f;

	public float range2=100.0f;
	
	//time to count that it took to shoot
	private float next;
	
	//sets the target
	private Transform targetobj;

	public GameObject Firing;

	public float moveSpeed;

	public float stop;

	public Transform myTransform;

	public GameObject[] Points;

	public GameObject currentPoint;

	private int index;

	public GameObject[] ShootingPoints;

	public float enemyStopingDistance=10.0f;

	public bool inPlayerInRange;

	public bool isFound=false;

	public int tempIndex;

	private int counter;

	/// <summary>
	/// Index into ShootingPoints; ActiveAI raises it by one and then lowers it again, so it
	/// alternates between p and p+1 and needs at least two entries.
	/// </summary>
	int p;

	/// <summary>
	/// While true, the arrival check below is skipped, so reaching a shooting point does not
	/// restart the shot every frame until ActiveAI clears it.
	/// </summary>
	bool isToBeStoped;

	// Use this for initialization
	void Start () 
	{
		Firing.SetActive (false);
		//setting the myTransform as to current gameobject this script is attached to
		myTransform=gameObject.transform;

		counter=1;

		currentPoint = Points [index];
		targetobj = currentPoint.transform;
	
	}

	// Update is called once per frame
	void Update () 
	{

		
		float dist = Vector3.Distance(myTransform.position, targetobj.position);

		if (!isToBeStoped) {

			// Arrival means within 1 unit of the current target. Speed drops to zero so the walker
			// holds position while Firing is shown.
			if (inPlayerInRange && dist <= 1) {
				isToBeStoped = true;
				moveSpeed = 0;
				Firing.SetActive (true);
				animation.Play ("Shot_Rifle", PlayMode.StopAll);
			
		}
		}
		// With range 100 and stop 2, a target 50 units away falls in the middle band and gets both
		// turned toward and approached.
		if(dist <= range2 && dist >= range)
		{
			Debug.Log ("first condition");
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);

		}
		else if(dist <= range && dist >stop)
		{

			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

		}
		else if(dist <= stop && gameObject.name == "Terror")
		{

			// Only the object named Terror advances waypoints. The index wraps to 0 after the last
			// one, and tempIndex mirrors it for the patrol branch below.
			if(index <Points.Length-1)
			{
				index++;
				tempIndex=index;
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
				                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			}
			else
			{
				index=0;
				tempIndex=index;
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
				                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			}
		}



		// Unity objects compare as true when they exist, so player detection is skipped while any
		// of these is present.
		if(GameObject.Find("StartScene") == true || GameObject.Find("PlayerCarCamera") == true
		   || GameObject.Find("StartScene2") == true || GameObject.Find("PlayerCarCamera2") == true
		   || GameObject.Find("StartScene3") == true || GameObject.Find("PlayerCarCamera3") == true
		   || GameObject.Find("StartScene4") == true || GameObject.Find("PlayerCarCamera4") == true
		   || GameObject.Find("StartScene5") == true || GameObject.Find("PlayerCarCamera5") == true)
		{
			
			
		}
		else
		{
			float enemyDist = Vector3.Distance(myTransform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
			
			// The !inPlayerInRange check starts ActiveAI once rather than every frame.
			if(enemyDist < enemyStopingDistance && !inPlayerInRange)
			{
				inPlayerInRange=true;
				StartCoroutine(ActiveAI());
				
			}
		}
		
		if (inPlayerInRange) 
		{


			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, 
			                                         Quaternion.LookRotation (GameObject.FindGameObjectWithTag ("Player").transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
						
		} else {
			
			// Patrol mode re-targets the waypoint at tempIndex each frame.
			moveSpeed = 1;
			index = tempIndex;
			currentPoint = Points [index];
			targetobj = currentPoint.transform;
			
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, 
			                                         Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			
			animation.Play ("Walk_Rifle");
			
		}
		
		
	}
	
	/// <summary>
	/// With p at 0, it targets point 0 and p becomes 1, then waits 10 s. It targets point 1 and p
	/// returns to 0, then waits 5 s. It targets point 0 and starts itself again without waiting.
	/// </summary>
	IEnumerator ActiveAI()
	{

		Firing.SetActive (false);


		currentPoint = ShootingPoints [p];
		targetobj = currentPoint.transform;
		moveSpeed = 2;
		animation.Play ("Run_Rifle", PlayMode.StopAll);
		p++;
		
		
		yield return new WaitForSeconds(10);

		isToBeStoped=false;




		currentPoint = ShootingPoints [p];

		targetobj = currentPoint.transform;
		moveSpeed = 2;
		animation.Play ("Run_Rifle", PlayMode.StopAll);

		p--;

		yield return new WaitForSeconds(5);

		isToBeStoped=false;



		currentPoint = ShootingPoints [p];
		targetobj = currentPoint.transform;
		moveSpeed = 2;
		animation.Play ("Run_Rifle", PlayMode.StopAll);
		
		
		StartCoroutine (ActiveAI ());
		
	}
}
