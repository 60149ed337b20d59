using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the mail list in pages of 20, asking the server for the next page when a drag ends at the
/// bottom.
/// </summary>
public class EmailScrollViewControl : MonoBehaviour {
    public static EmailScrollViewControl Instance;

    private List<Mail> emailList = new List<Mail>();

    [HideInInspector]
    public UIScrollView scrollView;

    private UIGrid grid;

    public GameObject emailItemPrefab;

    /// <summary>
    /// Index of the first mail in the current page; it steps by 20 on each drag, is set to the
    /// first mail of each reply, and is reset to 0 by UpdateEmailList.
    /// </summary>
    private int pageStart;
    /// <summary>
    /// Total mail count reported by the server, used to stop paging once pageStart passes it.
    /// </summary>
    private int mailTotal;

    void Awake()
    {
        scrollView = GetComponent<UIScrollView>();
        grid = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
    }
    void OnEnable()
    {
        // The shown list answers, as each panel has its own.
        Instance = this;
        scrollView.onDragFinished += OnDragFinished;
    }
    void OnDisable()
    {
        scrollView.onDragFinished -= OnDragFinished;
    }

    private void OnDragFinished()
    {
        // A y offset of at most 1 means the list bottom is at or above the panel's lower edge, so
        // the user scrolled to the end.
        Vector3 offset = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);
        if (offset.y <= 1f)
        {
            pageStart = pageStart + 20;
            if (pageStart <= mailTotal)
            {
                // PageNum is bumped before the request so the reply lands as the next page; with
                // mailTotal 45, pages start at 20 and 40, and pageStart reaching 60 stops the
                // requests.
                MessagePanelManager.Instance.PageNum = MessagePanelManager.Instance.PageNum + 1;
                NetClient.Instance.SendGetMail(MessagePanelManager.Instance.PageNum, 1);
            }
            else
            {
                return;
            }
        }
        FlushGrid();
    }

    private void ShowPage()
    {
        // Builds items only for indices pageStart to pageStart+19 that exist; stopping at the
        // first missing index handles a short last page.
        for (int i = pageStart; i < pageStart + 20; i++)
        {
            if (emailList.Count >= i + 1)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, emailItemPrefab);
                MessageItem itemScript = item.GetComponent<MessageItem>();

                itemScript.messageId = emailList[i].id;
                item.transform.localScale = new Vector3(1, 1, 1);
                itemScript.InitMessageItem(emailList[i].title, emailList[i].time, emailList[i].state);
            }
            else
            {
                break;
            }
        }
        grid.repositionNow = true;
    }

    private void FlushGrid()
    {
        grid.Reposition();
        NGUITools.SetDirty(grid);
    }

    public void UpdateEmailList()
    {
        pageStart = 0;
        ClearEmailList();
    }

    /// <summary>
    /// Appends rather than replaces, so earlier pages stay in emailList and pageStart indexes into
    /// the combined list.
    /// </summary>
    public void UpdateEmailListData(List<Mail> list, int maxCount)
    {
        mailTotal = maxCount;
        Debug.Log("bbbbbbbbbbbbbbbb   " + list.Count + "ccccccccccccc    " + emailList.Count);
        // The page drawn starts at the first mail this reply adds, however far pageStart ran ahead
        // of it.
        pageStart = emailList.Count;
        foreach (Mail mail in list)
        {
            emailList.Add(mail);
        }
        ShowPage();
        // Hides the wait spinner shown for the page request once items are built.
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(false);
    }

    private void ClearEmailList()
    {
        emailList.Clear();
        if (grid.GetChildList().Count == 0)
        {
            return;
        }
        // Destroy is deferred to the end of the frame, so the child list stays the same length
        // while this loop runs.
        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            Destroy(grid.GetChildList()[i].gameObject);
        }
    }
}
