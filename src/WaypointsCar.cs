using UnityEngine;

/// <summary>
/// Drives along Points in order; Points must hold at least one entry before Start runs.
/// </summary>
public class WaypointsCar : MonoBehaviour {

	// speed of the rotation
	public int rotationSpeed=120;
	//distance from the target
	public float range=100.0f;

	public float range2=100.0f;
	
	//time to count that it took to shoot
	private float next;
	
	//sets the target
	private Transform targetobj;

	public float moveSpeed;

	public float stop;

	public Transform myTransform;

	public GameObject[] Points;

	public GameObject currentPoint;

	private int index;

	public float enemyStopingDistance=3.0f;

	public bool inPlayerInRange;

	public bool isFound=false;

	public int tempIndex;

	// Use this for initialization
	void Start () 
	{
		//setting the myTransform as to current gameobject this script is attached to
		myTransform=gameObject.transform;

		index = 0;
		currentPoint = Points [index];
		targetobj = currentPoint.transform;
	
	}
	
	// Update is called once per frame
	void Update () 
	{


		// The distance to the current point picks the band each frame: turn only, turn and drive,
		// or arrive.
		float dist = Vector3.Distance(myTransform.position, targetobj.position);

		// With range and range2 both at the default 100, this band matches only a distance of
		// exactly 100.
		if(dist <= range2 && dist >= range)
		{
			Debug.Log ("first condition");
			// Slerp clamps t to 1; at 120 speed and 60 fps t is 2, so the turn completes in one
			// frame.
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);

		}
		else if(dist <= range && dist >stop)
		{

			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
			                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

		}
		else if(dist <= stop)
		{

			if(index <Points.Length-1)
			{
				// tempIndex receives the index before the increment, the point just reached.
				tempIndex=index++;
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
				                                        Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			}
			else
			{
				if(dist < enemyStopingDistance )
				{
					// Arrival is flagged only at the last point and only inside
					// enemyStopingDistance.
					inPlayerInRange=true;
					index=0;
					tempIndex=index;
				}
			}
		}

	}



}
