using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a waiting overlay that hides itself after five seconds unless it was hidden before then.
/// </summary>
public class WaitLoadingPanelManager : MonoBehaviour
{
    public static WaitLoadingPanelManager Instance;
    GameObject panel;
    bool isStop = false;
    void Awake()
    {
        Instance = this;
        panel = GameObject.Find("UI Root").transform.FindChild("WaitLoadingPanel").gameObject;
    }

	void Start ()
    {
        
    }
	public void IsShowWaitLoadingPanel(bool isShow)
    {
        panel.SetActive(isShow);
        if (isShow)
        {
            // Started by name so StopCoroutine by name can cancel it; showing again while a wait
            // is still running replaces that timer.
            StopCoroutine("IsLoading");
            StartCoroutine("IsLoading");
            isStop = false;
        }
        else
        {
            StopCoroutine("IsLoading");
            isStop = true;
        }
    }
    IEnumerator IsLoading()
    {
        yield return new WaitForSeconds(5f);
        // Hides only if nothing hid the overlay during the wait.
        if (!isStop && panel.activeSelf)
        {
            panel.SetActive(false);
        }
    }
	void Update () {
		
	}
}
