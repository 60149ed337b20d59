/// <summary>
/// 连续签到一天的奖励（C2GGetSignInfo）
/// </summary>
public class SignInfo
{
    public int iDay;
    public int Gold;
}
