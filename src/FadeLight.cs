using UnityEngine;

public class FadeLight : MonoBehaviour
{
    public Light lightToDim;            

    public float maxTime = 30;                        

    float mStartTime;
    float mEndTime;
         
    void Awake()
    {
        // 시작 시간을 저장 
        mStartTime = Time.time;
        // 종료 시간을 설정합니다
        mEndTime = mStartTime + maxTime;					
    }

    void Update()
    {
        // is there a light set 라이트가 설정되어 있습니까?
        if (lightToDim)
        {
            // The reversed bounds give 1 at start, falling to 0 after maxTime and clamped there.
            // With maxTime 30, intensity is 2 at 15 seconds.
            lightToDim.intensity = Mathf.InverseLerp(mEndTime, mStartTime, Time.time) * 4;            
        }
    }
}
