/*
 * Shared tuning values: camera offsets and angles for the third-person, first-person and ceremony
 * views, character scale per view, the 3D sound range in multiplayer, the gem cost of revival and
 * a maximum ground distance. They are static fields rather than constants, so a change at runtime
 * affects every reader.
 */
using UnityEngine;

public class GameVar : object {


	

    public static Vector3 ThirdPersonCameraPosition = new Vector3( 0, 4f, -4f);
    /// <summary>
    /// A positive X angle tilts the camera down, here by 20 degrees.
    /// </summary>
    public static Quaternion ThirdPersonCameraRotation = Quaternion.Euler( 20f, 0f,0f ); 
    public static Vector3 FirstPersonCameraPosition =  new Vector3( 0 , 2.8f , 0.13f );
    public static Quaternion FirstPersonCameraRotation = Quaternion.Euler( 0f, 0f,0f ); 

    public static Vector3 ThirdPersonCharacterScale =  new Vector3( 0.5f, 0.5f, 0.5f);
    /// <summary>
    /// First person keeps full height on Y, while third person halves all three axes.
    /// </summary>
    public static Vector3 FirstPersonCharacterScale = new Vector3( 0.5f, 1f, 0.5f);


    public static Vector3 CeremonyCameraPosition = new Vector3 (0, 1f, 3f);
    /// <summary>
    /// Turned 180 degrees about Y, so from +3 on Z the camera faces back toward the origin of its
    /// frame.
    /// </summary>
    public static Quaternion CeremonyCameraRotation = Quaternion.Euler( 0f, 180f,0f ); 


    public static float  Multi3DSoundMaxDistance = 10f;

    public static int RevivalGemCost = 1;


    public static float MaxGroundDistance = 50;

}
