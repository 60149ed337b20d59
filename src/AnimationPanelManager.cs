/*
 * Plays one of six one-shot sprite animations at a given local position. PlayAnimationControl maps
 * an AnimType to its child object and a fixed duration. The PlayAnimation coroutine shows that
 * object, plays it, waits that long, then hides and rewinds it. The playing flag is shared by both
 * methods, so a request made while an animation runs is dropped, not queued.
 */
using UnityEngine;
using System.Collections;

public class AnimationPanelManager : MonoBehaviour {
    public static AnimationPanelManager Instance;

    GameObject panel;    //动画总面板
    GameObject eggAnim;  //彩蛋
    GameObject fzAnim;   //肥仔
    GameObject hcAnim;   //皇冠
    GameObject pbAnim;   //炮弹
    GameObject roseAnim; //玫瑰
    GameObject xhsAnim;  //小红书

    //动画组件
    UISpriteAnimation anim;

    //动画时间
    float timer;
    //动画正在播放
    bool playing;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        panel = GameObject.Find("UI Root").transform.FindChild("AnimationPanel").gameObject;
        panel.SetActive(true);
        eggAnim = panel.transform.FindChild("EggAnimation").gameObject;
        fzAnim = panel.transform.FindChild("FzAnimation").gameObject;
        hcAnim = panel.transform.FindChild("HcAnimation").gameObject;
        pbAnim = panel.transform.FindChild("PbAnimation").gameObject;
        roseAnim = panel.transform.FindChild("RoseAnimation").gameObject;
        xhsAnim = panel.transform.FindChild("XhsAnimation").gameObject;
    }

    public void PlayAnimationControl(AnimType animType, Vector3 pos)
    {
        // While one animation is still running, any new request returns at once, so at most one
        // plays at a time.
        if (playing) return;
        GameObject anim;
        switch(animType)
        {
            case AnimType.eggAnim:
                anim = eggAnim;
                // Each timer is the number of seconds the object stays visible before
                // PlayAnimation hides it; for example, hcAnim stays up 3.0 seconds.
                timer = 2.0f;
                break;
            case AnimType.fzAnim:
                anim = fzAnim;
                timer = 2.1f;
                break;
            case AnimType.hcAnim:
                anim = hcAnim;
                timer = 3.0f;
                break;
            case AnimType.pbAnim:
                anim = pbAnim;
                timer = 2.4f;
                break;
            case AnimType.roseAnim:
                anim = roseAnim;
                timer = 2.2f;
                break;
            case AnimType.xhsAnim:
                anim = xhsAnim;
                timer = 2.4f;
                break;
            // An unknown type returns before the coroutine starts, so playing stays false.
            default:
                return;
        }
        StartCoroutine(PlayAnimation(anim,pos,timer));
    }

    IEnumerator PlayAnimation(GameObject go, Vector3 pos,float timer)
    {
        playing = true;
        go.transform.localPosition = pos;
        go.SetActive(true);
        anim = go.GetComponent<UISpriteAnimation>();
        anim.Play();
        yield return new WaitForSeconds(timer);
        go.SetActive(false);
        // Rewinding after hiding means the next play of the same object starts from its first
        // frame.
        anim.ResetToBeginning();
        playing = false;
    }

    // Update is called once per frame
    void Update () {
        // Releasing the A key plays hcAnim at local position (-500, 50, 0).
        if (Input.GetKeyUp(KeyCode.A))
        {
            PlayAnimationControl(AnimType.hcAnim, new Vector3(-500, 50, 0));
        }
	}
}
