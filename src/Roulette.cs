/*
 * Drives a character roulette. It lays out one model per character in a horizontal strip under
 * contentPanel and spins the strip until a randomly chosen unpurchased character comes round. It
 * then eases that character to the centre, pushes the others back, marks the winner as purchased
 * in the save and plays its victory animation. Update runs the stages isAnimate (spinning),
 * isFlick (easing to goalPosX) and isOutAnimate (depth separation), each setting the next.
 * RoulettePlay starts the spin and supplies the button, image and text that Update later toggles.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Roulette : MonoBehaviour {
    private string[,] CHARACTER_INFO_NAME;
    public Transform contentPanel;
    public Text charInfoText;

    private Dictionary<string, CharacterInfoClass> characterInfoDictionary;
    private Transform parentTrf;

    private Button okBtn;
    private Image okImg;
    private Text okTxt;

    public bool isAnimate;
    private bool stopAnimate;
    private bool isFlick;
    private bool isOutAnimate;

    private float goalPosX;
    private float posGabDis;

    /// <summary>
    /// Index of the last model that wrapped; -1 means none yet.
    /// </summary>
    private int lastIndex = -1;
    public int targetIndex;

    /// <summary>
    /// Counts how many times the target has wrapped during the current spin; TranslatedView resets
    /// it.
    /// </summary>
    private int rCnt;

    private DataSet dataSet;
    private EasySaveManager esm;
    private MainScene mainScene;

    void Start () {
        CHARACTER_INFO_NAME = GetComponentInParent<Canvas> ().GetComponent<MainScene> ().CHARACTER_INFO_NAME;
        parentTrf = contentPanel.transform;
        parentTrf.localPosition = new Vector3 (0f, -0.85f, 5f);
        initCharactersInfo ();
        CreateList ();
    }

    private void initCharactersInfo () {
        dataSet = GameObject.Find ("DataObject").GetComponent<DataSet> ();
        esm = GameObject.Find ("DataObject").GetComponent<EasySaveManager> ();
        mainScene = GameObject.Find ("MainSceneCanvas").GetComponent<MainScene> ();
        // The dictionary stays null when no saved character data exists. Later lookups in
        // DSPCharacterSet and RandomIndex expect an entry for every character name.
        if (esm.checkMyStuffExist (esm.MY_CHARACTERS_INFOMATION)) {
            characterInfoDictionary = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION);
        }
    }

    private void CreateList () {
        // Five filler models named t0 to t4 sit at x = -2 to -10 and show the last five characters
        // in reverse, so the strip left of p0 looks continuous before the spin. RoulettePlay
        // destroys them.
        for (int i = 0; i < 5; i++) {
            GameObject p = new GameObject ("t" + i);
            p.transform.parent = contentPanel;
            p.transform.localPosition = new Vector3 (0 - (i * 2) - 2, 0, 0);
            //빈틈 채우기

            GameObject CharacterModel = Instantiate (CharacterSkinSets.CHARACTER_MODEL_PREFAB);
            CharacterModel.transform.parent = p.transform;
            CharacterModel.transform.name = "child";
            CharacterModel.transform.localPosition = new Vector3 (0, 0, 0);
            CharacterModel.transform.localRotation = new Quaternion (0, 180, 0, 0);
            CharacterModel.transform.localScale = new Vector3 (1, 1, 1);

            DSPCharacterSet (CHARACTER_INFO_NAME.GetLength (0) - 1 - i, p.transform, false);
        }

        // One model per character, named p plus its index, sits at x = 2 * index, e.g. p3 at x =
        // 6. Update finds the models by these names.
        for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
            GameObject p = new GameObject ("p" + i);
            p.transform.parent = contentPanel;
            Rigidbody rigid = p.AddComponent<Rigidbody> ();
            rigid.useGravity = false;
            rigid.position = new Vector3 (0, 0, 0);

            p.transform.localPosition = new Vector3 (i * 2, 0, 0);

            GameObject CharacterModel = Instantiate (CharacterSkinSets.CHARACTER_MODEL_PREFAB);
            CharacterModel.transform.parent = p.transform;
            CharacterModel.transform.name = "child";
            CharacterModel.transform.localPosition = new Vector3 (0, 0, 0);
            CharacterModel.transform.localRotation = new Quaternion (0, 180, 0, 0);
            CharacterModel.transform.localScale = new Vector3 (1, 1, 1);

            DSPCharacterSet (i, p.transform, false);
        }
    }

    private void DSPCharacterSet (int num, Transform trf, bool tf) {
        SkinnedMeshRenderer[] SKmesh = trf.GetComponentsInChildren<SkinnedMeshRenderer> ();
        foreach (SkinnedMeshRenderer mesh in SKmesh) {
            // Shows the normal skin when the character is owned or tf forces it, otherwise the
            // dark skin.
            if (characterInfoDictionary[CHARACTER_INFO_NAME[num, 0]].isPurchase || tf) {
                mesh.material.SetTexture ("_MainTex", CharacterSkinSets.CHARACTER_SKIN_TEXTURE[num]);
            } else {
                mesh.material.SetTexture ("_MainTex", CharacterSkinSets.CHARACTER_DARK_SKIN_TEXTURE[num]);
            }
        }
    }

    void Update () {
        if (isAnimate || isFlick) {
            if (isAnimate) {
                // Spinning: every model moves 20 units per second in negative x.
                for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
                    parentTrf.FindChild ("p" + i).transform.Translate (new Vector3 (-20f, 0f, 0f) * Time.deltaTime);
                }
            } else if (isFlick) {
                posGabDis = parentTrf.FindChild ("p" + targetIndex).transform.localPosition.x - goalPosX;
                if (parentTrf.FindChild ("p" + targetIndex).transform.localPosition.x > goalPosX + 0.1f) {
                    // Speed is proportional to distance. With goalPosX 0, posRange = x - 3x = -2x,
                    // so at x = 4 the strip moves -8 units per second, slows as it nears the goal
                    // and stops once within 0.1.
                    float posRange = parentTrf.FindChild ("p" + targetIndex).transform.localPosition.x - posGabDis * 3;
                    for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
                        parentTrf.FindChild ("p" + i).transform.Translate (new Vector3 (posRange, 0f, 0f) * Time.deltaTime);
                    }
                } else {
                    // The flick is finished: reveal the result UI and start the depth separation
                    // stage.
                    isFlick = false;
                    isOutAnimate = true;

                    charInfoText.gameObject.SetActive (true);
                    okBtn.gameObject.SetActive (true);
                    okImg.gameObject.SetActive (true);

                    SoundManager.instance.SpinEndEffectSoundPlay ();

                    GameObject glitter = Instantiate (Resources.Load ("Prefabs/glitter2")) as GameObject;
                    glitter.transform.parent = gameObject.transform;
                    glitter.transform.localPosition = new Vector3 (0f, 0f, 3f);
                    glitter.GetComponent<ParticleSystem> ().Play ();

                    // The name is split on underscores: one part is shown as is and two parts are
                    // joined by a space. More than two parts leave the text unchanged.
                    string[] charInfoSplit = CHARACTER_INFO_NAME[targetIndex, 0].Split (new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (charInfoSplit.Length == 1) {
                        charInfoText.text = charInfoSplit[0];
                    } else if (charInfoSplit.Length == 2) {
                        charInfoText.text = charInfoSplit[0] + " " + charInfoSplit[1];
                    }
                }
            }

            // Wrap-around runs during both spin and flick. A model passing x < -N (N characters)
            // jumps forward by 2N, the full strip width; e.g. with 10 characters, x = -10.5
            // becomes 9.5.
            for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
                if (parentTrf.FindChild ("p" + i).transform.localPosition.x < -CHARACTER_INFO_NAME.GetLength (0)) {
                    lastIndex = i;
                    parentTrf.FindChild ("p" + i).transform.Translate (new Vector3 (CHARACTER_INFO_NAME.GetLength (0) * 2, 0, 0));

                    if (lastIndex == targetIndex) {
                        rCnt++;
                        // Stops on the target's first wrap of a spin, or when TranslatedView has
                        // requested a stop.
                        if (stopAnimate || rCnt == 1) {
                            setCharacterData ();
                            // The owned flag and the gem change are applied at the moment the
                            // target wraps, before the flick stage begins.
                            mainScene.setRouletteGem (-30);

                            if (okBtn.gameObject.activeSelf) {
                                okBtn.gameObject.SetActive (false);
                                okTxt.gameObject.SetActive (false);
                            }

                            SoundManager.instance.SpinEndSoundPlay ();

                            isAnimate = false;
                            stopAnimate = false;
                            isFlick = true;
                            goalPosX = 0f;
                            mainScene.currentMode = "rouletteStop";
                        }
                    }
                }
            }
        } else if (isOutAnimate) {
            // Non-target models move at 10 units per second along positive local z, while the
            // target moves the same speed the opposite way.
            for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
                if (i != targetIndex) {
                    parentTrf.FindChild ("p" + i).transform.Translate (new Vector3 (0f, 0f, 10f) * Time.deltaTime);
                } else {
                    parentTrf.FindChild ("p" + i).transform.Translate (new Vector3 (0f, 0f, -10f) * Time.deltaTime);
                }
            }

            // These are the target's neighbours, wrapping at both ends; e.g. target 0 with 10
            // characters gives 1 and 9.
            int preIndex = targetIndex + 1;
            int nextIndex = targetIndex - 1;
            if (preIndex > CHARACTER_INFO_NAME.GetLength (0) - 1) {
                preIndex = 0;
            }
            if (nextIndex < 0) {
                nextIndex = CHARACTER_INFO_NAME.GetLength (0) - 1;
            }

            // Separation ends once either neighbour reaches z 2.5, about a quarter second from z 0
            // at 10 units per second.
            if (parentTrf.FindChild ("p" + preIndex).transform.localPosition.z >= 2.5f || parentTrf.FindChild ("p" + nextIndex).transform.localPosition.z >= 2.5f) {
                isOutAnimate = false;

                for (int i = 0; i < CHARACTER_INFO_NAME.GetLength (0); i++) {
                    if (i != targetIndex) {
                        //idle
                        parentTrf.FindChild ("p" + i).transform.FindChild ("child").GetComponent<Animator> ().Play ("idle");
                    } else {
                        // The winner is redrawn with its normal skin regardless of the purchase
                        // flag.
                        DSPCharacterSet (i, parentTrf.FindChild ("p" + i).transform, true);
                        parentTrf.FindChild ("p" + i).transform.FindChild ("child").GetComponent<Animator> ().Play ("victory");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reloads the saved dictionary and replaces the target's entry with a copy marked purchased
    /// that keeps its saved id and price. It writes the dictionary back, then runs the
    /// collect-character achievement check.
    /// </summary>
    private void setCharacterData () {
        if (esm.checkMyStuffExist (esm.MY_CHARACTERS_INFOMATION)) {
            characterInfoDictionary = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION);
        }
        CharacterInfoClass ch = new CharacterInfoClass ();
        ch.name = CHARACTER_INFO_NAME[targetIndex, 0];
        ch.id = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION)[CHARACTER_INFO_NAME[targetIndex, 0]].id;
        ch.price = esm.getMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION)[CHARACTER_INFO_NAME[targetIndex, 0]].price;
        ch.isPurchase = true;

        characterInfoDictionary[CHARACTER_INFO_NAME[targetIndex, 0]] = ch;
        esm.saveMyCharacterDictionary (esm.MY_CHARACTERS_INFOMATION, characterInfoDictionary);
        //업적
        dataSet.checkAchievementCollectCharacter ();
    }

    /// <summary>
    /// The passed button, image and text are stored for Update to show and hide, so this must run
    /// before the spin can reach its stop. Removing the t fillers leaves only the p models, which
    /// are the ones Update moves and wraps.
    /// </summary>
    public void RoulettePlay (Button btn, Image img, Text txt) {
        okBtn = btn;
        okImg = img;
        okTxt = txt;

        isAnimate = true;

        targetIndex = RandomIndex ();
        for (int i = 0; i < 5; i++) {
            Destroy (parentTrf.FindChild ("t" + i).gameObject);
        }
    }

    /// <summary>
    /// Resets the wrap count and picks a new target; stopAnimate makes the next wrap of that target
    /// end the spin.
    /// </summary>
    public void TranslatedView () {
        rCnt = 0;

        if (lastIndex == -1) {
            lastIndex = RandomIndex ();
        }
        targetIndex = RandomIndex ();
        stopAnimate = true;
    }

    /// <summary>
    /// Draws random indices until it hits a character not yet purchased. The loop only ends on such
    /// a hit, so at least one unpurchased character must exist.
    /// </summary>
    private int RandomIndex () {
        bool check = false;
        int value = 0;

        while (!check) {
            value = Random.Range (0, CHARACTER_INFO_NAME.GetLength (0));
            if (!characterInfoDictionary[CHARACTER_INFO_NAME[value, 0]].isPurchase) {
                check = true;
            }
        }
        return value;
    }
}
