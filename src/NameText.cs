/*
 * A billboard label: each frame it turns to face the main camera, and SetImage puts a texture on
 * the linked image's material.
 */
using UnityEngine;

public class NameText : MonoBehaviour {
    Transform cameraTransform;
    Transform myTr;
    public Transform myImage;
    public TextMesh tm;

    // Use this for initialization
    void Start () {
        cameraTransform = Camera.main.transform;
        myTr = GetComponent<Transform>();
        // LookRotation toward the camera points the local +Z axis at the camera, so the text is
        // seen from its back. The -1 X scale mirrors it back to readable.
        myTr.localScale = new Vector3(-1,1,1);
    }

    public void SetImage(Texture t)
    {
        Renderer renderer = myImage.GetComponent<Renderer>();
        
        if (renderer != null)
        {
            // Renderer.material gives this object its own material copy, so other labels keep
            // their textures.
            renderer.material.SetTexture("_MainTex", t); 
        }
    }
	
	// Update is called once per frame
	void Update () {

        myTr.rotation = Quaternion.LookRotation(cameraTransform.position - myTr.position);

	}
}
