/*
 * Signs the player into Google Play Games through Unity's Social API and settles the profile name
 * and picture in PlayerData. It chooses them from the saved name-changed and social-login flags in
 * DataSet, and it also reports and shows leaderboards. Awake looks up DataSet and MainScene and
 * activates the Play Games platform, which Start and the ranking methods then rely on. Start picks
 * the name once at launch, and after a successful sign-in loadTexture polls for the profile
 * picture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class OpenSocialServiceManager : MonoBehaviour
{
    // For feed image
    public Texture2D myProfileTexture;

    // DataSet
    private DataSet dataSet;
    private MainScene mainScene;

    // Ranking
    private string boardID = "LEADERBOARD_ID_GOLD_RANKING";

    // set leaderboard 
    private string LEADERBOARD_BRONZE = "LEADERBOARD_ID_BRONZE";
    private string LEADERBOARD_SILVER = "LEADERBOARD_ID_SILVER";
    private string LEADERBOARD_GOLD = "LEADERBOARD_ID_GOLD";


    void Awake()
    {
        // Both objects must exist in the scene under these names when Awake runs.
        dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
        mainScene = GameObject.Find("MainSceneCanvas").GetComponent<MainScene>();

        // activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    IEnumerator loadTexture()
    {
        // Polls every 0.2 s for up to 10 s, about 50 tries, because the user's image can still be
        // null right after sign-in. If it never arrives, both profile images keep their earlier
        // values.
        float secondsOfTrying = 10;
        float secondsPerAttempt = 0.2f;
        while (secondsOfTrying > 0)
        {
            if (Social.localUser.image != null)
            {
                myProfileTexture = Social.localUser.image;
                PlayerData.instance.MyProfileImg = Social.localUser.image;
                break;
            }
            secondsOfTrying -= secondsPerAttempt;
            yield return new WaitForSeconds(secondsPerAttempt);
        }
    }

    void Start()
    {
            // The flag is read once here, and the sign-in callback below uses this captured value
            // rather than reading it again.
            string nameChanged = dataSet.getNameChangedES2();
            string socialLogined = dataSet.getSocialLoginedES2();

            if (dataSet.getNameChangedES2() == "0")
            {
                mainScene.renamePopupOpen = true;
            }
            else
            {
                mainScene.renamePopupOpen = false;
            }

        // Authenticate answers through its callback, so on this path the name is settled only when
        // the callback fires.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    // On success, a name flag of 0 takes the Play Games user name and saves it,
                    // while 1 keeps the saved name; any other value leaves MyProfileName as it
                    // was. In every case the social-login flag is then saved as 1.
                    if (nameChanged == "0")
                    {
                        PlayerData.instance.MyProfileName = Social.localUser.userName;
                        dataSet.setNameES2(Social.localUser.userName);
                    }
                    else if(nameChanged == "1")
                    {
                        PlayerData.instance.MyProfileName = dataSet.getNameES2();
                    }
                    dataSet.setSocialLoginedES2("1");
                    StartCoroutine(loadTexture());
                }
                else
                {
                    // On failure, the component's current myProfileTexture becomes the profile
                    // picture.
                    PlayerData.instance.MyProfileImg = myProfileTexture;
                    string deviceId = SystemInfo.deviceUniqueIdentifier;

                    // 첫 접속시 저장된 변수에 아무값도 없을 때 (이름,소셜로그인 값)
                    if(dataSet.getSocialLoginedES2() == "0")
                    {
                        // (이름) 처음할 때 (최초 설치 후 실행할 때 + 앱 삭제 후 처음 실행할 때)
                        if(nameChanged == "0")
                        {
                            // A first-time guest is named Guest_ plus the first seven characters
                            // of the device identifier, and the name is saved so later launches
                            // reuse it.
                            PlayerData.instance.MyProfileName = "Guest_" + deviceId.Substring(0,7);
                            dataSet.setNameES2(PlayerData.instance.MyProfileName);
                        }
                        // (이름) 이전에 접속해서 바꾼 이름이 이미 있을 때 -> 소셜로그인 시 시작 창에서 선택할 수 있도록 함
                        else if(nameChanged == "1")
                        {
                            PlayerData.instance.MyProfileName = dataSet.getNameES2();
                        }
                    }
                    // 첫 접속이 아닐 때
                    else if (dataSet.getSocialLoginedES2() == "1")
                    {
                        // (이름) 이전에 접속해서 구글 플레이 이름을 받아온 상태 -> 종료 전 상태 그대로
                        if(nameChanged == "0")
                        {
                            PlayerData.instance.MyProfileName = dataSet.getNameES2();
                        }
                        // 이전에 접속해서 바꾼 이름이 이미 있을 때
                        else if(nameChanged == "1")
                        {
                            PlayerData.instance.MyProfileName = dataSet.getNameES2();
                        }
                    }
                }
                return;
            });
        }
        else
        {
            // Already signed in: the saved name is used as is and the picture is polled again.
            PlayerData.instance.MyProfileName = dataSet.getNameES2();
            StartCoroutine(loadTexture());
        }
    }

    public void sendGoldRanking(int userScore)
    {
        // The callback ignores the success result.
        Social.ReportScore(userScore, boardID, (bool success) =>
        {
            return;
        });
    }

    public void showGoldRanking()
    {
        // Signs in first when needed. A failed sign-in shows nothing.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(boardID);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(boardID);
                }
                else
                {
                }
                return;
            });
        }

    }

    public void sendWinRanking(int win, int grade)
    {
        // 승 횟수에 따른 등급 됬을 때
        string boardId = string.Empty;

        // 브론즈
        if (grade == 0)
        {
            boardId = LEADERBOARD_BRONZE;
        }
        // 실버
        else if (grade == 1)
        {
            boardId = LEADERBOARD_SILVER;
        }
        // 금
        else if (grade == 2)
        {
            boardId = LEADERBOARD_GOLD;
        }

        // The win count is the reported score. A grade outside 0 to 2 picks no board.
        Social.ReportScore(win, boardId, (bool success) =>
        {
            return;
        });
    }

    public void showWinRanking(int grade)
    {
        string boardId = string.Empty;

        // 브론즈
        if (grade == 0)
        {
            boardId = LEADERBOARD_BRONZE;
        }
        // 실버
        else if (grade == 1)
        {
            boardId = LEADERBOARD_SILVER;
        }
        // 금
        else if (grade == 2)
        {
            boardId = LEADERBOARD_GOLD;
        }

        // Uses the same grade-to-board mapping as sendWinRanking. The lambda captures boardId, so
        // the board chosen above is the one shown after a late sign-in.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(boardId);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(boardId);
                }
                else
                {
                }
                return;
            });
        }
    }

}
