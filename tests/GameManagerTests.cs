/*
 * Checks the game manager shared by all stages. Each test calls Play.Load, which builds the stage
 * and runs two seconds of frames, then drives the stage with scene.Play scripts, one command per
 * line. The tests then read back which objects are shown, the text label, the up_screen view, the
 * item list and PlayerPrefs. Because the scene and clock are shared by the whole process, each
 * test starts from its own Load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The base every stage rests on: text, views, blockers, items, locations and the save.
/// </summary>
public class GameManagerTests : Play
{
    [Fact]
    public void Dialogue_TapWalksTheBlockAndBackClosesIt()
    {
        GameManager manager = Load(3);
        scene.Play("TextShow 共通セリフ 4 true");
        Assert.Equal("共通セリフ 4", manager.ui.text.text);
        Assert.True(Shown("ui.tool.action.btn_tap"));
        scene.Play(Times(5, "TapBtnAction"));
        Assert.Equal("共通セリフ 9", manager.ui.text.text);
        Assert.False(Shown("ui.tool.action.btn_tap"));
        Assert.True(Shown("ui.tool.action.btn_close"));
        scene.Play("BackBtnAction");
        Assert.False(Shown("ui.tool.bottom.text_frame"));
        Assert.True(Shown("ui.tool.move.obj"));

        scene.Play("TextShow 共通セリフ 4 false");
        Assert.True(Shown("ui.tool.action.btn_close"));
        scene.Play("TapBtnAction");
        Assert.False(Shown("ui.tool.bottom.text_frame"));
    }

    /// <summary>
    /// Two views are opened with a text on top of them, so Back must peel off one layer per press.
    /// The text frame goes first, then the inner view back to the switchboard, and last the view
    /// itself together with screen.blocker.
    /// </summary>
    [Fact]
    public void Back_ClosesTheTextFirstThenGoesBackThroughTheViews()
    {
        GameManager manager = Load(3);
        scene.Play("OnUpCommon UP_Scr05_Switchboard\nOnUpCommon UP_Scr05_TenKey_St03\nTextShow 共通セリフ 10 false");
        Assert.True(Shown("ui.tool.action.btn_back"));
        scene.Play("BackBtnAction");
        Assert.False(Shown("ui.tool.bottom.text_frame"));
        Assert.Equal("UP_Scr05_TenKey_St03", manager.up_screen.now_up);
        scene.Play("BackBtnAction");
        Assert.Equal("UP_Scr05_Switchboard", manager.up_screen.now_up);
        Assert.True(Shown("ui.tool.action.btn_close"));
        scene.Play("BackBtnAction");
        Assert.False(manager.up_screen.isUp);
        Assert.False(Shown("up_screen.obj"));
        Assert.False(Shown("screen.blocker"));
    }

    /// <summary>
    /// The boy is turned off first, so only a glass tap that gets through can turn it on. It stays
    /// off while screen.blocker, then UpEventStop, then up_screen.allblocker are in place, and it
    /// comes on only once the allblocker is lowered.
    /// </summary>
    [Fact]
    public void Blockers_SwallowTheTapsOfTheirLayer()
    {
        Load(2);
        GameObject boy = scene.Find("st02up.scr03_glass_boy_01");
        boy.SetActive(false);
        scene.Play("UpscreenClose true");
        scene.Find("screen.blocker").SetActive(true);
        scene.Play("tap girl_col\nOnUpCommon UP_Scr03_Glass\ntap scr03_UP_Glass_col");
        Assert.False(boy.activeSelf);

        scene.Play("UpscreenClose true\ntap girl_col\nOnUpCommon UP_Scr03_Glass\nUpEventStop true\ntap scr03_UP_Glass_col");
        Assert.False(boy.activeSelf);
        scene.Play("UpEventStop false");
        scene.Find("up_screen.allblocker").SetActive(true);
        scene.Play("tap scr03_UP_Glass_col");
        Assert.False(boy.activeSelf);
        scene.Find("up_screen.allblocker").SetActive(false);
        scene.Play("tap scr03_UP_Glass_col");
        Assert.True(boy.activeSelf);
    }

    /// <summary>
    /// The assertions show that the selected item's entry carries "_u", and that selecting it again
    /// opens its view. SetKanag without the part held only shows text 2. Once the part is held, it
    /// is removed from the list and the view closes.
    /// </summary>
    [Fact]
    public void Items_OneIsHeldAndUsingItTakesItAway()
    {
        GameManager manager = Load(3);
        scene.Play("GetKanagu\nGetMap\nUpscreenClose true\nItemSelect item_CaseParts\nItemSelect item_Map");
        Assert.Equal(new List<string> { "item_CaseParts", "item_Map_u" }, manager.item.item_state);
        scene.Play("ItemSelect item_Map");
        Assert.Equal("item_Map", manager.up_screen.now_up);

        scene.Play("UpscreenClose true\nZoomUpCaceOrEvent\nSetKanag");
        Assert.Equal("ステージ03セリフ 2", manager.ui.text.text);
        scene.Play("ItemSelect item_CaseParts\nSetKanag");
        Assert.Equal(new List<string> { "item_Map" }, manager.item.item_state);
        Assert.False(manager.up_screen.isUp);
    }

    /// <summary>
    /// The two seconds of Load have already finished the fade. Left from location 0 wraps to 10,
    /// with the label "3-10", and two rights go 10 → 0 → 1.
    /// </summary>
    [Fact]
    public void Start_FadesInAtTheFirstLocation_ThenLeftAndRightGoRound()
    {
        GameManager manager = Load(3);
        Assert.False(Shown("ui.fade.sprite"));
        Assert.True(Shown("screen.location[0]"));
        Assert.False(Shown("screen.location[1]"));
        scene.Play("LocationMove left");
        Assert.True(Shown("screen.location[10]"));
        Assert.False(Shown("screen.location[0]"));
        Assert.Equal("3-10", manager.ui.tool.top.location_label.text);
        scene.Play("LocationMove right\nLocationMove right");
        Assert.True(Shown("screen.location[1]"));
        Assert.False(Shown("screen.location[10]"));
    }

    /// <summary>
    /// Stage 2 is cleared while 8 is already saved, so the save must keep 8 rather than lower it.
    /// </summary>
    [Fact]
    public void StageSave_KeepsTheHighestClearedStage()
    {
        GameManager manager = Load(2);
        PlayerPrefs.SetInt("clear_stage", 8);
        manager.clear.StageSave();
        Assert.Equal(8, PlayerPrefs.GetInt("clear_stage", 0));
    }
}
