/*
 * Holds the UI text as public static arrays whose first index is a language row, read as
 * Table[LocalizedString.LANGUAGE, column]. SetLanguage picks the row from the device language: 0
 * English, 1 Korean, 2 Japanese, 3 Chinese. Rows 2 and 3 repeat the English text in every table
 * except SNS_POSTING_TITLE. Many entries are split into a prefix and a suffix, leaving a gap for a
 * number or name.
 */
using UnityEngine;

public class LocalizedString {

	/// <summary>
	/// Starts at 10, beyond the four rows, so SetLanguage must run before any table is read or the
	/// lookup throws IndexOutOfRangeException.
	/// </summary>
	public static int LANGUAGE = 10;
	/// <summary>
	/// One-dimensional titles hold one entry per language in the same row order as every other
	/// table.
	/// </summary>
	public static string[] ACHIEVEMENT_TITLE = {"Achievement", "업 적", "Achievement", "Achievement"};
	/// <summary>
	/// Indexed [language, achievement, part]: seven achievements per row, each a prefix and suffix
	/// around a count, as in "Clear " + count + " maze levels in single play !". The seventh is the
	/// finished message with a one-space suffix. In row 1 the gold and hero pairs have a one-space
	/// prefix, so the count comes first.
	/// </summary>
	public static string[,,] ACHIEVEMENT_DESCRIPTION = { { {"Clear ", " maze levels in single play !"  }, {"Win ", " matches in multiplay !"},
			{"Kill ", " Zombies !"}, {"Kill ", " Dragons !"}, {"Earn ", " gold !"}, {"Unlock ", " Hero characters !"} , {"SUCCESS !!"," "}},
		{ {"혼자하기 ", " 미로맵을 탈출하세요 !"}, {"대전모드에서 ", " 승을 달성하세요 !"},
			{"좀비 ", " 마리를 제거하세요 !"}, {"드래곤 ", " 마리를 제거하세요 !"}, {" ", " 골드 코인을 획득하세요 !"}, {" ", " 명의 히어로를 모으세요 !"}, {"미션 완료 !!", " "} },
		{ {"Clear ", " maze levels in single play !"}, {"Win ", " matches in multiplay !"},
			{"Kill ", " Zombies !"}, {"Kill ", " Dragons !"}, {"Earn ", " gold !"}, {"Unlock ", " Hero characters !"}, {"SUCCESS !!"," "} },
		{ { "Clear ", " maze levels in single play !" }, {"Win ", " matches in multiplay !"},
			{"Kill ", " Zombies !"}, {"Kill ", " Dragons !"}, {"Earn ", " gold !"}, {"Unlock ", " Hero characters !"}, {"SUCCESS !!"," "}} };
	
	public static string[] INFORMATION_TITLE = {"Information", "정 보", "Information", "Information"};
	
	public static string[] SETTING_TITLE = {"Game Setting", "게임 설정", "Game Setting", "Game Setting"};
	public static string[] SETTING_NICKNAME = {"Nickname", "닉네임", "Nickname", "Nickname"};
	public static string[] SETTING_SOUND = {"Sound", "사운드", "Sound", "Sound"};
	public static string[] SETTING_QUALITY = {"Quality", "퀄러티", "Quality", "Quality"};
	/// <summary>
	/// Columns run low, normal, high in every row, so the column index follows level order.
	/// </summary>
	public static string[,] SETTING_QUALITY_LEVEL = { {"Low", "Normal", "High"}, {"하", "중", "상"},
		{"Low", "Normal", "High"}, {"Low", "Normal", "High"} };
	
	public static string[] GIFT_TITLE = {"Gift Code", "기프트 코드", "Gift Code", "Gift Code"};
	/// <summary>
	/// Six messages per row in the order prompt, wrong code, used code, success with gold label,
	/// gem label, network error; the success and gem entries end in ": " so an amount can follow
	/// each.
	/// </summary>
	public static string[,] GIFT_DESCRIPTION = { {"Please input Gift code.", "Incorrect code.", "Already used code.", "Successfully processed.\n\n Gold : ", "\n\n Gem : ", "Network Error !"},
		{"기프트 코드를 입력 하세요.", "코드가 올바르지 않습니다.", "이미 사용된 코드입니다.", "정상 처리 되었습니다.\n\n 골드 : ", "\n\n 젬 : ", "네트워크가 불안정합니다."},
		{"Please input Gift code.", "Incorrect code.", "Already used code.", "Successfully processed.\n\n Gold : ", "\n\n Gem : ", "Network Error !"},
		{"Please input Gift code.", "Incorrect code.", "Already used code.", "Successfully processed.\n\n Gold : ", "\n\n Gem : ", "Network Error !"} };

	/// <summary>
	/// Column 0 titles the first entry of a nickname, column 1 a change.
	/// </summary>
	public static string[,] NICKNAME_TITLE = { { "Nickname Input", "Nickname Change" }, { "닉네임 입력", "닉네임 변경" },
		{"Nickname Input", "Nickname Change" }, {"Nickname Input", "Nickname Change" } };
	/// <summary>
	/// The 30-gem cost is written into column 3's text in each row, so a new price means editing
	/// all four rows.
	/// </summary>
	public static string[,] NICKNAME_DESCRIPTION = { { "Please input your nickname.", "Please retype your nickname.", "\n\nis your nickname", "\n\nNeed to use 30 Gems\n\n\nfor changing your nickname."},
		{"닉네임을 입력하세요.", "닉네임을 다시 입력하세요.", " 이(가)\n\n당신의 닉네임입니다.", "\n\n닉네임을 바꾸기 위해서는\n\n\n보석 30개가 필요합니다."},
		{"Please input your nickname.", "Please retype your nickname.", "\n\nis your nickname", "\n\nNeed to use 30 Gems\n\n\nfor changing your nickname."},
		{"Please input your nickname.", "Please retype your nickname.", "\n\nis your nickname", "\n\nNeed to use 30 Gems\n\n\nfor changing your nickname."} };
	
	public static string[] ROOMNAME_TITLE = {"Join Room", "방 만들기", "Join Room", "Join Room"};
	/// <summary>
	/// Columns 2 and 3 end in a space so the room name can follow.
	/// </summary>
	public static string[,] ROOMNAME_DESCRIPTION = { {"Please input room name.", "Please retype room name.", "Room name is ", "You joined the room, "},
		{"방 제목을 입력하세요.", "방 제목을 다시 입력하세요.", "방 제목 ", "방으로 입장합니다. "},
		{"Please input room name.", "Please retype room name.", "Room name is ", "You joined the room, "},
		{"Please input room name.", "Please retype room name.", "Room name is ", "You joined the room, "} };

	public static string[] NOTIFICATION_TITLE = { "Notice", "알 림", "Notice", "Notice" };
	/// <summary>
	/// Eight messages per row; column 5 spells out a 30-gem cost, matching NICKNAME_DESCRIPTION
	/// column 3.
	/// </summary>
	public static string[,] NOTIFICATIO_DESCRIPTION = { { "\n\nNot enough Gem !\n\n\nYou need more Gem.", "Save me !" , "Play again.", "Do you want to quit the game?", "Congratulation !\n\n\nYou've got all the heroes.", "\n\nNeed to use 30 Gems\n\n\nfor new Hero.", "Network Error !\n\nPlease check your network connection.","If quit the game, you lose." },
		{ "\n\n보석이 부족합니다 !\n\n\n더 많은 보석이 필요합니다.", "부활 !", "처음으로.", "게임을 종료하시겠습니까?","축하합니다 !\n\n\n모든 히어로를 모으셨습니다.", "\n\n히어로를 뽑기 위해서는\n\n\n보석 30개가 필요합니다.", "네트워크 오류입니다 !\n\n네트워크 연결 상태를 확인하세요.","게임에서 나가시면 패배합니다"},
		{ "\n\nNot enough Gem !\n\n\nYou need more Gem.", "Save me !" , "Play again.", "Do you want to quit the game?", "Congratulation !\n\n\nYou've got all the heroes.", "\n\nNeed to use 30 Gems\n\n\nfor new Hero.", "Network Error !\n\nPlease check your network connection.","If quit the game, you lose." },
		{ "\n\nNot enough Gem !\n\n\nYou need more Gem.", "Save me !" , "Play again.", "Do you want to quit the game?", "Congratulation !\n\n\nYou've got all the heroes.", "\n\nNeed to use 30 Gems\n\n\nfor new Hero.", "Network Error !\n\nPlease check your network connection.","If quit the game, you lose."} };
	
	public static string[] INAPP_TITLE = {"In-App Purchase", "상품 구매", "In-App Purchase", "In-App Purchase"};
	
	public static string[] SKILL_TITLE = {"Magic Upgrade", "스킬 업그레이드", "Magic Upgrade", "Magic Upgrade"};
	/// <summary>
	/// Columns 0 to 3 name the four skills, 4 and 5 wrap a hero count, and 6 is the seconds unit.
	/// </summary>
	public static string[,] SKILL_DESCRIPTION = { { "Shield", "Speed", "Hint", "Giant", "Unlock ", " heroes !", "sec" },
		{ "쉴드", "스피드", "힌트", "자이언트", "히어로 ", " 명을 모으세요 !", "초" },
		{ "Shield", "Speed", "Hint", "Giant", "Unlock ", " heroes !", "sec" },
		{ "Shield", "Speed", "Hint", "Giant", "Unlock ", " heroes !", "sec" } };

	public static string[] GAME_PLAY_TITLE = { "Play Mode", "플레이 모드", "Play Mode", "Play Mode" };
	/// <summary>
	/// Column 3 holds the same short label in every row.
	/// </summary>
	public static string[,] GAME_PLAY_DESCRIPTION = {{ "Single", "VS World", "VS Friend", "VS" }, {"혼자하기", "월드 대전", "친구 대전", "VS"},
		{"Single", "VS World", "VS Friend", "VS"}, {"Single", "VS World", "VS Friend", "VS"}};
	/// <summary>
	/// Columns 0 to 2 are result headlines, 3 and 4 short win and lose labels.
	/// </summary>
	public static string[,] GAME_OVER_TITLE = { { "Level Clear !", "You Win !", "You Lose !", "Win", "Lose" }, { "탈출 성공 !", "승리 !", "패배 !", "승리", "패배" },
		{ "Level Clear !", "You Win !", "You Lose !", "Win", "Lose" }, { "Level Clear !", "You Win !", "You Lose !", "Win", "Lose" } };
	public static string[,] GAME_OVER_DESCRIPTION = { { "Earned", "Total", "Time Record", "New Record" }, { "획득", "합계", "기록", "새로운 기록" },
		{ "Earned", "Total", "Time Record", "New Record" }, { "Earned", "Total", "Time Record", "New Record" } };
	public static string[,] SNS_REVIEW_TITLE = { { "Share through SNS", "Review and Rating" }, { "SNS 소식 공유", "리뷰 와 평점" },
		{ "Share through SNS", "Review and Rating" }, { "Share through SNS", "Review and Rating" } };
	/// <summary>
	/// Only row 1 states a reward amount, 30,000, inside column 1's text.
	/// </summary>
	public static string[,] SNS_REVIEW_DESCRIPTION = { { "Share news about this game\n\nand obtain reward.", "Are you enjoying Maze Craft?\n\nLeave review/stars\n\nfor the game and obtain Gold reward.", "Posting failed"  },
		{"SNS로 공유하고\n\n보상을 받으세요.", "메이즈 크래프트를 재밌게 플레이하고 계십니까?\n\n리뷰와 평점을 남겨주시면\n\n30,000 골드를 보상받으실 수 있습니다.", "포스팅을 실패했습니다"},
		{ "Share news about this game\n\nand obtain reward.", "Are you enjoying Maze Craft?\n\nLeave review/stars\n\nfor the game and obtain Gold reward.", "Posting failed"  },
		{ "Share news about this game\n\nand obtain reward.", "Are you enjoying Maze Craft?\n\nLeave review/stars\n\nfor the game and obtain Gold reward.", "Posting failed"  } };
	
	public static string[] LEADER_BOARD_TITLE = {"Ranking", "랭 킹", "Ranking", "Ranking"};
	/// <summary>
	/// Header labels for rank, country, name and time record, in column order.
	/// </summary>
	public static string[,] LEADER_BOARD_DESCRIPTION = {{"Rank", "Country", "Name", "Time Record"}, {"순 위", "국 가", "이 름", "기 록"},
		{"Rank", "Country", "Name", "Time Record"}, {"Rank", "Country", "Name", "Time Record"}};
	
	public static string[] LOADING_TITLE = {"Loading ...","로딩중입니다 ...", "Loading ...", "Loading ..."};

	public static string[] SNS_POSTING_TITLE = { "Maze Craft : Mine Heroes", "메이즈크래프트:마인히어로즈", "メイズクラフト : マインヒーローズ", "我的迷宫英雄" };
	/// <summary>
	/// Row 1's prefix ends in a newline, so the level name starts its own line there.
	/// </summary>
	public static string[,] SNS_POSTING_DESCRIPTION = { { "\nCongratulation !\nYou cleared ", " Maze level. And you've got New Record." },
		{ "\n축하합니다 !\n", " 맵에서 새로운 기록을 달성했습니다!"},
		{ "\nCongratulation !\nYou cleared ", " Maze level. And you've got New Record." },
		{ "\nCongratulation !\nYou cleared ", " Maze level. And you've got New Record." } };

	/// <summary>
	/// Sixteen labels per row; a rectangular array needs every row the same length, so a new label
	/// goes into all four rows. ListMap reads column 9 after multiplay prices.
	/// </summary>
	public static string[,] UI_BUTTON_DESCRIPTION = { { "SPIN", "FREE", "HEROES", "START", "PLAY", "OK", "YES", "NO"
		, "LATER", "Gold", "Gem", "(AD)", "(InApp)", "(SNS)", "(REVIEW & RATING)", "Enter text..." }, { "뽑기", "프리", "히어로", "시작", "플레이", "확인"
		, "예", "아니오", "다음에", "골드", "젬", "(광고)", "(구매)", "(SNS)", "(리뷰 와 평점)", "입력하세요..." },
		{ "SPIN", "FREE", "HEROES", "START", "PLAY", "OK", "YES", "NO"
		, "LATER", "Gold", "Gem", "(AD)", "(InApp)", "(SNS)", "(REVIEW & RATING)", "Enter text..." },
		{ "SPIN", "FREE", "HEROES", "START", "PLAY", "OK", "YES", "NO"
		, "LATER", "Gold", "Gem", "(AD)", "(InApp)", "(SNS)", "(REVIEW & RATING)", "Enter text..." }};

	/// <summary>
	/// Five connection states per row, the last being the cancel label.
	/// </summary>
	public static string[,] CONNECT_SERVER_DESCRIPTION = { { "Wating", "Connecting", "Server is full", "Please try again", "Cancel" }, { "기다리는 중", "연결 중", "서버가 꽉 찼습니다.", "다시 연결해 주십시오.", "취소" },
		{ "Wating", "Connecting", "Server is full", "Please try again", "Cancel" }, { "Wating", "Connecting", "Server is full", "Please try again", "Cancel" } };



	/// <summary>
	/// Any device language other than the three checked falls back to row 0.
	/// </summary>
	public static void SetLanguage()
	{
		SystemLanguage systemLanguage = Application.systemLanguage;
		
		if(systemLanguage == SystemLanguage.Korean)
		{
			LocalizedString.LANGUAGE = 1;
		}
		else if(systemLanguage == SystemLanguage.Japanese)
		{
			LocalizedString.LANGUAGE = 2;
		}
		else if(systemLanguage == SystemLanguage.Chinese)
		{
			LocalizedString.LANGUAGE = 3;
		}
		else
		{
			LocalizedString.LANGUAGE = 0;
		}
	}
}
