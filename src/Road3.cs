/*
 * Sets the assigned light's intensity to 0 when anything collides.
 */
using UnityEngine;

public class Road3 : MonoBehaviour {

    new public Light light;
       
    void OnCollisionEnter(Collision collision)
    {
        light.intensity = 0;
    }
}
