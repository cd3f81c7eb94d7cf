/*
 * Works as a button pressed by hand. Each frame it checks whether either hand's collider bounds
 * overlap this object's collider. While they overlap, the Image turns green; otherwise it turns
 * white. Squeezing a trigger while touching spawns a probe and a satellite and charges the
 * player's Inventory for the build.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildProbe : MonoBehaviour
{
    public GameObject prob;
    public GameObject satu;
    public GameObject Hand1;
    public GameObject Hand2;
    private Collider m_colliderHand1;
    private Collider m_colliderHand2;




    /// <summary>
    /// Counts the frames a trigger has been held while touching. It is 0 only on the first such
    /// frame and goes back to 0 only when both hands leave the bounds, so holding or re-squeezing
    /// inside builds just once per touch.
    /// </summary>
    int checking;
    // Use this for initialization
    void Start()
    {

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

            // Either trigger at 0.8 or above counts as a squeeze. For example, primary at 0.9 with
            // secondary at 0 takes the else branch.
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
                    // Both clones are removed 10 seconds after spawning, but the inventory change
                    // made by ProbeBuild stays.
                    Destroy(probe.gameObject, 10f);
                    Destroy(sat.gameObject, 10f);
                    ProbeBuild();
                }
                checking += 1;
            }

        } else {
            checking = 0;
            GetComponent<Image>().color = Color.white;
        }
    }
    void ProbeBuild()

    {
                // The player is looked up by the name "MainPlayer" on every build. The cost is 5
                // bonds, 1 metal and 1 Elec for one probe.
                GameObject player = GameObject.Find("MainPlayer");
                player.GetComponent<Inventory>().addToProbes();
                player.GetComponent<Inventory>().removeFromBonds(5);
                player.GetComponent<Inventory>().removeFromMetals(1);
                player.GetComponent<Inventory>().removeFromElec(1);
    }
    
}
