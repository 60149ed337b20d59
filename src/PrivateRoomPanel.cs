/*
 * Drives the private room list panel: Awake finds its widgets under the UI root once, clicks
 * become network requests, and UpdatePrivateRoom redraws the list from PlayerData when it is
 * called. Paging state lives in pageNum, maxNum and the static isNext. A page request only sends
 * the page it wants; pageNum itself moves later through ADDPageNum or DELPageNum, in the direction
 * isNext records. Search sends a room number, create hands off to CreatOrJoinRoomPanel, and each
 * list row is cloned from a template item kept inside the panel.
 */
using UnityEngine;

public class PrivateRoomPanel : MonoBehaviour {

	public static PrivateRoomPanel instance;

	private GameObject privatePanel;
	private GameObject searchButton;
	private GameObject createRoomButton;
	private GameObject closeButton;
	private UIInput searchInput;
	private string roomID;
	private UIScrollView scroview;
	private UIGrid grid;

	private GameObject previousButton;
	private GameObject nextButton;
	private int pageNum;
	/// <summary>
	/// Total room count at 30 rooms per page (itemNum), so the page count is Mathf.Ceil(maxNum /
	/// 30f) and 65 rooms make 3 pages. It is public, and nothing in this class sets it beyond the
	/// zero in Awake.
	/// </summary>
	public int maxNum;
	private int itemNum = 30;
	private UILabel noRoomLabel;

	public static bool isNext = true;//用来上下页按钮判断

	private GameObject roomItemPrafab;

	void Awake () 
	{
		instance = this;
		privatePanel = GameObject.Find ("UI Root").transform.FindChild ("PrivateRoomPanel").gameObject;
		searchButton = privatePanel.transform.FindChild ("privateRoom/Search/SearchButton").gameObject;
		UIEventListener.Get (searchButton).onClick += SearchButtonOnClick;
		searchInput = privatePanel.transform.FindChild ("privateRoom/Search/Label").GetComponent<UIInput> ();
		searchInput.value = string.Empty;
		createRoomButton = privatePanel.transform.FindChild ("privateRoom/CreatRoom").gameObject;
		UIEventListener.Get (createRoomButton).onClick += CreateButtonOnClick;
		closeButton = privatePanel.transform.FindChild ("privateRoom/CloseButton").gameObject;
		UIEventListener.Get (closeButton).onClick += CloseButtonOnClick;
		scroview = privatePanel.transform.FindChild ("privateRoom/Scroll View").GetComponent<UIScrollView>();
		grid = privatePanel.transform.FindChild ("privateRoom/Scroll View/Grid").GetComponent<UIGrid>();
		previousButton = privatePanel.transform.FindChild ("privateRoom/UpButton").gameObject;
		UIEventListener.Get (previousButton).onClick += PreviousButtonOnClick;
		nextButton = privatePanel.transform.FindChild ("privateRoom/NextButton").gameObject;
		UIEventListener.Get (nextButton).onClick += NextButtonOnClick;
		noRoomLabel = privatePanel.transform.FindChild ("privateRoom/NoRoomLabel").GetComponent<UILabel>();
		// A template row kept under the panel rather than in the grid; UpdatePrivateRoom clones it
		// once for each room.
		roomItemPrafab = privatePanel.transform.FindChild ("RoomItem").gameObject;

		pageNum = 1;
		maxNum = 0;

    }

	//搜索按钮
	void SearchButtonOnClick (GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
		roomID = searchInput.value;
		int shownID;

		// Input made only of spaces counts as empty and shows the empty-input tip instead of
		// sending a search.
		if(roomID.Trim() != string.Empty)
		{
			// The room number shown to players is 10000 above the id the server uses, so 10025 is
			// sent as 25. Input that is not a whole number is a room that does not exist.
			if(int.TryParse(roomID, out shownID))
				NetClient.Instance.SendC2SFindRoom(shownID-10000);	
			else
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"],LanguageData.LanguageWorked["CREATEROOM_content_findN"],true);
		}
		else
		{
			TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"],LanguageData.LanguageWorked["CREATEROOM_content_null"],true);
		}

	}

	//关闭按钮
	void CloseButtonOnClick (GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonClose");
		ClosePrivateRoomPanel ();
	}

	//创建房间按钮
	void CreateButtonOnClick (GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
		CreatOrJoinRoomPanel.instance.OpenCreatRoom ();
	}

	public void OpenPrivateRoomPanel ()
	{
		CreatOrJoinRoomPanel.instance.ClearInput ();
		privatePanel.SetActive (true);

		pageNum = 1;
		// Each open starts again from page 1, whatever page was showing at close; the reply
		// leaves the page number at 1.
		isNext = false;
		NetClient.Instance.SendC2SGetAllPwdRoom(pageNum);
	}

	public void ClosePrivateRoomPanel()
	{
		searchInput.value = string.Empty;
		pageNum = 1;
		privatePanel.SetActive (false);
	}

	//更新思密房间列表
	public void UpdatePrivateRoom()
	{
		noRoomLabel.gameObject.SetActive (false);

		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// runs and every old row is reached.
		if (grid.transform.childCount > 0) 
		{
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				DestroyObject(grid.transform.GetChild(i).gameObject);
			}
		}

		int max =  PlayerData.Instance.PrivateRoomInfoList.Count;
		
		// With no rooms the label is shown and the old rows are already on their way out, so the
		// grid is left empty.
		if (max < 1) 
		{
			noRoomLabel.gameObject.SetActive (true);
			return;
		}

		scroview.ResetPosition();

		for (int i = 0; i < max; i++) 
		{
			GameObject roomItem = NGUITools.AddChild(grid.gameObject,roomItemPrafab);
			roomItem.name = "RoomItem_"+i;
			roomItem.transform.localScale = Vector3.one;
			roomItem.transform.GetComponent<RoomItem>().SetItem(PlayerData.Instance.PrivateRoomInfoList[i]);

		}

		// repositionNow lays the new rows out on the grid's next update, and ResetPosition moves
		// the scroll view back to its start.
		grid.repositionNow = true;
		scroview.ResetPosition();

	}

	//上一页
	private void PreviousButtonOnClick(GameObject go)
	{
		Debug.Log ("点击上一页");
		// On page 1 the click does nothing.
		if (pageNum > 1) 
		{
			isNext = false;
			// The page wanted is sent; isNext tells the reply handler which way to move pageNum.
			NetClient.Instance.SendC2SGetAllPwdRoom (pageNum - 1);		
		}
    }

	//下一页
	private void NextButtonOnClick(GameObject go)
	{		
		// Asks for another page only when a total is known and the current page is before the
		// last. With maxNum 65 the last page is 3, so a click on page 3 sends nothing.
		if(maxNum > 0 && pageNum < Mathf.Ceil(maxNum/(float)itemNum))
		{
			isNext = true;
			NetClient.Instance.SendC2SGetAllPwdRoom(pageNum + 1);		
		}		
	}

	//下一页
	public void ADDPageNum()
	{
		// Stops at the last page, so with 65 rooms pageNum never passes 3.
		if ( pageNum == Mathf.Ceil (maxNum / (float)itemNum))
		{
			return;	
		}
		pageNum++;
	}
	
	//上一页
	public void DELPageNum()
	{
		// Keeps pageNum at 1 or above.
		if (pageNum == 1) 
		{
			return;	
		}
		pageNum--;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
