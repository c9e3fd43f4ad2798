/*
 * Gem pickup worth 1 that starts tilted 270° about Z, turns 3 degrees about its local X axis on
 * each OnRotate call and plays the gem pickup sound on the channel chosen by isMine.
 */
using UnityEngine;

public class jGem : EarnObjectControl {

    void Start()
    {
        Type = "gem";
        earnValue = 1;
        rotateSpeed = 3f;
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        transform.rotation = Quaternion.Euler(0, 0, 270);
    }

    public override void OnRotate()
    {
        transform.Rotate(new Vector3(rotateSpeed, 0, 0));
    }

    public override void PlaySound( float vol, bool isMine )
    {
        SoundManager.instance.PickedGemSoundPlay( vol, isMine );
    }
}
