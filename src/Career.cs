/*
 * When a Parking-tagged collider enters this trigger while the GameController's oyunBiter flag is
 * set, the career finish routine runs.
 */
using UnityEngine;

public class Career : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parking" && GameObject.Find("GameController").GetComponent<GameController>().oyunBiter)
        {
            GameObject.Find("GameController").GetComponent<GameController>().CareerBitis();
        }
        
        

    }
}
