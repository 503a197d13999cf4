/*
 * Loads a stage, shows the toolbars and compares their sprite edges with values derived from the
 * screen height. It then drives a short script to see which button groups show as the player
 * enters and leaves a close-up. The expected layouts differ by screen size, by a stage number of
 * -1, and by the remove_ads preference.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The toolbar's layout from the settings, and its buttons as the player moves.
/// </summary>
public class ToolbarTests : Play
{
    (float top, float bottom) Edges(string path)
    {
        // Returns the sprite's top and bottom as stored on it, so both edges compare as one tuple.
        UI2DSprite sprite = scene.Find(path).GetComponent<UI2DSprite>();
        return (sprite.top, sprite.bottom);
    }

    [Fact]
    public void Phone_BarsFollowTheSettingsAndButtonsFollowThePlayer()
    {
        GameManager manager = Load(3);
        scene.Play("TextShow 共通セリフ 10 false\nwait 0.1");
        // At height 1334 the top bar spans 1290 to 1198, 92 tall and 44 below the screen top. The
        // bottom bar spans 114 to 34. The text frame starts at the bottom bar's top edge, 114, and
        // rises to 248.
        Assert.Equal((1334 - 44, 1334 - 92 - 44), Edges("ui.tool.top.obj"));
        Assert.Equal((80 + 34, 34), Edges("ui.tool.bottom.obj"));
        Assert.Equal((214 + 34, 80 + 34), Edges("ui.tool.bottom.text_frame"));
        Assert.True(manager.ui.tool.topcover.enabled);

        scene.Play("TextClose\nLocationMove 05");
        // Stage 3 and location 05 give the label 3-5.
        Assert.Equal("3-5", manager.ui.tool.top.location_label.text);
        Assert.True(Shown("ui.tool.move.obj"));
        Assert.True(Shown("ui.tool.move.btn_center"));
        Assert.False(Shown("ui.tool.move.btn_left"));
        scene.Play("OnUpCommon UP_Scr05_TenKey_St03");
        Assert.False(Shown("ui.tool.move.obj"));
        Assert.True(Shown("ui.tool.action.btn_close"));
        scene.Play("BackBtnAction");
        Assert.True(Shown("ui.tool.move.obj"));
        Assert.False(Shown("ui.tool.action.obj"));
    }

    [Fact]
    public void TabletAndStartScreen_HaveTheirOwnBottoms()
    {
        Screen.SetResolution(1536, 2048, true);
        Load(3);
        scene.Play("TextShow 共通セリフ 10 false\nwait 0.1");
        // At height 2048 the top bar sits flush with the screen top, and the bottom bar is lifted
        // 20 instead of 34.
        Assert.Equal((2048, 2048 - 92), Edges("ui.tool.top.obj"));
        Assert.Equal((80 + 20, 20), Edges("ui.tool.bottom.obj"));
        Assert.Equal((214 + 20, 80 + 20), Edges("ui.tool.bottom.text_frame"));

        Screen.SetResolution(750, 1334, true);
        // The stage number is set to -1 before Init runs. The bottom bar then spans 180 to 0 with
        // no lift.
        GameEngine.stage_num = -1;
        scene.Play("UI_Toolbar.Init");
        scene.Find("ui.tool.top.obj").SetActive(true);
        scene.Find("ui.tool.bottom.obj").SetActive(true);
        scene.Play("wait 0.1");
        Assert.Equal((1334, 1334 - 92), Edges("ui.tool.top.obj"));
        Assert.Equal((180, 0), Edges("ui.tool.bottom.obj"));
    }

    [Fact]
    public void RemoveAdsLayout_ReplacesTheSettingsOncePurchased()
    {
        // The preference is written before Load. The bars then span 1314 to 1222 and 130 to 50,
        // and both covers are off.
        PlayerPrefs.SetInt("remove_ads", 1);
        GameManager manager = Load(3);
        Assert.Equal((1334 - 20, 1334 - 112), Edges("ui.tool.top.obj"));
        Assert.Equal((130, 50), Edges("ui.tool.bottom.obj"));
        Assert.False(manager.ui.tool.topcover.enabled);
        Assert.False(manager.ui.tool.btmcover.enabled);
    }
}
