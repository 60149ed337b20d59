/*
 * Shows a startup loading panel and loads the next scene in the background while a percentage bar
 * counts up. Awake caches the panel's widgets, sets the bar to zero and loads the language
 * strings. StartLoading runs the LoadScene coroutine, which holds scene activation until the bar
 * reaches 100%.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class StartSceneManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one kept here.
    /// </summary>
    public static StartSceneManager Instance;

    private GameObject loadingPanel;
    private GameObject loadingBar;
    private GameObject loadingLabel;
    private GameObject tipsBackground;
    private UILabel tipsLabel;

    private string nextSceneName = "LoginScene";

    AsyncOperation async;
    float progress = 0;


    void Awake()
    {
        Instance = this;
        loadingPanel = GameObject.Find("UI Root").transform.FindChild("StartPanel").gameObject;
        loadingBar = loadingPanel.transform.FindChild("LoadingSlider").gameObject;
        loadingLabel = loadingBar.transform.FindChild("Label").gameObject;
        // progress is still 0 here, so the bar starts empty and the label reads 0%.
        loadingBar.GetComponent<UISlider>().value = progress;
        loadingLabel.GetComponent<UILabel>().text = "[b]" + progress + "%[-]";
        tipsBackground = loadingPanel.transform.FindChild("Texture").gameObject;
        tipsBackground.SetActive(false);
        tipsLabel = loadingPanel.transform.FindChild("TipsLabel").GetComponent<UILabel>();
        tipsLabel.gameObject.SetActive(false);

        LanguageData.Instance.AddLanguageStingToDictionary();
        //default language for now
        LanguageData.Instance.ChangeLanguage(LanguageType.English);

    }

    // Use this for initialization
    void Start()
    {
        if (nextSceneName == "Main")
        {
            nextSceneName = "MainScene";
        }
    }

    public void UpdateShowTips(string content, bool istrue)
    {
        // The content is always applied; if both objects already match the requested state,
        // nothing else changes.
        tipsLabel.text = content;
        // The content is set before this check, so new text still appears on the early return.
        if (tipsBackground.activeSelf == istrue && tipsLabel.gameObject.activeSelf == istrue)
        {
            return;
        }
        tipsBackground.SetActive(istrue);
        tipsLabel.gameObject.SetActive(istrue);
    }

    private void SetProgress(int progress)
    {
        // The slider takes 0 to 1, so a progress of 45 becomes 0.45.
        loadingBar.GetComponent<UISlider>().value = progress * 0.01f;
        loadingLabel.GetComponent<UILabel>().text = "[b]" + progress + "%[-]";
    }

    public void StartLoading()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene(float startPercent = 0)
    {
        int startProgress = (int)(startPercent * 100);
        int displayProgress = startProgress;
        int toProgress = startProgress;

        yield return new WaitForEndOfFrame();

        async = SceneManager.LoadSceneAsync(nextSceneName);
        // With activation off, Unity keeps the load from finishing, and async.progress stops at
        // 0.9. This ends the loop below and lets the bar finish before the switch.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            // With startPercent 0, an async.progress of 0.5 gives 0 + 0.5 * 1 * 100 = 50.
            toProgress = startProgress + (int)(async.progress * (1 - startProgress) * 100);

            // Adds one percent per frame, so the bar animates instead of jumping.
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetProgress(displayProgress);
                yield return null;
            }

            yield return null;
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetProgress(displayProgress);
            yield return null;
        }

        // Lets the loaded scene replace this one once the bar shows 100%.
        async.allowSceneActivation = true;

    }

    void Update()
    {
    }
}
