/*
 * Coin pickup worth 10 that shrinks itself to 0.3 scale, spins about its local Y axis and plays
 * the coin pickup sound on the channel chosen by isMine.
 */
using UnityEngine;

public class jCoin : EarnObjectControl {
    

    // Use this for initialization
    public override void Start()
    {
        Type = "coin";
        earnValue = 10;
        rotateSpeed = 5f;
        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public override void OnRotate()
    {
        // Turns 5 degrees about Y on each call.
        transform.Rotate(new Vector3(0, rotateSpeed, 0));
    }

    public override void PlaySound( float vol, bool isMine )
    {
        SoundManager.instance.PickedCoinSoundPlay( vol, isMine );
    }    
}
