/*
 * Plays one-shot voice and effect clips through a single AudioSource on an object that survives
 * scene loads, and triggers delayed handset vibration. Awake registers the static Instance and
 * reads the mute and vibrate flags from PlayerPrefs. PlaySounds picks a "Man" or "Woman" clip
 * folder from the seated player's sex. PlayRoundSound turns a round number into a clip name and
 * passes it to PlaySounds, while PlayEffectSound loads from the Music folder. Each call loads its
 * clip by Resources path.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 音效播放管理
/// </summary>
public class AudioSourceManager : MonoBehaviour
{
	public static AudioSourceManager Instance;
	private AudioSource audio;
	private AudioClip tempClip;
	private bool isVibrate = true;

    public bool IsVibrate
    {
        get
        {
            return isVibrate;
        }

        set
        {
            isVibrate = value;
        }
    }

	void Awake()
	{
		Instance = this;
		MonoBehaviour.DontDestroyOnLoad(gameObject);
		audio = GetComponent<AudioSource>();
        // A stored SoundEffectVolume of exactly 1 mutes; a missing key reads as 0, so sound starts
        // unmuted.
        audio.mute = (PlayerPrefs.GetFloat("SoundEffectVolume") == 1);
        // Vibration is on when Vibrate is stored as 0 or is missing (which reads as 0); any other
        // value turns it off.
        isVibrate = (PlayerPrefs.GetFloat("Vibrate") == 0);
    }

    /// <summary>
    /// 震动
    /// </summary>
    /// <param name="delay">延迟时间</param>
    public void ControlVibrate(float delay)
    {
        if (isVibrate == false)
        {
            return;
        }
        // The coroutine waits delay seconds and then vibrates only on Android; on other platforms
        // it just waits.
        StartCoroutine(Vibrate(delay));
    }

    IEnumerator Vibrate(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (Application.platform == RuntimePlatform.Android)
        {
            Handheld.Vibrate();
        }
    }


	public void PlaySounds(string soundsName,int clientId = 0)
	{
		// The male voice is the fallback when the room list is empty or the seat has no player
		// record, e.g. clientId 0 with no matching seat gives Sounds/Man/<name>.
		string sex = "Man";
		if(PlayerData.Instance.PlayerInfoInRoom.Count > 0)
		{
			if(PlayerData.Instance.GetPlayerInfoBySeateid(clientId)!=null)
			{
				int iSex = PlayerData.Instance.GetPlayerInfoBySeateid(clientId).sex;
				if(iSex == (int)Common.PlaySex.Man)
				{
					sex = "Man";
				}
				else
				{
					sex = "Woman";
				}
			}
		}
		// Every '?' is removed from the name before the Resources path is built, e.g. "Raise?"
		// becomes "Raise".
		if(soundsName.IndexOf('?') != -1)
		{
			soundsName = soundsName.Replace("?",string.Empty);
		}
		tempClip =Resources.Load("Sounds/" + sex + '/' + soundsName) as AudioClip;
		audio.PlayOneShot(tempClip);
	}

	public void PlayRoundSound(int round,int clientId = 0)
	{
		// Any round of 8 or less maps to "Round<n>". A higher round plays only if it equals
		// Common.maxRounds, e.g. with maxRounds at 20, round 20 plays "Final round" and rounds 9
		// to 19 play nothing.
		if(round <= 8)
		{
			Debug.Log("播放轮数音效："+round);
			string roundStr = "Round" + round;
			PlaySounds(roundStr,clientId);
		}
		else if(Common.maxRounds == round)
		{
			Debug.Log("播放最后一轮音效："+round);
			PlaySounds("Final round",clientId);
		}
	}

	public void PlayEffectSound(string soundsName)
	{
		// Effect clips ignore seat and sex and always come from Sounds/Music.
		tempClip = Resources.Load("Sounds/Music/" + soundsName) as AudioClip;
		audio.PlayOneShot(tempClip);
	}

	void Update()
	{

	}
}
