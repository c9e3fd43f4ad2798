// Stands in for Photon PUN (the client) and Photon Cloud (its server): views, RPCs, instantiation, serialization.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;

    internal PhotonMessageInfo(PhotonPlayer sender)
    {
        this.sender = sender;
        timestamp = PhotonNetwork.time;
    }
}

// What a view of this side writes, or what the opponent sent for one of its views.
public class PhotonStream
{
    readonly List<object> data;
    int read;
    public bool isWriting { get; private set; }

    internal PhotonStream(object[] received)
    {
        isWriting = received == null;
        data = new List<object>(received ?? new object[0]);
    }

    public void SendNext(object obj) { data.Add(obj); }
    public object ReceiveNext() { return data[read++]; }
}

public class PhotonView : MonoBehaviour
{
    static readonly List<PhotonView> views = new List<PhotonView>();

    public int viewID;
    public object[] instantiationData;
    // null for a scene object, which belongs to the master client.
    internal PhotonPlayer owner;
    bool instantiated;

    public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

    void Awake()
    {
        if (!views.Contains(this)) views.Add(this);
    }

    public static PhotonView Find(int viewID)
    {
        views.RemoveAll(v => v == null);
        return views.Find(v => v.viewID == viewID);
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonCloud.Send("RPC " + viewID + " " + methodName + PhotonCloud.Format(parameters));
        if (target == PhotonTargets.All) Run(methodName, parameters);
    }

    // Calls the [RPC] methods of that name on the view's object; text arguments are turned into the parameter types.
    internal void Run(string methodName, object[] parameters)
    {
        foreach (MonoBehaviour c in GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || !m.IsDefined(typeof(RPC), true) || ps.Length != parameters.Length) continue;
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    object a = parameters[i];
                    args[i] = a is IConvertible && !ps[i].ParameterType.IsInstanceOfType(a) ? Convert.ChangeType(a, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : a;
                }
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    internal static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, object[] data, PhotonPlayer owner, PhotonPlayer sender)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
        PhotonView view = go.GetComponent<PhotonView>();
        int id = (owner == null ? 0 : owner.ID) * 1000 + 1;
        while (Find(id) != null) id++;
        view.viewID = id;
        view.owner = owner;
        view.instantiationData = data;
        view.instantiated = true;
        if (!views.Contains(view)) views.Add(view);
        if (sender == PhotonNetwork.player) PhotonCloud.Send("Instantiate " + prefabName + " " + id + PhotonCloud.Format(data));
        go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(sender), SendMessageOptions.DontRequireReceiver);
        return go;
    }

    // Destroys the networked objects made by that owner, or all of them for null.
    internal static void DestroyInstantiated(PhotonPlayer owner)
    {
        foreach (PhotonView v in views.ToArray())
        {
            if (v != null && v.instantiated && (owner == null || v.owner == owner)) UnityEngine.Object.Destroy(v.gameObject);
        }
    }

    // Calls OnPhotonSerializeView on the view's components: writing, or reading what the sender sent.
    internal void Serialize(object[] received, PhotonPlayer sender)
    {
        object[] args = { new PhotonStream(received), new PhotonMessageInfo(sender) };
        foreach (MonoBehaviour c in GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    // Every active view of this side writes.
    internal static void SerializeOwn()
    {
        foreach (PhotonView v in views.ToArray())
            if (v != null && v.isMine && v.gameObject.activeInHierarchy) v.Serialize(null, PhotonNetwork.player);
    }

    internal static void Reset()
    {
        views.Clear();
    }
}
