using System.Reflection;
using UnityEngine;
using Xunit;

public class DesignDataTests
{
    // Loads the whole design through the stand-in's Resources, as LoadingScript does; returns the test's data folder.
    // A fresh GameDesign each time: LoadAllData on an already loaded one reads from its closed reader (GameDesign.cs:233).
    public static string LoadDesign()
    {
        string folder = Play.NewFolder();
        Engine.Init(folder);
        // Nulls the private static _this, so that the next Instance gives the fresh GameDesign the
        // comment above needs.
        typeof(GameDesign).GetField("_this", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameDesign.Instance.SetPathLoad("Design/");
        GameDesign.Instance.LoadAllData();
        return folder;
    }

    [Fact]
    public void Whole_design_loads_and_sheets_read_back()
    {
        LoadDesign();
        GameDesign d = GameDesign.Instance;
        Assert.Equal(10, d._FileSkyDance_Overall._SheetTip.totalData);
        Assert.Equal("Land in the middle of a platform for a perfect landing.", d._FileSkyDance_Overall._SheetTip._propertyDetail[0].text);
        Assert.Equal("sdn_p_2", d._FileSkyDance_Shop._SheetIAP._propertyDetail[1].Store_ID);
        var day1 = d._FileSkyDance_30DayReward._SheetDay._propertyDetail[0];
        // Day 1 is type 0 with value 500: the 500 coins the daily reward tests expect.
        Assert.Equal((1, 0, 500), (day1.day, day1.type, day1.value));
        Assert.Equal("Collector Pack", d._FilePromotion._SheetDaily_Flow._propertyDetail[6].Pack);
    }
}
