/*
 * On first Start, creates one persistent PunSupportLogger object with a SupportLogging component
 * and copies LogTrafficStats. Later instances find it and add nothing.
 */
using UnityEngine;

public class SupportLogger : MonoBehaviour
{
    public bool LogTrafficStats = true;
    public void Start()
    {
        GameObject loggerObject = GameObject.Find("PunSupportLogger");
        if (loggerObject == null)
        {
            loggerObject = new GameObject("PunSupportLogger");
            DontDestroyOnLoad(loggerObject);
            SupportLogging logger = loggerObject.AddComponent<SupportLogging>();  
            logger.LogTrafficStats = this.LogTrafficStats;
        }
    }  
}
