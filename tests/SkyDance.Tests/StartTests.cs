/*
 * Drives a fresh start to the main menu, then a second start with the same options, checking that
 * the saved coins and the login day carry over.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_reaches_the_main_menu_and_a_second_start_finds_the_saved_progress()
    {
        Game.Options o = Play.ToMenu();
        Assert.True(GameManagerConrol.LoadComplete);
        Assert.Equal(HudController.ScreenStatus._MAINMENU, HudController.Instance.GetLastScreenStatus());
        Assert.Equal(1, SaveGame._this.dataSaveDetail._dayLogin._day);

        SaveGame._this.dataSaveDetail.currentCoin = 777;
        SaveGame._this.DataSave();
        // Reusing the first start's options, so the coin check after it rests on the save written
        // just above.
        Play.ToMenu(o);
        Assert.Equal(777, SaveGame._this.dataSaveDetail.currentCoin);
        Assert.Equal(System.DateTime.Today, SaveGame._this.dataSaveDetail._dayLogin._lastDay);
    }
}
