/*
 * Loads the scene named in Common.nextSceneName in the background. Meanwhile a slider and a
 * percentage label count up one step per frame. The scene is held back from activating until the
 * count reaches 100, so the bar always finishes before the switch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingSceneManager : MonoBehaviour {
    public static LoadingSceneManager Instance;
    private GameObject loadingPanel;
    private GameObject loadingBar;
    private GameObject loadingLabel;
    AsyncOperation async = null;
    private float progress = 0;

    void Awake()
    {
        Instance = this;
        loadingPanel = GameObject.Find("UI Root").transform.FindChild("LoadingPanel").gameObject;
        loadingBar = loadingPanel.transform.FindChild("LoadingSlider").gameObject;
        loadingLabel = loadingBar.transform.FindChild("Label").gameObject;
        loadingBar.GetComponent<UISlider>().value = progress;
        // The label starts at 0 percent, wrapped in NGUI bold markup.
        loadingLabel.GetComponent<UILabel>().text = "[b]" + progress + "%[-]";
    }
	// Use this for initialization
	void Start () {
        StartCoroutine(LoadScene());

	}

    void SetProgress(int progress)
    {
        loadingBar.GetComponent<UISlider>().value = progress * 0.01f;
        loadingLabel.GetComponent<UILabel>().text = "[b]" + progress + "%[-]";
    }

    IEnumerator LoadScene(float startPercent = 0)
    {
        int startProgress = (int)(startPercent * 100);
        int displayProgress = startProgress;
        int toProgress = startProgress;

        // Waiting to the end of the first frame lets the panel draw at 0 percent before loading
        // begins.
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(Common.nextSceneName);
        // While activation is held back, Unity's load progress stops at 0.9 until this flag is set
        // true.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            // With the default start of 0, this gives the load progress as a percent; for example,
            // 0.45 gives 45, and the label then steps toward 45 one percent per frame.
            toProgress = startProgress + (int)(async.progress * (1 - startProgress) * 100);

            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetProgress(displayProgress);
                yield return null;
            }
            yield return null;
        }


        // Loading is now done apart from activation, so the rest is counted out to 100 before the
        // scene is allowed to switch.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetProgress(displayProgress);
            yield return null;
        }
        async.allowSceneActivation = true;

    }


    // Update is called once per frame
	void Update () {
	
	}
}
