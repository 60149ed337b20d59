using UnityEngine;
using Xunit;

public class AccountTests : Play
{
    [Fact]
    public void J1_StartShowsProgressThenLogin()
    {
        EnginePlayer.Start("StartScene");
        Assert.Equal("[b]0%[-]", Text("UI Root/StartPanel/LoadingSlider/Label"));
        Until(() => Text("UI Root/StartPanel/LoadingSlider/Label") == "[b]50%[-]");
        Until(() => Scene == "LoginScene");
        Assert.True(Shown("UI Root/LoginPanel/Login_Guest"));
    }

    [Fact]
    public void J3_GuestLoginShowsNameAndChips()
    {
        Lobby();
        Assert.Equal("Guest10001", Text("UI Root/HallPanel_New/UserInfo/UserName"));
        Assert.Equal("21,000", Text("UI Root/HallPanel_New/UserInfo/ChipsCount"));
    }
}
