/*
 * One private-room list row that shows a room and opens the join dialog for it when clicked.
 */
using UnityEngine;

public class RoomItem : MonoBehaviour
{


    UILabel roomid;
    UILabel roomname;
    UILabel boontAmount;
    UILabel number;
    int roomidTrue;
    void Awake()
    {
        roomid = transform.Find("RoomID").GetComponent<UILabel>();
        roomname = transform.Find("RoomName").GetComponent<UILabel>();
        boontAmount = transform.Find("BoontAmount").GetComponent<UILabel>();
        number = transform.Find("Numbers").GetComponent<UILabel>();

        UIEventListener.Get(gameObject).onClick += ItemClick;
    }

    public void SetItem(PrivateRoom data)
    {
        roomname.text = data.roomname;
        boontAmount.text = data.bootamount.ToString();
        number.text = data.number.ToString();
        // The shown id is offset by 10000, so room 25 reads 10025, while roomidTrue keeps 25 for
        // the join call.
        roomid.text = (10000 + data.roomid).ToString();
        roomidTrue = data.roomid;
    }

    void ItemClick(GameObject go)
    {
        // The boot amount is parsed back from the label text, so that text must stay a plain
        // integer that int.Parse accepts.
        CreatOrJoinRoomPanel.instance.OpenJoinRoom(roomidTrue.ToString(),roomname.text,int.Parse( boontAmount.text));
    }
    void Update()
    {

    }
}
