/*
 * Holds a background-music AudioSource that survives scene loads, and runs a once-per-second
 * countdown that drives the reward flags and the time labels. Awake registers Instance, lets the
 * app keep running in the background and mutes from the MusicVolume preference. StartTimer
 * restarts the Timer coroutine by name. Each tick decrements the remaining seconds, sets
 * Common.canGetReward and isShowAnimator when the count reaches zero, and pushes an "MM:SS" string
 * to whichever of the hall and game panels currently exist.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 背景音效播放控制
/// </summary>
public class BackGroundMusicManager : MonoBehaviour
{
	public static BackGroundMusicManager Instance;
	private AudioSource audio;
    public AudioClip[] clipBgArr;

	void Awake()
	{
		Instance = this;
		MonoBehaviour.DontDestroyOnLoad(gameObject);
		audio = GetComponent<AudioSource>();
		Application.runInBackground = true;
        // Same convention as the sound effects: a stored 1 mutes, and a missing key (0) leaves the
        // music audible.
        audio.mute = (PlayerPrefs.GetFloat("MusicVolume") == 1);
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    /// <param name="timeNum">时间间隔(分钟)</param>
    public void StartTimer(int timeNum)//timeNum为分钟
    {
        int timer = timeNum * 60;
        // Stopping by the same string name cancels a countdown already started this way, so only
        // one countdown runs.
        StopCoroutine("Timer");
        StartCoroutine("Timer", timer);
    }

    IEnumerator Timer(int timer)
    {
        int countDown = timer;
        // Runs one tick per second for timeNum*60 ticks, e.g. timeNum 2 gives 120 ticks ending at
        // "00:00". A timeNum of 0 or less gives no ticks, so the flags are never set.
        for (int i = 0; i < countDown; i++)
        {
            yield return new WaitForSeconds(1);
            timer--;
            if(timer == 0)
            {
                Common.canGetReward = true;
                Common.isShowAnimator = true;
            }
            if (HallPanel_NewPanelManager.Instance != null)
            {
                // Pads each part to two digits, e.g. 605 seconds left shows "10:05" and 65 shows
                // "01:05".
                string min = (timer / 60) >= 10 ? (timer / 60).ToString() : "0" + (timer / 60);
                string second = (timer % 60) >= 10 ? (timer % 60).ToString() : "0" + (timer % 60);
                HallPanel_NewPanelManager.Instance.ShowTime(min + ':' + second);
            }
            if(ZhaJinHuaPanelManager.Instance)
            {
                string min = (timer / 60) >= 10 ? (timer / 60).ToString() : "0" + (timer / 60);
                string second = (timer % 60) >= 10 ? (timer % 60).ToString() : "0" + (timer % 60);
                ZhaJinHuaPanelManager.Instance.ShowTime(min + ':' + second);
            }
        
        }
    }

	void Update()
	{
		
	}
}
