/*
 * Probes two rays 35 degrees either side of forward as a visual and log check. Each ray is drawn
 * white every frame, redrawn red on a hit, and a hit writes a log line. It does not change driving
 * or score.
 */
using UnityEngine;

public class CizikCikarma : MonoBehaviour
{
    private RCCCarControllerV2 carController; // RCC Main Controller.
    private Rigidbody rigid;
    private RCCAIWaypointsContainer waypointsContainer;
    private float newInputSteer;
    private bool raycasting;
   
    private float resetTime = 0f;
    public LayerMask obstacleLayers = -1;
    public int wideRayLength = 20;
    public int tightRayLength = 20;
    public int sideRayLength = 3;
    // Start is called before the first frame update
    void Start()
    {
        carController = GetComponent<RCCCarControllerV2>();
    }

    // Update is called once per frame
    void Update()
    {
        FixedRaycasts();
    }


    void FixedRaycasts()
    {
        Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));
        // The ray origin takes x and z from the local position and its height from the front-left
        // wheel's world position.
        Vector3 sensorStartPos = new Vector3(transform.localPosition.x, carController.FrontLeftWheelCollider.transform.position.y, transform.localPosition.z);

        // Debug.DrawRay scales the direction by wideRayLength, so the drawn white lines match the
        // cast length.
        Debug.DrawRay(sensorStartPos, Quaternion.AngleAxis(35, transform.up) * fwd * wideRayLength, Color.white);
        Debug.DrawRay(sensorStartPos, Quaternion.AngleAxis(-35, transform.up) * fwd * wideRayLength, Color.white);

        RaycastHit hit;



        // Trigger colliders and anything under this car's own root are ignored, so only outside
        // solid obstacles turn a ray red.
        if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(35, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(sensorStartPos, Quaternion.AngleAxis(35, transform.up) * fwd * wideRayLength, Color.red);
            Debug.Log("Şuan Giren: AAAAAAAAA");


        }




        if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(-35, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(sensorStartPos, Quaternion.AngleAxis(-35, transform.up) * fwd * wideRayLength, Color.red);
            Debug.Log("Şuan Giren: BBBBBBBBBBB");


        }










    }
}
