using UnityEngine;

public class AsteroidMove : MonoBehaviour {
    public GameObject eye;
    public Transform target;//set transform of planet in here

	public GameObject asteroid;

	// Use this for initialization
	void Start () {

        
	}
	
	// Update is called once per frame
	void Update () {
		
        eye.transform.LookAt(target);
		// Moves one unit per second along this object's local negative z axis, independent of
		// frame rate.
		transform.Translate(0, 0, -1 * Time.deltaTime); 

		asteroid.transform.Rotate(new Vector3(Time.deltaTime,0 , 1));

	}
}
