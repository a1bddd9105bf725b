using UnityEngine;

public class DestroyGameobject : MonoBehaviour
{
    public float destroySaniye;
	// Use this for initialization
	void Start () {
        // destroySaniye is in seconds; 0 destroys at the end of this frame.
        Destroy(gameObject, destroySaniye);

    }
}
