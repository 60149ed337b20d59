/// <summary>
/// 界面语言
/// </summary>
public enum LanguageType
{
    English,
    Indian          //印地语
}
