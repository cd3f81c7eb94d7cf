/*
 * Works as a hand-touched launch button that stays inert until setActive is called. At Start it
 * has Transport spawn a carrier. On a trigger squeeze during a touch, and only while colonies
 * remain, it animates that carrier toward the planet and spawns a ColonyShip. The label shows the
 * remaining count every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchColonyShip : MonoBehaviour
{
    GameObject carrierAnim;
	public Text colonyAmount;
	/// <summary>
	/// Starts at 1 and drops by one per launch. At 0 the launch condition fails, so only one launch
	/// is possible.
	/// </summary>
	private int amountColony = 1;
    private bool buttonActive;
    public GameObject Hand1;
    public GameObject Hand2;
    private Collider m_colliderHand1;
    private Collider m_colliderHand2;
    int checking;


    public LaunchColonyShip()
    {
     
            buttonActive = false;
        
    }

    public void setActive()
    {
        buttonActive = true;
    }

    public void deactivate()
    {
        buttonActive = false;
    }

    public bool getActive()
    {

        return buttonActive;
    }

    // Use this for initialization
    void Start()
    {
         carrierAnim = GameObject.FindGameObjectWithTag("CarrierAnim");
        // Spawning here gives Transport a carrier for ColonizePlanet to animate when the button
        // fires.
        carrierAnim.GetComponent<Transport>().CreateCarrier();
    }

    // Update is called once per frame
    void Update()
    {
        // While inactive, touch handling is skipped and a message prints every frame, but the
        // label below still updates.
        if (getActive())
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

                    // Once per touch, while a colony is left.
                    if (checking == 0 && amountColony > 0)
                    {
                        print("colony ship should launch");
                    
                        ShipLaunch();
                    }
                    checking += 1;
                }
            }
            else
            {
                checking = 0;
                GetComponent<Image>().color = Color.white;
            }

        }
        else
        {
            print("can't launch");
        }

        // For example, after the single launch this reads "0 Colonies" in red.
        colonyAmount.text = amountColony + " Colonies";


    }





    void ShipLaunch()

    {

        carrierAnim.GetComponent<Transport>().ColonizePlanet();
        // The bare object exists only to host ColonyShip, whose timer sets isColonized five
        // seconds later.
        new GameObject().AddComponent<ColonyShip>();
        amountColony--;
        // Clamping at 0 keeps the label from going negative and turns it red once none remain.
        if (amountColony <= 0)
        {
            amountColony = 0;
            colonyAmount.color = Color.red;
        }
    }


}
