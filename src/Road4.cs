/*
 * Sets the assigned light's intensity to 1 on any collision.
 */
using UnityEngine;

public class Road4 : MonoBehaviour {

    new public Light light;

    void OnCollisionEnter(Collision collision)
    {
        light.intensity = 1;
    }
}
