/*
 * Plays five stages from start to finish and then checks what the finished scene shows. Each
 * stage's commands go to Clears one per line, with the stage number and a closing name: Title for
 * most stages and Ending for stage 8. The commands mix named actions, collider taps, key presses
 * with an argument, and waits in seconds. Lines starting with # name the puzzle each block solves.
 * Repeated presses are built with Times and joined between raw string literals, so the order of
 * the concatenation is the order of play. After each run, assertions on visibility, collider state
 * or the printed log confirm that particular puzzles were solved.
 */
using Xunit;

/// <summary>
/// Each stage played from its start to its end, as a player would.
/// </summary>
public class StageTests : Play
{
    [Fact]
    public void Stage02_PlaysToItsClear()
    {
        // A raw literal keeps no newline before its closing quotes and strips the closing quotes'
        // indentation from every line, so nothing in the literals separates Times output from the
        // commands around it. The window is looked at three times, with a back step between each
        // look, before GlasstalkEvent. Here each InputSt021.OnBtn argument is the digit itself: 1,
        // 2, 3 is the wrong try and 3, 9, 5 is the code, with 0.3-second waits between presses.
        Clears(2, """
            TapBtnAction
            TapBtnAction
            TapBtnAction
            BackBtnAction
            wait 5
            TapBtnAction
            BackBtnAction
            """ + Times(4, "TapBtnAction") + """
            BackBtnAction
            wait 5
            BackBtnAction
            BackBtnAction
            # the window boy: the girl looks up, then the window three times
            tap girl_col
            OnUpCommon UP_Scr03_Glass
            tap scr03_UP_Glass_col
            BackBtnAction
            OnUpCommon UP_Scr03_Glass
            tap scr03_UP_Glass_col
            BackBtnAction
            OnUpCommon UP_Scr03_Glass
            tap scr03_UP_Glass_col
            GlasstalkEvent
            BackBtnAction
            wait 4
            """ + Times(3, "BackBtnAction") + """
            # the shelf keypad, the notebook
            OnUpCommon UP_Scr02_Shelf
            ShelfDraweeerUnder
            InputErrorShelf
            BackBtnAction
            InputClearShelf
            BackBtnAction
            ShelfDraweeerUnder
            GetBook
            BookPager
            BookPager
            BackBtnAction
            BackBtnAction
            # the number code: a wrong try, then 3-9-5
            DoorInputOrEvent
            InputSt021.OnBtn 1
            wait 0.3
            InputSt021.OnBtn 2
            wait 0.3
            InputSt021.OnBtn 3
            wait 2
            BackBtnAction
            InputSt021.OnBtn 3
            wait 0.3
            InputSt021.OnBtn 9
            wait 0.3
            InputSt021.OnBtn 5
            wait 1
            BackBtnAction
            # the figure code, with the password from the window
            DoorFiguresInputError
            wait 2
            BackBtnAction
            BackBtnAction
            LocationMove 03
            BackBtnAction
            BackBtnAction
            LookedPassward
            BackBtnAction
            DoorFiguresInputClear
            BackBtnAction
            # the door
            DoorInputOrEvent
            wait 5
            BackBtnAction
            wait 4
            """, "Title");
        // The number code was taken, after its wrong try, and its keys stay off.
        Assert.False(Shown("st02up.scr02_numbers_group"));
        // Only btncols[0] is checked, so the colliders of the other keys are not asserted.
        Assert.False(ColliderOn("InputSt021.btncols[0]"));
    }

    [Fact]
    public void Stage03_PlaysToItsClear()
    {
        // Each ItemSelect comes just before the action that uses that item. EndStartCol is tapped
        // twice, with TenKeyClear and a back step between the taps. No assertion follows, so this
        // test rests on Clears alone.
        Clears(3, """
            GetKanagu
            BackBtnAction
            BackBtnAction
            ItemSelect item_CaseParts
            ZoomUpCaceOrEvent
            SetKanag
            ZoomUpCaceOrEvent
            ZoomUpCaceOrEvent
            BackBtnAction
            BackBtnAction
            # the ruler opens the drawers
            ItemSelect item_Ruler
            Scr05ShelfDraweeerTop
            BackBtnAction
            wait 3
            Scr05ShelfDraweeerUnder
            GetKeySt03
            BackBtnAction
            BackBtnAction
            # the switchboard and the keypad
            ItemSelect item_Key_St03
            HaidenLockOpne
            HaidenLockOpne
            HaidenSwichOnOff
            EndStartCol
            TenKeyClear
            BackBtnAction
            EndStartCol
            wait 6
            TapBtnAction
            TapBtnAction
            BackBtnAction
            wait 4
            BackBtnAction
            wait 4
            """, "Title");
    }

    [Fact]
    public void Stage04_PlaysToItsClear()
    {
        // The presses per button match the code in the comment: two on button 0, none on button 1,
        // nine on button 2, two on button 3 and nine on button 4 give 2-0-9-2-9. The clock
        // close-up is opened twice: once with the driver and again with the battery.
        Clears(4, """
            GetDraiver
            BackBtnAction
            BackBtnAction
            ItemSelect item_Driver
            OnUpCommon UP_Scr02_DigitalClock
            AirControllerDisplay
            AirControllerDisplay
            AirControllerDisplay
            BackBtnAction
            ClockAction
            GetBattery
            BackBtnAction
            BackBtnAction
            # the boy through the window
            LocationMove 02
            BackBtnAction
            wait 6
            BackBtnAction
            BackBtnAction
            # the battery in the clock
            ItemSelect item_Battery
            OnUpCommon UP_Scr02_DigitalClock
            AirControllerDisplay
            BackBtnAction
            wait 6
            """ + Times(3, "BackBtnAction") + """
            # the lock 2-0-9-2-9
            ShelfLockCollider
            """ + Times(2, "LockInputSt04.OnBtn 0") + Times(9, "LockInputSt04.OnBtn 2")
                + Times(2, "LockInputSt04.OnBtn 3") + Times(9, "LockInputSt04.OnBtn 4") + """
            wait 2.5
            ShelfLockCollider
            GetCardKey
            BackBtnAction
            BackBtnAction
            # the card and the door
            ItemSelect item_Card
            MasterEndDoor
            ElectronicLock
            wait 3
            BackBtnAction
            MasterEndDoor
            wait 6
            TapBtnAction
            TapBtnAction
            BackBtnAction
            wait 4
            BackBtnAction
            wait 4
            """, "Title");
        // The cover opened before the battery went in, and the lock opened the shelf.
        PrintedBefore("sound: tap", "sound: battery");
        // A hidden lock view is the check that the shelf opened. PrintedBefore above only compares
        // the order of the two sounds in the printed log.
        Assert.False(Shown("st04up.scr07shelflock"));
    }

    [Fact]
    public void Stage06_PlaysToItsClear()
    {
        // The penlight is selected twice before the battery and then opened twice. Press counts
        // give the monitor digits: five presses each on buttons 0 and 1 and six on button 2 make
        // 5-5-6, each press followed by a 0.3-second wait. For the colours, buttons 0 to 8 are
        // pressed 1, 2, 1, 2, 3, 2, 3, 1 and 1 times. The single press on button 2 is a plain
        // string carrying its own newline. The secret file is closed with six PopUpBackBtn
        // presses, four and then two after a wait.
        Clears(6, """
            GetPenLight
            BackBtnAction
            BackBtnAction
            ItemSelect item_Penlight_01
            Stg06BoyTalk
            """ + Times(4, "BackBtnAction") + """
            GetBattery
            BackBtnAction
            BackBtnAction
            # the battery in the penlight, its red switch
            ItemSelect item_Penlight_01
            ItemSelect item_Penlight_01
            ItemSelect item_Battery
            PenlightOpenAction
            PenlightOpenAction
            wait 2
            OnPenLightRed
            BackBtnAction
            # the cable in the socket
            ItemSelect item_Penlight_02
            OnUpCommon UP_Floor_Socket
            PenLightPush
            PenLightPush
            wait 4
            BackBtnAction
            # the monitor code 5-5-6
            OnUpCommon UP_Monitor_Tenkey
            """ + Times(5, "SunInputSt06.OnBtn 0\nwait 0.3") + Times(5, "SunInputSt06.OnBtn 1\nwait 0.3")
                + Times(6, "SunInputSt06.OnBtn 2\nwait 0.3") + """
            wait 5
            # the sunflower, the seed, the blue key
            PushSunFlowerOpenButton
            wait 12
            GetSunFlowerSeed
            BackBtnAction
            BackBtnAction
            GetBlueKey
            BackBtnAction
            BackBtnAction
            # the blue shelf and its colours 1-2-1-2-3-2-3-1-1
            ItemSelect item_Key_Blue
            OnUpCommon UP_Blue_Shelf
            Scr08ShelfBlueAction
            BackBtnAction
            Scr08ShelfBlueAction
            OnZoomShelf
            BlueInputSt06.OnBtn 0
            """ + Times(2, "BlueInputSt06.OnBtn 1") + "BlueInputSt06.OnBtn 2\n" + Times(2, "BlueInputSt06.OnBtn 3")
                + Times(3, "BlueInputSt06.OnBtn 4") + Times(2, "BlueInputSt06.OnBtn 5") + Times(3, "BlueInputSt06.OnBtn 6") + """
            BlueInputSt06.OnBtn 7
            BlueInputSt06.OnBtn 8
            wait 1
            BackBtnAction
            wait 1
            # the secret file and its six popups
            OnSt06Secret
            wait 1.5
            """ + Times(4, "PopUpBackBtn") + """
            wait 4
            PopUpBackBtn
            PopUpBackBtn
            wait 5
            """, "Title");
        // The penlight opened for its battery, the monitor code opened the sunflower, the colours the shelf.
        Assert.Contains("sound: open_penlight", printed.ToString());
        // Contains on the printed text shows only that the penlight sound occurred, not when it
        // occurred. The hidden monitor collider and the shown zoomed shelf are the checks for the
        // other two puzzles.
        Assert.False(ColliderOn("st06col.monitorinput_col"));
        Assert.True(Shown("st06up.scr08_Zoom_Shelf"));
    }

    [Fact]
    public void Stage08_PlaysFromItsOpeningToTheEnding()
    {
        // Eleven back steps come first, ahead of the literal that begins with wait 3. The first
        // KeyAnswerCheck runs with no presses at all as the wrong try. Then buttons 0 to 5 are
        // pressed 3, 1, 4, 1, 5 and 9 times, giving 3-1-4-1-5-9.
        Clears(8, Times(11, "BackBtnAction") + """
            wait 3
            # the wall shelf: paper, wire, key piece
            OnUpCommon UP_Scr03_WallShelf
            WallShelfAction
            ItemSelect item_Pliers
            WallShelfAction
            GetWire
            BackBtnAction
            WallShelfAction
            GetKeyMain
            BackBtnAction
            BackBtnAction
            # the guinea pig and the box parts
            OnUpCommon UP_Scr04_Cage
            CageMorumottooo
            ItemSelect item_Seed
            SeedForMorumotto
            wait 2.5
            BackBtnAction
            ItemSelect item_Wire
            GetBoxParts
            BackBtnAction
            BackBtnAction
            # the front desk box and the second key piece
            OnUpCommon UP_Scr06_Frontdesk
            ItemSelect item_Parts
            OpenBoxScr06
            OpenBoxScr06
            GetPieceKey
            BackBtnAction
            BackBtnAction
            # the signboard: a wrong try, then 3-1-4-1-5-9
            OnUpCommon UP_Scr06_Signboard
            ItemSelect item_Main_02
            KeyAnswerCheck
            BackBtnAction
            """ + Times(3, "KeyInputSt08.OnBtn 0") + "KeyInputSt08.OnBtn 1\n" + Times(4, "KeyInputSt08.OnBtn 2")
                + "KeyInputSt08.OnBtn 3\n" + Times(5, "KeyInputSt08.OnBtn 4") + Times(9, "KeyInputSt08.OnBtn 5") + """
            KeyAnswerCheck
            wait 3
            BackBtnAction
            # the door keypad, the door
            ClearInputDoor
            BackBtnAction
            wait 3
            BackBtnAction
            wait 6
            """, "Ending");
        // The parts were fitted before the desk box opened; the key positions opened the signboard,
        // after its wrong try.
        PrintedBefore("sound: attachment", "sound: box_open");
        // The hidden cover is the only scene check for the signboard; its earlier wrong try is not
        // asserted separately.
        Assert.False(Shown("st08up.scr06_damy_cover"));
    }
}
