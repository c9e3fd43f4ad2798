/*
 * A scene component with empty Start and Update, so attaching it adds no behaviour.
 */
using UnityEngine;

public class Gameboard : MonoBehaviour {


    void Start () {


    }


    void Update () {


    }

}
