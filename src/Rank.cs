/// <summary>
/// 排行榜一行
/// </summary>
public class Rank
{
    public int id;
    public int rankNum;
    public string nickName;
    public long chips;
}
