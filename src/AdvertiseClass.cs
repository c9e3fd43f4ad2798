using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertiseClass : MonoBehaviour
{
    public delegate void DelegateADSResultCallback(int type);
    DelegateADSResultCallback _delegateADSCallback;

    /// <summary>
    /// Game id passed to Advertisement.Initialize on Awake.
    /// </summary>
    const string gameId = "YOUR_UNITY_ADS_GAME_ID";

    void Awake()
    {
        Advertisement.Initialize(gameId, false);
    }

    /// <summary>
    /// Only the first callback is kept; later calls are ignored.
    /// </summary>
    public void SetADSCallBack(DelegateADSResultCallback callback)
    {
        if(_delegateADSCallback == null)
        {
            _delegateADSCallback = callback;
        }
    }

    /// <summary>
    /// Shows the default placement with the game paused, and passes type back to the callback only
    /// when the ad finishes.
    /// </summary>
    public void ShowAdvertise(int type)
    {
        // Optional - Parameters is of type ShowOptions, and is used to define custom behaviour after promotion, like pausing game
        ShowOptions options = new ShowOptions();
        options.pause = true;
        options.resultCallback = result =>
        {
            // Skipped or failed ads produce no callback.
            if (result == ShowResult.Finished)
            {
                _delegateADSCallback(type);
            }
        };
        Advertisement.Show(null, options);
    }

    public bool ADSIsReady()
    {
        return Advertisement.isReady(null);
    }
}
