using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// Reads the server notice, the ad rewards and the single-map rankings from Parse, and sends new
/// best clear times. The rank list keeps five rows per map, so map n owns rows n*5 to n*5+4; a
/// map with fewer than five times has null rows.
/// </summary>
public class ParseManagerClass : MonoBehaviour {
	const int SINGLE_MAP_COUNT = 14;
	const int RANK_COUNT = 5;

	List<ParseObject> localDataList;
	Main main;

	void Start() {
		main = GameObject.Find("GameMain").GetComponent<Main>();
		StartCoroutine(getStartData());
	}

	/// <summary>
	/// A failed request is skipped, so the title keeps its notice button and the ads pay nothing.
	/// </summary>
	IEnumerator getStartData() {
		Task<IEnumerable<ParseObject>> noticeTask = new ParseQuery<ParseObject>("Notice").Limit(1).FindAsync();
		Task<ParseConfig> configTask = ParseConfig.GetAsync();
		while(!noticeTask.IsCompleted || !configTask.IsCompleted) {
			yield return null;
		}

		if(!noticeTask.IsFaulted) {
			foreach(ParseObject notice in noticeTask.Result) {
				main._titleScene.parseNoticeCheck(notice.Get<string>("contents"), notice.Get<string>("version"));
			}
		}
		if(!configTask.IsFaulted) {
			main._mainScene.SetADReward(configTask.Result.Get<int>("adGold").ToString(), configTask.Result.Get<int>("adGem").ToString());
		}
	}

	/// <summary>
	/// Fetches the five lowest clear times of every single map. The list stays null when any map
	/// fails to load.
	/// </summary>
	public IEnumerator getParseRankData() {
		localDataList = null;
		Task<IEnumerable<ParseObject>>[] tasks = new Task<IEnumerable<ParseObject>>[SINGLE_MAP_COUNT];
		for(int i=0; i<SINGLE_MAP_COUNT; i++) {
			tasks[i] = new ParseQuery<ParseObject>("SingleRank").WhereEqualTo("mapIndex", i).OrderBy("clearTime").Limit(RANK_COUNT).FindAsync();
		}
		Task allTask = Task.WhenAll(tasks);
		while(!allTask.IsCompleted) {
			yield return null;
		}
		if(allTask.IsFaulted) {
			yield break;
		}

		List<ParseObject> list = new List<ParseObject>();
		for(int i=0; i<SINGLE_MAP_COUNT; i++) {
			List<ParseObject> ranks = new List<ParseObject>(tasks[i].Result);
			for(int j=0; j<RANK_COUNT; j++) {
				list.Add(j < ranks.Count ? ranks[j] : null);
			}
		}
		localDataList = list;
	}

	public List<ParseObject> getLocalDataList() {
		return localDataList;
	}

	public string getRankListCountryCode(int index) {
		return localDataList[index] == null ? string.Empty : localDataList[index].Get<string>("countryCode");
	}

	public string getRankListNick(int index) {
		return localDataList[index] == null ? string.Empty : localDataList[index].Get<string>("nick");
	}

	public float getRankListClearTime(int index) {
		return localDataList[index] == null ? 0f : localDataList[index].Get<float>("clearTime");
	}

	/// <summary>
	/// Saves the clear time of the current single map with the player's nickname and country code.
	/// The cached rank list is dropped once the save is done, so the next ranking read includes it.
	/// </summary>
	public void SendDataToParse(float clearTime) {
		ParseObject rankData = new ParseObject("SingleRank");
		rankData["mapIndex"] = GameData.instance.SingleMapIndex;
		rankData["nick"] = PlayerData.instance.MyProfileName;
		rankData["countryCode"] = PlayerData.instance.MyCountryCode;
		rankData["clearTime"] = clearTime;
		StartCoroutine(saveRankData(rankData.SaveAsync()));
	}

	IEnumerator saveRankData(Task task) {
		while(!task.IsCompleted) {
			yield return null;
		}
		localDataList = null;
	}

	public bool IsConnectNetwork() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
