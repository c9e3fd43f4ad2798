/*
 * Posts the entered coupon text to url and handles the reply in a coroutine. The reply is read as
 * JSON, and its "type" field chooses a localized message for receiveDataText. An "ok" reply also
 * sends its gold and cash values, as strings, to the registered callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;

public class CouponClass : MonoBehaviour
{
    public delegate void DelegateCouponResultCallback(string val1, string val2);
    DelegateCouponResultCallback _delegateCouponCallback;

    public string url;

    WWW www;
    JsonData jsonData;

    public Text receiveDataText;
    public Text inputCouponText;

    const string COUPON_OK = "ok";
    const string COUPON_EXPIRED = "expired";

    int testNum = 0;

    /// <summary>
    /// Only the first callback is kept; later calls are ignored.
    /// </summary>
    public void SetCouponCallBack(DelegateCouponResultCallback callback)
    {
        if(_delegateCouponCallback == null)
        {
            _delegateCouponCallback = callback;
        }
    }

    public void couponVerify()
    {
        WWWForm form = new WWWForm();
        form.AddField("couponText", inputCouponText.text);

        // Each call replaces www and starts its own coroutine.
        www = new WWW(url, form);
        StartCoroutine(selectQueryRoutine(www));
    }

    IEnumerator selectQueryRoutine(WWW w)
    {
        yield return w;

        // Network errors show message 5; unknown type values show message 1.
        if (w.error == null)
        {
            jsonData = JsonMapper.ToObject(w.text);

            string type = jsonData["type"].ToString();

            if (type == COUPON_OK)
            {
                // Message reads as localized text 3, gold, text 4, then cash.
                receiveDataText.text = LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE,3] + jsonData["gold"].ToString() + LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE,4] + jsonData["cash"].ToString();
                _delegateCouponCallback(jsonData["gold"].ToString(), jsonData["cash"].ToString());
            }
            else if(type == COUPON_EXPIRED)
            {
                receiveDataText.text = LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE, 2];
            }
            else
            {
                receiveDataText.text = LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE, 1];
            }            
        }
        else
        {
            receiveDataText.text = LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE, 5];
        }
    }
}
