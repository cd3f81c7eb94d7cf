/*
 * Sets the planet as colonized five seconds after this component starts. The coroutine waits and
 * then calls OnDestroy, which flags the PlanetGenerator's PlanetModel if that object exists.
 */
using UnityEngine;
using System.Collections;

public class ColonyShip : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(destroyShip());
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnDestroy() {
        GameObject PlanetGenerator = GameObject.Find("PlanetGenerator");
        if (PlanetGenerator != null)
            PlanetGenerator.GetComponent<PlanetModel>().isColonized = true;
        Destroy(gameObject);
    }
    IEnumerator destroyShip() {

        yield return new WaitForSeconds(5);
        OnDestroy();
    }
}
