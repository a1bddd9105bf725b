/*
 * Sets the renderer's material _BaseColor to blue. Reading material gives this renderer its own
 * material instance.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour
{
    public Renderer rend;

    public void RenkDegis()
    {
        rend.material.SetColor("_BaseColor", Color.blue);
    }
}
