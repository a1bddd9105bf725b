/*
 * A pickup that pays kazanilacakPara into yakinGecmePara, with a popup, when a Parking-tagged
 * collider enters its trigger.
 */
using UnityEngine;
using UnityEngine.UI;


public class DolarKAzan : MonoBehaviour
{
    public float kazanilacakPara; // Toplayinca kazanilacak para


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parking")
        {
            ParayiArttir();

            // The pickup is destroyed right after paying so it cannot be collected again.
            Destroy(gameObject);
        }
    }


    private void ParayiArttir()
    {
        CombatTextManager.Instance.CreateText(new Vector3(500, 500, 0), "$"+kazanilacakPara.ToString(), Color.white);
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().yakinGecmePara += kazanilacakPara;
    }
}
