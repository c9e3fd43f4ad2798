/*
 * Slides along world x between -7 and 7 at 2 units per second.
 */
using UnityEngine;

public class TranslateObject : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(Mathf.PingPong(Time.time * 2, 14) - 7, transform.position.y, transform.position.z);
    }
}
