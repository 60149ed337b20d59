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
	private int k;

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
	
	private int max;

	private void OnDragFinished()
	{
		// A vertical offset of about 0 means the bottom of the content has reached the panel edge.
		Vector3 constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);

		//当滚动到最底部时
		if (constraint.y <= 1f) 
		{

			// k moves forward before the check, so once it passes the total count, further drags
			// never send a request.
			k += 30;

			if(k > max)
			{
				return;
			}

			RedeemPanelManager.Instance.HistoryPageNum ++;
			NetClient.Instance.SendC2SGetExchangeList(RedeemPanelManager.Instance.HistoryPageNum);
		}

		FlushRank ();
		

	}

	//添加新的item
	public void UpdateEmailListData(int maxCount)
	{
		max = maxCount;

		RedeemPanelManager.Instance.UpdateNoItemTips(false);
		
		// Each reply is added to the rows already held; drawing starts at the first row it adds, so
		// a page asked for by a second drag before this reply is drawn by its own reply.
		k = historylList.Count;
		foreach (RedeemHistory item in PlayerData.Instance.ExchangeList) 
		{
			historylList.Add (item);
		}

		// Draws at most 30 rows from index k and stops early when the list runs out.
		for (int i = k; i < k+30; i++) 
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
	
	private void FlushRank()
	{
		grid.Reposition ();
		grid.repositionNow = true;
		NGUITools.SetDirty (grid);
	}
	
	public void ClearItemList(GameObject prafab)
	{
		// Must be called, with the row prefab, before the first page arrives; it resets paging and
		// supplies the prefab that UpdateEmailListData uses.
		k = 0;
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
