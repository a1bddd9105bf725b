using UnityEngine;

/// <summary>
/// One of a parking level's four markers: marks its entry of GameController.hepsineGirdi while the
/// car's Parking-tagged sensor is inside.
/// </summary>
public class ParkGiris : MonoBehaviour
{
    public int numara; // hepsineGirdi icindeki sirasi, 0-3

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parking")
        {
            GameController.hepsineGirdi[numara] = 1;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Parking")
        {
            GameController.hepsineGirdi[numara] = 0;
        }
    }
}
