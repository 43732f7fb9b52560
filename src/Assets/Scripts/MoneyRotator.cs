/*
 * Slowly spins the object, mainly about Y at 2 degrees per second.
 */
using UnityEngine;

public class MoneyRotator : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0.1f*Time.deltaTime, 2f*Time.deltaTime, 0.1f*Time.deltaTime);
    }
}
