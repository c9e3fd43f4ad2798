using UnityEngine;

public class CountryManagerClass : MonoBehaviour { 
	/// <summary>
	/// Code "xx" loads FlagsRoundingImg/xx, so that texture must exist as the fallback flag.
	/// </summary>
	public void Init () {
		PlayerData.instance.MyCountryCode = GetCountryCode();
		PlayerData.instance.MyCountryImg = Resources.Load<Texture>("FlagsRoundingImg/" + PlayerData.instance.MyCountryCode); 
	}  



	/// <summary>
	/// 안드로이드 네이티브 함수(jar 라이브러리)를 사용하여 국가 코드를 가져오는 함수.
	/// 가져오지 못하면 "xx"를 반환한다.
	/// </summary>
	public string GetCountryCode() {
		// Any failure, including running on a platform without the Java class, yields "xx" instead
		// of throwing.
		try{
			AndroidJavaClass activityClass = new AndroidJavaClass("mibemex.module.countrycode.DirectAndroidMethod");
			string countryCode = activityClass.CallStatic <string> ("getCountryCode");
			if (string.IsNullOrEmpty (countryCode)) { // null or empty
				countryCode = "xx"; 
			}
			return countryCode;
		}catch( System.Exception ){ 
			return "xx";
		}  
	}
}
