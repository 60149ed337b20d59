using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Coupon history list that grows 30 rows at a time; dragging to the bottom asks the server for the
/// next page.
/// </summary>
public class RedeemHistoryScrollView : MonoBehaviour
{
	public static RedeemHistoryScrollView Instance;
	public UIScrollView scrollView;
	UIGrid grid;
	GameObject historyItemPrefab;

	//记录index下标
	private int pageStart;

	List<RedeemHistory> historylList = new List<RedeemHistory>();
	
	void Awake()
	{
		Instance = this;
		scrollView = GetComponent<UIScrollView> ();
		grid = scrollView.transform.FindChild ("Grid").GetComponent<UIGrid> ();
		
	}
	
	void Start () 
	{
		
	}
	
	
	void OnEnable()
	{
		scrollView.onDragFinished += OnDragFinished;
	}
	
	void OnDisable()
	{
		scrollView.onDragFinished -= OnDragFinished;
	}
	
	private int historyTotal;

	private void OnDragFinished()
	{
		// A vertical offset of about 0 means the bottom of the content has reached the panel edge.
		Vector3 constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);

		//当滚动到最底部时
		if (constraint.y <= 1f) 
		{

			// pageStart moves forward before the check, so once it passes the total count, further
			// drags never send a request.
			pageStart += 30;

			if(pageStart > historyTotal)
			{
				return;
			}

			RedeemPanelManager.Instance.HistoryPageNum ++;
			NetClient.Instance.SendC2SGetExchangeList(RedeemPanelManager.Instance.HistoryPageNum);
		}

		FlushGrid ();
		

	}

	//添加新的item
	public void UpdateHistoryListData(int maxCount)
	{
		historyTotal = maxCount;

		RedeemPanelManager.Instance.UpdateNoItemTips(false);
		
		// Each reply is added to the rows already held; drawing starts at the first row it adds, so
		// a page asked for by a second drag before this reply is drawn by its own reply.
		pageStart = historylList.Count;
		foreach (RedeemHistory item in PlayerData.Instance.ExchangeList) 
		{
			historylList.Add (item);
		}

		// Draws at most 30 rows from index pageStart and stops early when the list runs out.
		for (int i = pageStart; i < pageStart+30; i++) 
		{
			if (historylList.Count >= i + 1) 
			{
				GameObject itemobj = NGUITools.AddChild (grid.gameObject, historyItemPrefab);
				HistoryItem item = itemobj.GetComponent<HistoryItem> ();
				
				item.UpdatItemContent (historylList [i],i);
			}
			else 
			{			
				break;			
			}
			
		}
		
		grid.repositionNow = true;
		WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(false);
	}
	
	private void FlushGrid()
	{
		grid.Reposition ();
		grid.repositionNow = true;
		NGUITools.SetDirty (grid);
	}
	
	public void ClearItemList(GameObject prafab)
	{
		// Must be called, with the row prefab, before the first page arrives; it resets paging and
		// supplies the prefab that UpdateHistoryListData uses.
		pageStart = 0;
		historylList.Clear ();

		historyItemPrefab = prafab;

		if (grid.GetChildList().Count == 0) 
		{
			return;			
		}
		
		for (int i =0; i < grid.GetChildList().Count; i++) 
		{
			UnityEngine.Object.Destroy(grid.GetChildList()[i].gameObject);
		}	
		
	}
	
	void Update () 
	{
	}

}

public class RedeemHistory
{
	public int time;
	public int type;
	public int val;
	public int coupon;

}
