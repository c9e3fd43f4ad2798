/*
 * Shows queued reward popups one after another: each slides down from above the canvas to its
 * centre, stays 2.5 seconds, then slides back up. MakePopup fills the texts and sprite from row
 * curruntAnimateIndex of infoPopupData and raises the animation flags. Update eases the panel
 * toward popupYPos each frame and, on arrival, starts the timed close or moves on to the next row.
 * Rows from index 1 through cnt are shown in turn, after which the queue is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class A_Popup : MonoBehaviour
{
    public bool isAnimate;
    public RectTransform popupPanel;
    public Text txtRewardDescription;
    public Text txtRewardValue;
    public Image imgRewardValue;

    private float canvasHeight;
    private float popupYPos;
    private float popupHeight;
    private bool isMakeAnimate;
    private bool isCloseAnimate;
    private int curruntAnimateIndex = 1;

    /// <summary>
    /// Each row holds description, value text and a sprite name under Textures/ui.
    /// </summary>
    public string[,] infoPopupData = new string[100, 3];
    public int cnt = 0;

	void Start ()
    {
        canvasHeight = GetComponent<Canvas>().GetComponent<RectTransform>().rect.height;
        popupPanel.gameObject.SetActive(true);
        popupHeight = popupPanel.GetComponent<RectTransform>().rect.height;
        // Moves the panel up by 1.1 times its height so it starts hidden above the visible area.
        popupPanel.GetComponent<RectTransform>().Translate(new Vector3(0, popupHeight + (popupHeight / 10), 0));
	}

    public void MakePopup()
    {
        SoundManager.instance.RewardAlertSoundPlay();

        popupPanel.gameObject.SetActive(true);       
        // Target y that centres the panel; for a canvas height of 800 and a popup height of 200
        // this gives 400 - 100 = 300.
        popupYPos = (canvasHeight / 2) - (popupHeight / 2);
        txtRewardDescription.text = infoPopupData[curruntAnimateIndex,0];
        txtRewardValue.text = infoPopupData[curruntAnimateIndex,1];

        // An empty sprite column keeps whatever sprite was shown before.
        if (infoPopupData[curruntAnimateIndex, 2] != string.Empty)
        {
            imgRewardValue.sprite = Resources.Load<Sprite>("Textures/ui/" + infoPopupData[curruntAnimateIndex, 2]);
        }

        // While a popup is already animating, only the texts change and the running slide is left
        // alone.
        if (!isAnimate)
        {
            isAnimate = true;
            isMakeAnimate = true;
        }
    }

    void closePopup()
    {
        // Target above the canvas; with 800 and 200 this is 400 + 100 + 20 = 520.
        popupYPos = (canvasHeight / 2) + (popupHeight / 2) + (popupHeight / 10);
        isCloseAnimate = true;

    }

    void Update ()
    {
        if (isMakeAnimate)
        {
            // Each frame covers 20% of the remaining distance (100 units away moves 20, then 16),
            // and snaps once within 1 unit.
            if (popupPanel.GetComponent<RectTransform>().localPosition.y > popupYPos + 1)
            {
                popupPanel.GetComponent<RectTransform>().Translate(new Vector3(0, (popupYPos - popupPanel.GetComponent<RectTransform>().localPosition.y) * 0.2f, 0));
            }
            else
            {
                isMakeAnimate = false;
                popupPanel.GetComponent<RectTransform>().localPosition = new Vector3(0, popupYPos, 0);

                if (!isCloseAnimate)
                {
                    StartCoroutine("StartCloseAnimation");
                }
            }

        }
        else if(isCloseAnimate)
        {
            if (popupPanel.GetComponent<RectTransform>().localPosition.y < popupYPos - 1)
            {
                popupPanel.GetComponent<RectTransform>().Translate(new Vector3(0, (popupYPos - popupPanel.GetComponent<RectTransform>().localPosition.y) * 0.2f, 0));
            }
            else
            {
                isAnimate = false;
                isCloseAnimate = false;
                popupPanel.GetComponent<RectTransform>().localPosition = new Vector3(0, popupYPos, 0);

                // Advances and reopens at once while rows remain; after the last row the index,
                // count and array are reset.
                if (curruntAnimateIndex < cnt)
                {
                    curruntAnimateIndex += 1;
                    popupYPos = (canvasHeight / 2) - (popupHeight / 2);
                    txtRewardDescription.text = infoPopupData[curruntAnimateIndex,0];
                    txtRewardValue.text = infoPopupData[curruntAnimateIndex,1];
                    if (infoPopupData[curruntAnimateIndex, 2] != string.Empty)
                    {
                        imgRewardValue.sprite = Resources.Load<Sprite>("Textures/ui/" + infoPopupData[curruntAnimateIndex, 2]);
                    }
                    isAnimate = true;
                    isMakeAnimate = true;
                }
                else if(curruntAnimateIndex == cnt)
                {
                    curruntAnimateIndex = 1;
                    cnt = 0;
                    infoPopupData = new string[100,3];
                }
            }
        }
	}

    IEnumerator StartCloseAnimation()
    {
        yield return new WaitForSeconds(2.5f);
        closePopup();
    }
}
