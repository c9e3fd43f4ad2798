/*
 * While ConnectInUpdate is set, draws a centred box 70% of the screen wide and 40% high with two
 * status lines and a cancel button that calls main.GameDestroy. IsWait selects the waiting text
 * with an empty second line, otherwise connecting text plus Photon's detailed state. IsServerFull
 * overrides both lines. Once Photon reports Joined, IsWait is set.
 */
using UnityEngine;

public class ShowStatusWhenConnecting : MonoBehaviour
{
    public GUISkin Skin;
    public bool ConnectInUpdate = false;

    public bool IsWait;
    public bool IsServerFull;

    public Main main;
	public string Str1;
	public string Str2;

    void OnGUI()
    {
        if (!ConnectInUpdate)
        {
            return;
        }

        if (Skin != null)
        {
            GUI.skin = Skin;
        }

        float w = Screen.width * 0.7f;
        float h = Screen.height * 0.4f;
        // Font scales with box width: a 1000-pixel screen gives w = 700 and size 21.
        GUI.skin.label.fontSize = (int)(w * 0.03f);

        Rect windowRect = new Rect((Screen.width - w) * 0.5f, (Screen.height - h) * 0.5f, w, h);
        GUILayout.BeginArea(windowRect, GUI.skin.box);

        if (IsWait)
        {
            Str1 = LocalizedString.CONNECT_SERVER_DESCRIPTION[LocalizedString.LANGUAGE, 0] + GetConnectingDots();
            Str2 = string.Empty;
        }
        else
        {
            Str1 = LocalizedString.CONNECT_SERVER_DESCRIPTION[LocalizedString.LANGUAGE, 1] + GetConnectingDots();
            Str2 = "Status: " + PhotonNetwork.connectionStateDetailed;
        }

        if (IsServerFull)
        {
            Str1 = LocalizedString.CONNECT_SERVER_DESCRIPTION[LocalizedString.LANGUAGE, 2];
            Str2 = LocalizedString.CONNECT_SERVER_DESCRIPTION[LocalizedString.LANGUAGE, 3];
        }

        GUILayout.Label(Str1);
        GUILayout.Label(Str2);

        // Equal side margins centre the button; for w = 700 each is 350 - 105 = 245 around a
        // 210-wide button.
        RectOffset margin = new RectOffset((int)(w * 0.5f) - (int)(w * 0.15f), (int)(w * 0.5f) - (int)(w * 0.15f), (int)(h * 0.3f), (int)(h * 0.3f));
        GUI.skin.button.margin = margin;
        GUI.skin.button.fontSize = (int)(w * 0.04f);

        if (GUILayout.Button(LocalizedString.CONNECT_SERVER_DESCRIPTION[LocalizedString.LANGUAGE, 4], GUILayout.Width(w * 0.3f)))
        {
            Debug.Log(" CANCEL ");
            main.GameDestroy();
        }

        GUILayout.EndArea();

        // Checked after drawing, so the waiting text appears from the next frame.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            IsWait = true;
        }
    }

    string GetConnectingDots()
    {
        string result = string.Empty;
        // Cycles 0 to 3 dots, advancing three steps per second.
        int count = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3 % 4);
        for (int i = 0; i < count; i++)
        {
            result += " .";
        }

        return result;
    }
}
