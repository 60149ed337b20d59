using UnityEngine;

/// <summary>
/// Plays a short coin animation and sound, then hides it after 1.5 s.
/// </summary>
public class GoldAnimationManager : MonoBehaviour {
    public static GoldAnimationManager Instance;

    GameObject goldPanel;
    mySpriteAnimation goldAnimation;

    void Awake()
    {
        Instance = this;

        goldPanel = GameObject.Find("UI Root").transform.Find("GoldAnimationPanel").gameObject;
        goldAnimation = goldPanel.transform.Find("GoldAnimation").GetComponent<mySpriteAnimation>();
    }
    public void OpenGoldAnimationPanel()
    {
        goldPanel.SetActive(true);
        goldAnimation.Play();
        AudioSourceManager.Instance.PlayEffectSound("SignIn");
        // Each call replaces the close scheduled before it, so the panel closes 1.5 s after the
        // last opening.
        CancelInvoke("CloseGoldAnimationPanel");
        Invoke("CloseGoldAnimationPanel", 1.5f);
    }

    private void CloseGoldAnimationPanel()
    {
        goldAnimation.ResetToBeginning();
        goldPanel.SetActive(false);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
