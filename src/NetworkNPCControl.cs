/*
 * Keeps an NPC in step across Photon clients. The owning client writes its transform, animation
 * and path data in OnPhotonSerializeView. Every other client reads those values into the correct*
 * fields, and FixedUpdateNetworkedPosition eases the local transform toward them on each physics
 * step. Start seeds the fields before the first FixedUpdate. OnPhotonInstantiate calls SetTexture
 * to skin remote dinosaur copies.
 */
using UnityEngine;

public class NetworkNPCControl : MonoBehaviour {
    private Main main;

    private PhotonView pView;
    private Vector3 correctCNPCPos;
    private float correctNPCSpeed = 0f;
    private float correctNPCRatationSpeed = 0f;
    private Quaternion correctNPCRot;
    private Vector3 correctNPCScale;
    private int correctNPCAniState;
    private float correctNPCAniSpeed;
    private Animator anim;
    private Vector3 correctNPCTargetPosition = Vector3.zero;
    private double lastNetworkDataReceiveTime;
    private Transform NPCTr;
    private NPCController npcCtr;
    private bool correctIsFindPath;

    void Start() {
        // These are static Photon settings, so setting them here changes the send rates for the
        // whole client, not just for this NPC.
        PhotonNetwork.sendRate = 20;// 1초당 Update문 실행횟수, 높일수록 부드러운 버튼이 가능함
        PhotonNetwork.sendRateOnSerialize = 10;//원격 호출 및 OnPhotonSerializeView 실행되는 주기, 높일수록 부드러운 버튼이 가능함

        pView = GetComponent<PhotonView>();
        npcCtr = GetComponent<NPCController>();
        anim = GetComponent<Animator>();
        NPCTr = GetComponent<Transform>();

        // Remote copies seed their targets from the spawned transform. Without this, scale would
        // be set to zero and rotation would ease toward a default quaternion until the first
        // packet arrives.
        if (!pView.isMine) {
            correctCNPCPos = NPCTr.position;
            correctNPCRot = NPCTr.rotation;
            correctNPCScale = NPCTr.localScale;
            correctNPCAniSpeed = anim.speed;
            correctIsFindPath = npcCtr.isFindPath;
        }
    }

    void FixedUpdate() {
        // Only remote copies are driven here. The owner's transform is left alone and is what gets
        // sent.
        if (!pView.isMine) {
            FixedUpdateNetworkedPosition();
        }
    }

    private void FixedUpdateNetworkedPosition() {
        float pingInSeconds = PhotonNetwork.GetPing() * 0.001f;
        float timeSinceLastUpdate = (float)(PhotonNetwork.time - lastNetworkDataReceiveTime);
        float totalTimePassed = pingInSeconds + timeSinceLastUpdate;

        // While the owner is pathfinding, this steps toward the sent target by at most speed ×
        // step. In FixedUpdate, Time.deltaTime is the fixed step, so speed 5 with a 0.02 s step
        // moves at most 0.1 units.
        if (correctIsFindPath) {
            NPCTr.position = Vector3.MoveTowards(NPCTr.position, correctNPCTargetPosition, Time.deltaTime * correctNPCSpeed);
        }

        // Closes a fraction of the gap to the sent position, since Lerp clamps t to 0..1. With
        // speed 5 and a 0.02 s step, t is 0.1, so a 1-unit gap shrinks to 0.9. At speed 0, which
        // holds before any packet arrives, nothing moves.
        if (NPCTr.position != correctCNPCPos) {
            NPCTr.position = Vector3.Lerp(NPCTr.position, correctCNPCPos, Time.deltaTime * correctNPCSpeed);
        }

        // While the owner is pathfinding and the target is not reached, faces the path target
        // first; then eases toward the sent rotation, which alone counts once the owner stands.
        if (correctIsFindPath && correctNPCTargetPosition != NPCTr.position) {
            Quaternion targetRotation = Quaternion.LookRotation(correctNPCTargetPosition - NPCTr.position);
            NPCTr.rotation = Quaternion.Lerp(NPCTr.rotation, targetRotation, Time.deltaTime * correctNPCRatationSpeed);
        }

        if(NPCTr.rotation != correctNPCRot) {
            NPCTr.rotation = Quaternion.Lerp(NPCTr.rotation, correctNPCRot, Time.deltaTime * correctNPCRatationSpeed);
        }
        // Scale and animation speed are applied outright rather than eased.
        NPCTr.localScale = correctNPCScale;
        // The owner's AniState: 1 walking, 0 idle.
        anim.Play(correctNPCAniState == 1 ? npcCtr.WalkAnimName : npcCtr.IdleAnimName);
        anim.speed = correctNPCAniSpeed;
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        // The nine values must be read back in exactly the order and types they are written in.
        // The casts below expect AniState to be an int, anim.speed, ratationSpeed and moveSpeed to
        // be floats, and isFindPath to be a bool; any other type makes the cast throw.
        if (stream.isWriting) {
            // 로컬 플레이어의 포션값을 다른 플레이어에게 보낸다.
            stream.SendNext(NPCTr.position);
            // 로컬 플레이어의 회전값을 다른 플레이어에게 보낸다.
            stream.SendNext(NPCTr.rotation);
            // 로컬 플레이어의 크기값을 다른 플레이어에게 보낸다.
            stream.SendNext(NPCTr.localScale);

            stream.SendNext(npcCtr.AniState);
            stream.SendNext(anim.speed);
            stream.SendNext(npcCtr.ratationSpeed);
            stream.SendNext(npcCtr.moveSpeed);
            stream.SendNext(npcCtr.targetPosition);
            stream.SendNext(npcCtr.isFindPath);
        }
        else {
            correctCNPCPos = (Vector3)stream.ReceiveNext();
            correctNPCRot = (Quaternion)stream.ReceiveNext();
            correctNPCScale = (Vector3)stream.ReceiveNext();
            correctNPCAniState = (int)stream.ReceiveNext();
            correctNPCAniSpeed = (float)stream.ReceiveNext();
            correctNPCRatationSpeed = (float)stream.ReceiveNext();
            correctNPCSpeed = (float)stream.ReceiveNext();
            correctNPCTargetPosition = (Vector3)stream.ReceiveNext();
            correctIsFindPath = (bool)stream.ReceiveNext();
            // stream 변수가 입력 상태일때에는 값을 다른 클라이언트로 보내고,
            // 스트림 변수가 출력 상태일때는 로컬 플레이어의 복제 값을 받아온다.
            lastNetworkDataReceiveTime = info.timestamp;
        }
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info) {
        // Index 0 of the instantiation data holds the type name and index 2 the skin number. Only
        // copies of type Dinosaur on clients other than the sender get a skin here, so the
        // sender's own copy keeps its spawned look.
        string typeName = GetComponent<PhotonView>().instantiationData[0].ToString();
        if (info.sender != PhotonNetwork.player && typeName == "Dinosaur") {
            int skin = (int)(GetComponent<PhotonView>().instantiationData[2]);
            SetTexture(skin);
        }
    }

    public void SetTexture(int type) {
        // A type of -1 returns before any skin lookup, leaving the materials as they are.
        if (type == -1) { return; }
        Texture skinTexture = CharacterSkinSets.GetDragonSkin(type);
        // GetComponentsInChildren includes this object itself, so its own renderers are skinned
        // too.
        Transform[] childTransforms = GetComponentsInChildren<Transform>();

        for (int i = 0; i < childTransforms.Length; i++) {
            // A SkinnedMeshRenderer is also a Renderer, so skinned meshes get the texture in both
            // loops below. The second loop sets only their first material.
            Renderer[]ltChildRenderer = childTransforms[i].GetComponents<Renderer>();
            SkinnedMeshRenderer[] ltChildSkinnnedMeshRenderer = childTransforms[i].GetComponents<SkinnedMeshRenderer>();

            for (int j = 0; j < ltChildRenderer.Length; j++) {
                if (ltChildRenderer[j] != null) {
                    // Renderer.materials returns this renderer's own material instances, so each
                    // slot is changed without touching the shared material asset.
                    Material[] skinnedMaterials = ltChildRenderer[j].materials;
                    for (int k = 0; k < skinnedMaterials.Length; k++) {
                        skinnedMaterials[k].SetTexture("_MainTex", skinTexture);
                    }
                }
            }

            for (int j = 0; j < ltChildSkinnnedMeshRenderer.Length; j++) {
                if (ltChildSkinnnedMeshRenderer[j] != null) {
                    ltChildSkinnnedMeshRenderer[j].material.SetTexture("_MainTex", skinTexture);
                }
            }
        }
    }
}
