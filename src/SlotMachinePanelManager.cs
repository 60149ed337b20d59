/*
 * Drives a slot-style lamp: a marker (turnCenter) runs around a loop of position points. Awake
 * finds the panel's children under the UI root and wires the back and start buttons. A start click
 * plays a sound, launches the spin coroutine with startIndex, endIndex and turnNum, and disables
 * the start button's collider; the coroutine turns that collider back on only once the marker
 * settles on the end point. The back button hides the panel, and showing it refreshes the chip and
 * coupon labels from PlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotMachinePanelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to whichever instance woke last.
    /// </summary>
    public static SlotMachinePanelManager Instance;
    GameObject slotMachinePanel;
    GameObject backButton;
    GameObject startButton;
    GameObject turnCenter;
    Transform[] posArr;
    /// <summary>
    /// Index into posArr where each spin starts; StartButtonClick passes it as is and nothing in
    /// this class changes it.
    /// </summary>
    public int startIndex = 1;
    public int endIndex = 0;
    UILabel chipsLabel;
    UILabel redeemLabel;

    /// <summary>
    /// Extra laps for a spin; 1 or less adds none beyond the fixed runs in PlaySlotsAnimation.
    /// </summary>
    public int turnNum = 0;
    void Awake()
    {
        Instance = this;
        slotMachinePanel = GameObject.Find("UI Root").transform.FindChild("SlotMachinePanel").gameObject;
        backButton = slotMachinePanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += BackButtonClick;

        startButton = slotMachinePanel.transform.FindChild("StartButton").gameObject;
        UIEventListener.Get(startButton).onClick += StartButtonClick;

        turnCenter = slotMachinePanel.transform.FindChild("TurnCenter").gameObject;
        chipsLabel = slotMachinePanel.transform.FindChild("ChipsLabel").GetComponent<UILabel>();
        redeemLabel = slotMachinePanel.transform.FindChild("RedeemLabel").GetComponent<UILabel>();
        // GetComponentsInChildren includes PositionBox's own Transform at index 0, so the marker
        // points start at index 1. The coroutine reads indices up to 19, so PositionBox needs at
        // least 19 descendants; passing true counts inactive ones too.
        posArr = slotMachinePanel.transform.FindChild("PositionBox").GetComponentsInChildren<Transform>(true);
    }

    void PlaySlots(int start,int end,int turnNum)
    {
        // 播放转动音效
        AudioSourceManager.Instance.PlayEffectSound("Slots_Rolling");
        StartCoroutine(PlaySlotsAnimation(start,end,turnNum));
    }
    /// <summary>
    /// Corners 1, 8, 12 and 19 split the loop into four segments: 2–8, 9–12, 13–19, and a last one
    /// for 1 or anything outside 2–19. Each segment ends at its corner. TweenPosition.Begin moves
    /// in a straight line, so the marker hops from corner to corner. Each wait equals its tween's
    /// duration, so every tween starts where the previous one ended.
    /// </summary>
    IEnumerator PlaySlotsAnimation(int start,int end,int turnNum)
    {
        yield return new WaitForSeconds(0.1f);
        float time = 2;
        // Snaps to the start point without a tween, so every spin begins there whatever the last
        // one ended on.
        turnCenter.transform.localPosition = posArr[start].localPosition;
        float t;
        // The opening run goes from the start segment's corner on to corner 1. t is always 1.5, so
        // time - t is 0.5. E.g. start 10 goes to 12 (1.5s), 19 (0.5s), then 1 (0.3s).
        if (start > 1 && start <= 8)
        {
            t = 1.5f;
            TweenPosition.Begin(turnCenter, t, posArr[8].localPosition);
            yield return new WaitForSeconds(t);

            TweenPosition.Begin(turnCenter, time - t, posArr[12].localPosition);
            yield return new WaitForSeconds(time - t);

            TweenPosition.Begin(turnCenter, 0.4f, posArr[19].localPosition);
            yield return new WaitForSeconds(0.4f);

            TweenPosition.Begin(turnCenter, 0.2f, posArr[1].localPosition);
            yield return new WaitForSeconds(0.2f);
        }
        else if (start > 8 && start <= 12)
        {
            t = 1.5f;

            TweenPosition.Begin(turnCenter, t, posArr[12].localPosition);
            yield return new WaitForSeconds(t);

            TweenPosition.Begin(turnCenter, time - t, posArr[19].localPosition);
            yield return new WaitForSeconds(time - t);
            TweenPosition.Begin(turnCenter, 0.3f, posArr[1].localPosition);
            yield return new WaitForSeconds(0.3f);
        }
        else if (start > 12 && start <= 19)
        {
            t = 1.5f;
            TweenPosition.Begin(turnCenter, t, posArr[19].localPosition);
            yield return new WaitForSeconds(t);

            TweenPosition.Begin(turnCenter, time - t, posArr[1].localPosition);
            yield return new WaitForSeconds(time - t);
        }
        else
        {
            // A start of 1, or one outside 2–19, runs one full lap from point 1 back to 1.
            t = 1.5f;
            TweenPosition.Begin(turnCenter, t, posArr[1].localPosition);
            yield return new WaitForSeconds(t);

            TweenPosition.Begin(turnCenter, time - t, posArr[8].localPosition);
            yield return new WaitForSeconds(time - t);

            TweenPosition.Begin(turnCenter, 0.1f, posArr[12].localPosition);
            yield return new WaitForSeconds(0.1f);

            TweenPosition.Begin(turnCenter, 0.2f, posArr[19].localPosition);
            yield return new WaitForSeconds(0.2f);

            TweenPosition.Begin(turnCenter, 0.2f, posArr[1].localPosition);
            yield return new WaitForSeconds(0.2f);
        }
        // Each extra lap takes 0.7s. turnNum here is a copy, so the field is untouched. E.g.
        // turnNum 3 adds two laps; 0 or 1 adds none.
        while (turnNum > 1)
        {
            TweenPosition.Begin(turnCenter, 0.2f, posArr[8].localPosition);
            yield return new WaitForSeconds(0.2f);
            TweenPosition.Begin(turnCenter, 0.1f, posArr[12].localPosition);
            yield return new WaitForSeconds(0.1f);
            TweenPosition.Begin(turnCenter, 0.2f, posArr[19].localPosition);
            yield return new WaitForSeconds(0.2f);
            TweenPosition.Begin(turnCenter, 0.2f, posArr[1].localPosition);
            yield return new WaitForSeconds(0.2f);
            turnNum--;
        }
        // From corner 1 the closing run passes the corners in order, then slides to the end point
        // over t. An end on 2–8 lies just past corner 1, so it first takes one more full lap. E.g.
        // end 15 goes to 8 (0.4s), 12 (0.5s), then 15 (1.5s).
        if (end > 1 && end <= 8)
        {
            TweenPosition.Begin(turnCenter, 0.2f, posArr[8].localPosition);
            yield return new WaitForSeconds(0.2f);
            TweenPosition.Begin(turnCenter, 0.2f, posArr[12].localPosition);
            yield return new WaitForSeconds(0.2f);
            TweenPosition.Begin(turnCenter, 0.4f, posArr[19].localPosition);
            yield return new WaitForSeconds(0.4f);

            TweenPosition.Begin(turnCenter, time - t, posArr[1].localPosition);
            yield return new WaitForSeconds(time - t);

            TweenPosition.Begin(turnCenter, t, posArr[end].localPosition);
            yield return new WaitForSeconds(t);
        }
        else if (end > 8 && end <= 12)
        {
            TweenPosition.Begin(turnCenter, time - t, posArr[8].localPosition);
            yield return new WaitForSeconds(time - t);

            TweenPosition.Begin(turnCenter, t, posArr[end].localPosition);
            yield return new WaitForSeconds(t);
        }
        else if (end > 12 && end <= 19)
        {
            TweenPosition.Begin(turnCenter, 0.4f, posArr[8].localPosition);
            yield return new WaitForSeconds(0.4f);
            TweenPosition.Begin(turnCenter, time - t, posArr[12].localPosition);
            yield return new WaitForSeconds(time - t);
            
            TweenPosition.Begin(turnCenter, t, posArr[end].localPosition);
            yield return new WaitForSeconds(t);
        }
        else
        {
            TweenPosition.Begin(turnCenter, 0.4f, posArr[8].localPosition);
            yield return new WaitForSeconds(0.4f);
            TweenPosition.Begin(turnCenter, 0.2f, posArr[12].localPosition);
            yield return new WaitForSeconds(0.2f);
            TweenPosition.Begin(turnCenter, time - t, posArr[19].localPosition);
            yield return new WaitForSeconds(time - t);

            TweenPosition.Begin(turnCenter, t, posArr[end].localPosition);
            yield return new WaitForSeconds(t);
        }
        // This is the only place the collider comes back on, so the start button stays unclickable
        // for the whole spin and a second coroutine can't start alongside.
        startButton.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Returns the corner that closes index's segment, using the same ranges as the animation. E.g.
    /// 5 gives 8, 10 gives 12, 19 gives 19, and 1, 0 or 20 give 1.
    /// </summary>
    int SegmentEndCorner(int index)
    {
        if (index > 1 && index <= 8)
        {
            return 8;
        }
        else if (index > 8 && index <= 12)
        {
            return 12;
        }
        else if (index > 12 && index <= 19)
        {
            return 19;
        }
        else
        {
            return 1;
        }
    }

    void StartButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("Slots_Roll");
        PlaySlots(startIndex, endIndex,turnNum);
        // The coroutine's first step is a 0.1s wait, so this runs before the marker moves.
        startButton.GetComponent<BoxCollider>().enabled = false;
    }

    void BackButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        SlotsPanelManager(false);
    }
    void UpdateChipsCount()
    {
        chipsLabel.text = PlayerData.Instance.GoldNum.ToString();
        redeemLabel.text = PlayerData.Instance.Coupon.ToString();
    }

    public void SlotsPanelManager(bool isShow)
    {
        slotMachinePanel.SetActive(isShow);
        // Labels refresh only when shown, so they can lag behind PlayerData while the panel is
        // visible.
        if (isShow) UpdateChipsCount();
    }
    void Start()
    {
    }
}
