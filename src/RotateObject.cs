/*
 * Spins about the local up axis at 50/7 degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public bool rotate = true;
    
    void Start()
    {
        rotate = true;
    }
    
    void Update()
    {
        if (rotate)
            transform.Rotate(Vector3.up * (50f / 7) * Time.deltaTime);
    }
}
