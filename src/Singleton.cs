/*
 * Base for MonoBehaviour singletons. GetInstance finds and caches the first scene object of type
 * T; if none exists, it logs, returns null and searches again on the next call.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    // Static 변수이므로 프로젝트 전체에서 1개만 존재 한다.
    protected static T instance;

    public static T GetInstance
    {
        get
        {
            if (Singleton<T>.instance == null)
            {
                Singleton<T>.instance = FindObjectOfType(typeof(T)) as T;

                if (Singleton<T>.instance == null)
                {
                    Debug.Log("Nothing" + typeof(T).ToString());
                    return null;
                }
            }

            return Singleton<T>.instance;
        }
    }
}
