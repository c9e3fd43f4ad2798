using UnityEngine;

public class NetworkCharacterControl : MonoBehaviour {
    private const string CharacterPath = "Prefabs/character/";
    private Main main;

    private PhotonView pView;
    private Vector3 correctPlayerPos;
    private Quaternion correctPlayerRot;
    private Vector3 correctPlayerScale;
    private int correctPlayerAniState;
    private float correctPlayerSpeed = 5f;
    private Animator anim;
    private Transform playerTr;

    void FixedUpdate() {
        if (!pView.isMine) {
            FixedUpdateNetworkedPosition();
        }
    }

    /// <summary>
    /// Runs only on the other player's copy; it eases toward the last values its owner sent.
    /// </summary>
    private void FixedUpdateNetworkedPosition() {
        playerTr.position = Vector3.Lerp(playerTr.position, correctPlayerPos, Time.deltaTime * correctPlayerSpeed);
        playerTr.rotation = Quaternion.Lerp(playerTr.rotation, correctPlayerRot, Time.deltaTime * correctPlayerSpeed);
        playerTr.localScale = Vector3.Lerp(playerTr.localScale, correctPlayerScale, Time.deltaTime * correctPlayerSpeed);
        anim.SetInteger(CharacterAniState.AnimationParamName, correctPlayerAniState);
    }

    /// <summary>
    /// Write and read order must match: position, rotation, scale, animation state.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.isWriting) {
            stream.SendNext(playerTr.position);
            stream.SendNext(playerTr.rotation);
            stream.SendNext(playerTr.localScale);
            stream.SendNext(anim.GetInteger(CharacterAniState.AnimationParamName));
        }
        else {
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            correctPlayerScale = (Vector3)stream.ReceiveNext();
            correctPlayerAniState = (int)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// Instantiation data index 0 holds the skin index. The local copy becomes main.player and the
    /// other player's copy main.other, which carries the opponent's name and flag.
    /// </summary>
    public void OnPhotonInstantiate(PhotonMessageInfo info) {
        main = GameObject.Find("GameMain").GetComponent<Main>();
        pView = GetComponent<PhotonView>();
        anim = GetComponent<Animator>();
        playerTr = GetComponent<Transform>();

        // Seeded from the spawn, so the copy does not drift toward zero before the first update.
        correctPlayerPos = playerTr.position;
        correctPlayerRot = playerTr.rotation;
        correctPlayerScale = playerTr.localScale;

        int skin = (int)pView.instantiationData[0];
        main.setTexture(gameObject, CharacterSkinSets.GetCharacterSkin(skin));

        if (pView.isMine) {
            name = "player";
            main.player = playerTr;
        }
        else {
            name = "other";
            main.other = playerTr;

            GameObject nameObject = Resources.Load<GameObject>(CharacterPath + "nameText");
            GameObject newName = Instantiate(nameObject, Vector3.zero, Quaternion.identity) as GameObject;
            newName.transform.SetParent(playerTr);
            newName.transform.localPosition = new Vector3(0, 2.5f, 0);
            newName.transform.localRotation = Quaternion.identity;
            newName.GetComponent<TextMesh>().text = GameData.instance.OpProfileName;
            newName.GetComponent<NameText>().SetImage(GameData.instance.OpContryImg);
        }
    }
}
