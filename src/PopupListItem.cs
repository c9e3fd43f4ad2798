/*
 * Holds the UI references for one achievement row, which PopupList fills by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupListItem : MonoBehaviour {
    public int index;

    //고정
    //기타
    public Text mainText_0;

    //리스트
    public Text mainText_1;
    public Text mainText_2;

    //보상
    public Text subText_0;
    public Text subText_1;
    public Image subImage_0;
}
