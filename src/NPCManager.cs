/*
 * A lazily created singleton: the first read of instance builds the object and runs its init
 * method.
 */
using UnityEngine;
using System.Collections;

public class NPCManager {

    private static ArrayList NPCPool;

    private static NPCManager s_instance = null;

    public static NPCManager instance
    {
        get
        {
            if(s_instance == null)
            {
                s_instance = new NPCManager();
                s_instance.init();
            }

            return s_instance;
        }
    }

    void init()
    {

    }
}
