/*
 * Any collider entering this trigger, whatever its tag, makes the GameController restart through
 * its menu.
 */
using UnityEngine;

public class AsagiDusme : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().RestartMenu();
    }
}
