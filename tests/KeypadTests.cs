/*
 * Tests the keypads driven by the base manager alone. Presses are spaced with waits, and the tests
 * count the event and sound lines the game prints to the console.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The keypads of the stages whose manager is the base alone: a right code fires the keypad's
/// event, a wrong one resets it.
/// </summary>
public class KeypadTests : Play
{
    /// <summary>
    /// Counts whole printed lines equal to the given text. Regex.Escape makes the dots literal, and
    /// the optional \r allows for Windows line ends. For example, "event: InputSt01.okevent"
    /// matches only a line holding exactly that.
    /// </summary>
    int Count(string line)
    {
        return Regex.Matches(printed.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    /// <summary>
    /// On the door keypad, 1-5-1 gives one error and then 2-5-1 gives one ok, after which the keys'
    /// colliders are off. On the figures keypad, Times(5, …) makes five presses of 8, each followed
    /// by 0.3 s (15 frames of 0.02 s). That wrong five-digit entry gives one error, and 5-8-1-8-5
    /// gives one ok.
    /// </summary>
    [Fact]
    public void Stage01_TenKeyAndFiguresOpenAfterWrongCodesReset()
    {
        Load(1);
        scene.Play("OnUpCommon UP_Scr01_DoorTenkey\nInputSt01.OnBtn 1\nwait 0.3\nInputSt01.OnBtn 5\nwait 0.3\nInputSt01.OnBtn 1\nwait 0.3");
        Assert.Equal(1, Count("event: InputSt01.errorevent"));
        scene.Play("InputSt01.OnBtn 2\nwait 0.3\nInputSt01.OnBtn 5\nwait 0.3\nInputSt01.OnBtn 1\nwait 1.2");
        Assert.Equal(1, Count("event: InputSt01.okevent"));
        Assert.False(ColliderOn("InputSt01.btncols[0]"));

        scene.Play(Times(5, "InputFiguresSt01.OnBtn 8\nwait 0.3"));
        Assert.Equal(1, Count("event: InputFiguresSt01.errorevent"));
        scene.Play("""
            InputFiguresSt01.OnBtn 5
            wait 0.3
            InputFiguresSt01.OnBtn 8
            wait 0.3
            InputFiguresSt01.OnBtn 1
            wait 0.3
            InputFiguresSt01.OnBtn 8
            wait 0.3
            InputFiguresSt01.OnBtn 5
            wait 1.2
            """);
        Assert.Equal(1, Count("event: InputFiguresSt01.okevent"));
        // The keys stay off once the code is right.
        Assert.False(ColliderOn("InputFiguresSt01.btncols[0]"));
    }

    /// <summary>
    /// The right code, typed before the door keypad's view is open, fires nothing. Opening the view
    /// and waiting 0.6 s then fires the ok event once.
    /// </summary>
    [Fact]
    public void Stage01_RightCodeWaitsForItsKeypadScreen()
    {
        Load(1);
        scene.Play("InputSt01.OnBtn 2\nwait 0.3\nInputSt01.OnBtn 5\nwait 0.3\nInputSt01.OnBtn 1\nwait 1.2");
        Assert.Equal(0, Count("event: InputSt01.okevent"));
        scene.Play("OnUpCommon UP_Scr01_DoorTenkey\nwait 0.6");
        Assert.Equal(1, Count("event: InputSt01.okevent"));
    }

    /// <summary>
    /// On the EPT pad, key 0 with OK shows text 8 and hides the insert button. Keys 1, 3 and 4 with
    /// OK fire ok and close the text. On the key pad, 0-4 with OK plays one error sound and greys
    /// button 0.
    /// </summary>
    [Fact]
    public void Stage05_EPTAndKeyButtonsCheckOnOk()
    {
        GameManager manager = Load(5);
        scene.Play("OnUpCommon UP_Scr04_EPT\nEPTInputSt05.OnBtn 0\nEPTInputSt05.OnOkBtn");
        Assert.Equal("ステージ05セリフ 8", manager.ui.text.text);
        Assert.False(Shown("EPTInputSt05.insertbutton"));
        scene.Play("EPTInputSt05.OnBtn 1\nEPTInputSt05.OnBtn 3\nEPTInputSt05.OnBtn 4\nEPTInputSt05.OnOkBtn\nwait 0.6");
        Assert.Equal(1, Count("event: EPTInputSt05.okevent"));
        Assert.False(Shown("ui.tool.bottom.text_frame"));

        scene.Play("KeyInputSt05.OnBtn 0\nwait 0.2\nKeyInputSt05.OnBtn 4\nwait 0.2\nKeyInputSt05.OnOkBtn");
        Assert.Equal(1, Count("sound: error"));
        Assert.Equal(UnityEngine.Color.gray, scene.Find("KeyInputSt05.btns[0]").GetComponent<UnityEngine.SpriteRenderer>().color);
        // Times ends with "\n", so the following "KeyInputSt05.OnBtn 0" begins its own line. The
        // script therefore reads 1, Reset, then 0-4-4-0 and OK.
        scene.Play("wait 0.6\nKeyInputSt05.OnBtn 1\nwait 0.2\nKeyInputSt05.Reset"
            + "\nKeyInputSt05.OnBtn 0\nwait 0.2" + Times(2, "KeyInputSt05.OnBtn 4\nwait 0.2")
            + "KeyInputSt05.OnBtn 0\nwait 0.2\nKeyInputSt05.OnOkBtn");
        Assert.Equal(1, Count("event: KeyInputSt05.okevent"));
    }

    /// <summary>
    /// The wrong order 0-1-4-5 shows text 2 and turns off collider 2 until 1.2 s have passed. After
    /// that, button 0's sprite is hidden again. The order 0-4-5-1 then fires ok once and closes the
    /// text.
    /// </summary>
    [Fact]
    public void Stage07_WrongOrderShowsItsHintAndResets()
    {
        GameManager manager = Load(7);
        scene.Play("CancelInputSt07.OnBtn 0\nCancelInputSt07.OnBtn 1\nCancelInputSt07.OnBtn 4\nCancelInputSt07.OnBtn 5");
        Assert.Equal("ステージ07セリフ 2", manager.ui.text.text);
        Assert.False(ColliderOn("CancelInputSt07.btncols[2]"));
        scene.Play("wait 1.2");
        Assert.True(ColliderOn("CancelInputSt07.btncols[2]"));
        Assert.False(scene.Find("CancelInputSt07.btns[0]").GetComponent<UnityEngine.SpriteRenderer>().enabled);

        scene.Play("CancelInputSt07.OnBtn 0\nCancelInputSt07.OnBtn 4\nCancelInputSt07.OnBtn 5\nCancelInputSt07.OnBtn 1");
        Assert.Equal(1, Count("event: CancelInputSt07.okevent"));
        Assert.False(Shown("ui.tool.bottom.text_frame"));
    }
}
