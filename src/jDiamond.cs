/*
 * Sets rotation speed 2, a flattened scale and a 270° X tilt when it starts.
 */
using UnityEngine;

public class jDiamond : BaseRoateObject {

    void Start()
    {
        rotateSpeed = 2f;
        transform.localScale = new Vector3(0.2f, 0.2f, 0.3f);
        transform.rotation = Quaternion.Euler(270, 0, 0);
    }

}
