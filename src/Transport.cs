/*
 * Reads two spawn markers from its children, then spawns and animates carrier prefabs on request.
 */
using UnityEngine;

public class Transport : MonoBehaviour {
    GameObject newTransport;
    public GameObject carrier;
    Vector3 Area1;
    Vector3 Area2;
    float currentWarp;
	// Use this for initialization
	void Start () {
        // Children 0 and 1 are copied as positions, then destroyed, so this object needs at least
        // two children.
        Area1 = transform.GetChild(0).position;
        Area2 = transform.GetChild(1).position;
        Destroy(transform.GetChild(0).gameObject);
        Destroy(transform.GetChild(1).gameObject);
        currentWarp = Area1.z;
	}

    public void CreateCarrier() {
        newTransport = Instantiate(carrier, new Vector3(Area1.x, Area1.y, currentWarp), transform.localRotation);
        newTransport.name = "Carrier";
        // The next carrier's z is drawn between the two markers' z, while x and y always come from
        // Area1.
        currentWarp = Random.Range(Area1.z, Area2.z);
    }
    public void ColonizePlanet() {
        // This acts on the most recently created carrier, which is destroyed 10 seconds after the
        // trigger.
        var animator = newTransport.GetComponent<Animator>();

        animator.SetTrigger("ToColonize");
        Destroy(newTransport.gameObject, 10);
        
    }
}
