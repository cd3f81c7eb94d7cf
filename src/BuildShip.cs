/*
 * Works as a hand-touched button for building a colony ship. It uses the same overlap test, green
 * or white tint and 0.8 trigger threshold as the probe button. A squeeze spawns two temporary
 * objects at a fixed point, deducts the ship's cost from the player's Inventory and has the tagged
 * Transport spawn a carrier.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildShip : MonoBehaviour
{
    public GameObject prob;
    public GameObject satu;
    public GameObject Hand1;
    public GameObject Hand2;
    private Collider m_colliderHand1;
    private Collider m_colliderHand2;
    GameObject carrierAnim;




    /// <summary>
    /// It is 0 only on the first squeezed frame of a touch and resets only when both hands leave,
    /// so one touch builds at most one ship.
    /// </summary>
    int checking;
    // Use this for initialization
    void Start()
    {
        // The carrier holder is found by tag once at Start. ShipBuild relies on it being set
        // before the first press.
        carrierAnim = GameObject.FindGameObjectWithTag("CarrierAnim");
    }

    // Update is called once per frame
    void Update()
    {
        m_colliderHand1 = Hand1.gameObject.GetComponent<Collider>();
        m_colliderHand2 = Hand2.gameObject.GetComponent<Collider>();

        if (m_colliderHand1.bounds.Intersects(GetComponent<Collider>().bounds) || m_colliderHand2.bounds.Intersects(GetComponent<Collider>().bounds))
        {

            print("inside");

            GetComponent<Image>().color = Color.green;

            if (OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger) < 0.8f && OVRInput.Get(OVRInput.Axis1D.SecondaryIndexTrigger) < 0.8f)
            {

            }
            else
            {
                if (checking == 0)
                {
                    print("probe should launch");
                    Vector3 p2 = new Vector3(5.683f, -3.03f, 0.00f);


                    GameObject probe = Instantiate(prob, p2, Quaternion.identity);
                    GameObject sat = Instantiate(satu, p2, Quaternion.identity);



                    // Only the spawned visuals expire after 10 seconds; the ship added to the
                    // inventory and the carrier stay.
                    Destroy(probe.gameObject, 10f);
                    Destroy(sat.gameObject, 10f);
                    ShipBuild();
                }
                checking += 1;
            }

        }
        else {
            checking = 0;
            GetComponent<Image>().color = Color.white;
        }
    }
    void ShipBuild()

    {
                // A build adds one Cship and removes 10 bonds, 2 metals, 2 Elec, 2 organics and 50
                // Pop. After that, Transport spawns a new carrier at its next position.
                GameObject player = GameObject.Find("MainPlayer");
                player.GetComponent<Inventory>().addToCships();
                player.GetComponent<Inventory>().removeFromBonds(10);
                player.GetComponent<Inventory>().removeFromMetals(2);
                player.GetComponent<Inventory>().removeFromElec(2);
                player.GetComponent<Inventory>().removeFromOrganics(2);
                player.GetComponent<Inventory>().removeFromPop(50);
                carrierAnim.GetComponent<Transport>().CreateCarrier();
    }

}
