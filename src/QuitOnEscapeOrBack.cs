/*
 * Quits on Escape, which Android also reports for Back.
 */
using UnityEngine;

public class QuitOnEscapeOrBack : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
}
