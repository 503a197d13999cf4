/*
 * Drives stage 4 on top of GameManager. Scene callbacks for the clock, the battery, the shelf
 * lock, the card reader and the book pages set progress flags and counters. BackBtnAction, which
 * runs when an up-screen is closed, reads those flags and starts the fade or dialogue coroutines
 * that move the story on. Two counters order the stage. boyeventcount sequences the boy scenes
 * around the battery. endint sequences the ending: card reader, exit door, black screen, then
 * stage clear. Each step raises these counters by one, so the exact equality checks in
 * BackBtnAction depend on every increment happening in this order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager04 : GameManager
{
    [Header("St04変数")]
    [SerializeField] St04Obj st04 = null;

    [SerializeField] St04UpObj st04up = null;
    [SerializeField] St04ColObj st04col = null;
    [SerializeField] St04TweenObj st04tween = null;

    //イベント進行
    private int boyeventcount;
    private int endint;
    private int bookpageinteger;

    private bool shelflockclear;
    private bool havebattery;
    private bool lookday;
    private bool firststay;
    private bool smileflag;
    private bool getoutboy;
    private bool farstpager;
    private bool mastarend;

    /// <summary>
    /// Waits for the base Start to finish before showing the toolbars and starting the music.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("gameplay");
    }

    protected override void StageUpdate()
    {
    }

    /// <summary>
    /// The base class handles the interaction; here only the 2D object's name is logged.
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string gimmic3d = string.Empty;
        string gimmic2d = string.Empty;
        if (obj3d != null)
        {
            gimmic3d = obj3d.name;
        }
        if (obj2d != null)
        {
            gimmic2d = obj2d.name;
            Debug.Log(gimmic2d);
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        // Fires once: the player must hold the battery (set by GetBattery), and boyeventcount is
        // 0. It raises boyeventcount to 1, and the next BackBtnAction picks that up.
        if (screen_num == 2 && havebattery && boyeventcount == 0)
        {
            boyeventcount++;
            firststay = true;
            UpEventStop(true);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 3, true);
        }
        // Hides the move toolbar on the first arrival at screen 3 after that dialogue.
        if (screen_num == 3 && firststay)
        {
            firststay = false;
            ui.tool.move.obj.SetActive(false);
        }
    }

    /// <summary>
    /// Runs at the end of FirstBatteryMove and raises boyeventcount from 2 to 3. With 3, the next
    /// back press lifts the up-event stop.
    /// </summary>
    private IEnumerator BoyAnimMoveScreen()
    {
        boyeventcount++;
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("up");
        UpscreenShow("UP_Scr03_Glass", "upscreen", false);
        ui.tool.action.obj.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        TextShow("ステージ04セリフ", 5, true);
        ui.tool.action.obj.SetActive(true);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Ending trace: ElectronicAnim raises endint 0→1. Here 1→2 allows the door. MasterEndDoor
        // and IOPMove raise it 2→4. Here 4→5, and LastFade raises it to 6. Here 6→7 starts
        // Clear_four.
        if (endint == 1)
        {
            endint++;
            ui.tool.move.obj.SetActive(true);
            ui.tool.move.btn_center.SetActive(true);
            ui.tool.top.obj.SetActive(true);
            mastarend = true;
            UpscreenClose(true);
        }
        else if (endint == 4)
        {
            endint++;
            StartCoroutine(LastFade());
        }
        else if (endint == 6)
        {
            endint++;
            StartCoroutine(Clear_four());
        }

        // Battery dialogue chain, one step per back press. lookday (set when the battery goes in)
        // starts BatteryMove, which sets smileflag. smileflag shows the smiling boy and sets
        // getoutboy. getoutboy removes the boy.
        if (lookday)
        {
            lookday = false;
            StartCoroutine(BatteryMove());
        }
        else if (smileflag)
        {
            smileflag = false;
            getoutboy = true;
            st04up.sfr03_boy_smail.SetActive(true);
            TextShow("ステージ04セリフ", 13, true);
        }
        else if (getoutboy)
        {
            getoutboy = false;
            ui.tool.top.obj.SetActive(true);
            st04.boy2.SetActive(false);
            st04up.scr03boy.SetActive(false);
        }

        // Closing the book shows page 0 again and makes the next BookPager call start from page 1.
        if (farstpager)
        {
            MyExtention.SetActive(st04up.bookpage[0], true);
            MyExtention.SetActive(st04up.bookpage[1], false);
            MyExtention.SetActive(st04up.bookpage[2], false);
            farstpager = false;
            bookpageinteger = 0;
        }

        // Once no up-screen is open, zoomed or opened states are put back so they start closed the
        // next time; the null checks allow fields left unassigned.
        if (!up_screen.isUp)
        {
            if (st04up.scr07_Clock_back != null)
            {
                st04up.scr07_Clock_back.SetActive(false);
            }
            if (st04up.scr02_Bainder != null)
            {
                st04up.scr02_Bainder.SetActive(true);
                st04up.scr02_Bainder_zoom.SetActive(false);
            }
            if (st04up.scr07shelfopen != null)
            {
                st04up.scr07shelfopen.SetActive(false);
            }
        }

        // Back press after the first battery dialogue: it raises boyeventcount 1→2, takes the
        // battery flag away and moves to screen 03 for the boy scene.
        if (boyeventcount == 1)
        {
            ui.tool.move.obj.SetActive(false);
            ui.tool.move.btn_right.SetActive(false);
            boyeventcount++;
            havebattery = false;
            StartCoroutine(FirstBatteryMove());
        }
        else if (boyeventcount == 3)
        {
            boyeventcount++;
            UpEventStop(false);
        }
    }

    /// <summary>
    /// The screen blocker is turned on before the fade; blocker and move toolbar are re-enabled
    /// elsewhere.
    /// </summary>
    private IEnumerator FirstBatteryMove()
    {
        UpscreenClose(true);
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        LocationMove("03");
        st04.boy2.SetActive(true);
        st04up.scr03boy.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(2f));
        StartCoroutine(BoyAnimMoveScreen());
    }

    /// <summary>
    /// Called only from MasterEndDoor and raises endint 3→4. The back press after the closing text
    /// then reaches the endint == 4 branch.
    /// </summary>
    private IEnumerator IOPMove()
    {
        endint++;
        UpscreenClose(true);
        screen.blocker.SetActive(true);
        ui.tool.top.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
        ui.tool.move.btn_left.SetActive(false);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        LocationMove("08");
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ04終了", 0, true);
    }

    /// <summary>
    /// Raises endint 5→6 and shows the final text over the black screen; the next back press
    /// triggers Clear_four.
    /// </summary>
    private IEnumerator LastFade()
    {
        UpscreenClose(true);
        ui.tool.move.obj.SetActive(false);
        ui.tool.move.btn_left.SetActive(false);
        endint++;
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        st04.scr08_black_screen.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(0.5f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ04終了", 3, true);
    }

    public void BainderZoom()
    {
        st04up.scr02_Bainder.SetActive(false);
        st04up.scr02_Bainder_zoom.SetActive(true);
    }

    /// <summary>
    /// Each tap does one step in a fixed order: left screw (needs the driver), right screw (needs
    /// the driver, then uses it up), open the cover, insert the battery. Without the needed item
    /// the tap does nothing.
    /// </summary>
    public void AirControllerDisplay()
    {
        if (st04up.scr02_DigitalClock_ScrewLeft.activeSelf)
        {
            if (item.item_state.Contains("item_Driver_u"))
            {
                st04up.scr02_DigitalClock_ScrewLeft.SetActive(false);
                AudioController.Play("driver");
            }
        }
        else if (st04up.scr02_DigitalClock_ScrewRight.activeSelf)
        {
            if (item.item_state.Contains("item_Driver_u"))
            {
                st04up.scr02_DigitalClock_ScrewRight.SetActive(false);
                AudioController.Play("driver");
                ItemUse("item_Driver");
            }
        }
        else if (!st04up.scr02_DigitalClock_ScrewRight.activeSelf && !st04up.scr02_DigitalClock_ScrewLeft.activeSelf)
        {
            if (!st04up.scr02_DigitalClock_Open.activeSelf)
            {
                st04up.scr02_DigitalClock_Open.SetActive(true);
                AudioController.Play("tap");
            }
            else if (st04up.scr02_DigitalClock_Open.activeSelf && item.item_state.Contains("item_Battery_u"))
            {
                // Enables the boy's talk collider and sets lookday, so the next back press starts
                // BatteryMove.
                st04col.scr07_boy_talk_col.enabled = true;
                lookday = true;
                ItemUse("item_Battery");
                AudioController.Play("battery");
                st04up.scr02_DigitalClock_Battery.SetActive(true);
                TextShow("ステージ04セリフ", 9, true);
            }
        }
    }

    private IEnumerator BatteryMove()
    {
        UpscreenClose(true);
        ui.tool.top.obj.SetActive(false);
        screen.blocker.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        LocationMove("03");
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2f));
        UpscreenShow("UP_Scr03_Glass", "upscreen", false);
        AudioController.Play("up");
        yield return new WaitForSeconds(0.5f);
        TextShow("ステージ04セリフ", 11, true);
        smileflag = true;
    }

    public void GetDraiver()
    {
        st04.scr07_draiveronfloar.SetActive(false);
        st04col.scr07_draiveronfloar_col.enabled = false;
        ItemGet("item_Driver", false, true);
        UpscreenShow("item_Driver", "upscreen", false);
        TextShow("アイテムゲット時St04", 0, true);
    }

    /// <summary>
    /// Before the card reader has been used and its dialogue closed, the door only opens the
    /// security zoom. After that it raises endint 2→3 and starts the ending.
    /// </summary>
    public void MasterEndDoor()
    {
        if (mastarend)
        {
            endint++;
            ui.tool.move.obj.SetActive(false);
            ui.tool.top.obj.SetActive(false);
            AudioController.StopMusic(1f);
            StartCoroutine(IOPMove());
        }
        else
        {
            OnUpCommon("UP_Scr07_UP_Security");
        }
    }

    public void ElectronicLock()
    {
        if (item.item_state.Contains("item_Card_u"))
        {
            ItemUse("item_Card");
            st04up.scr07_securitycard.SetActive(true);
            ui.tool.move.obj.SetActive(false);
            ui.tool.top.obj.SetActive(false);
            StartCoroutine(ElectronicAnim());
        }
    }

    /// <summary>
    /// Raises endint to 1 only after the animation and its dialogue have started; the dialogue's
    /// back press hits the endint == 1 branch.
    /// </summary>
    private IEnumerator ElectronicAnim()
    {
        yield return new WaitForSeconds(1f);
        st04up.scr07_securitycard.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        st04up.scr07_lighton.SetActive(true);
        AudioController.Play("clear_green");
        st04.scr07_securityLight.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        ui.tool.move.btn_center.SetActive(false);
        TextShow("ステージ04セリフ", 15, true);
        endint++;
    }

    /// <summary>
    /// Until the lock is solved, a tap opens the lock zoom; after that, each tap toggles the open
    /// shelf.
    /// </summary>
    public void ShelfLockCollider()
    {
        if (!shelflockclear)
        {
            OnUpCommon("UP_Scr07_Zoom_lock");
        }
        else
        {
            st04up.scr07shelfopen.SetActive(!st04up.scr07shelfopen.activeSelf);
            AudioController.Play("wallshelf_corridor");
        }
    }

    /// <summary>
    /// Up-screen events stay blocked while the rod tween plays; ShelfRodAnim lifts the block after
    /// 1.5 s and steps back one screen.
    /// </summary>
    public void ShelfLockClear()
    {
        UpEventStop(true);
        st04tween.scr07shelfrod.PlayForward();
        StartCoroutine(ShelfRodAnim());
    }

    private IEnumerator ShelfRodAnim()
    {
        // The flag is set before the wait, so ShelfLockCollider already treats the shelf as
        // unlocked during the animation.
        shelflockclear = true;
        yield return new WaitForSeconds(1.5f);
        st04up.scr07shelflock.SetActive(false);
        st04.scr07_rock_obj.SetActive(false);
        UpEventStop(false);
        UpscreenBack();
    }

    public void GetCardKey()
    {
        st04up.scr07_cardkey.SetActive(false);
        ItemGet("item_Card", false, true);
        UpscreenShow("item_Card", "upscreen", false);
        TextShow("アイテムゲット時St04", 4, true);
    }

    public void ClockAction()
    {
        st04up.scr07_Clock_back.SetActive(!st04up.scr07_Clock_back.activeSelf);
        AudioController.Play("file_liftup");
    }

    public void GetBattery()
    {
        havebattery = true;
        st04up.scr07_Clock_battery.SetActive(false);
        ItemGet("item_Battery", false, true);
        UpscreenShow("item_Battery", "upscreen", false);
        TextShow("アイテムゲット時St04", 2, true);
    }

    /// <summary>
    /// Pages cycle 1, 2, 0, 1, 2… from the first call. Each time page 2 is shown, the dialogue
    /// plays and the index wraps to 0.
    /// </summary>
    public void BookPager()
    {
        AudioController.Play("paper");
        MyExtention.SetActive(st04up.bookpage[0], false);
        MyExtention.SetActive(st04up.bookpage[1], false);
        MyExtention.SetActive(st04up.bookpage[2], false);
        if (!farstpager)
        {
            farstpager = true;
            bookpageinteger = 1;
        }
        MyExtention.SetActive(st04up.bookpage[bookpageinteger], true);
        if (bookpageinteger == 2)
        {
            TextShow("ステージ04セリフ", 17, true);
            bookpageinteger = 0;
        }
        else
        {
            bookpageinteger++;
        }
    }

    //ステ終了インスタンス
    private IEnumerator Clear_four()
    {
        UpEventStop(true);
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(StageClear());
    }

    /// <summary>
    /// Groups the stage's scene objects so they show as one foldout in the inspector.
    /// </summary>
    [System.Serializable]
    public class St04Obj
    {
        public GameObject scr07_draiveronfloar;
        public GameObject scr07_securityLight;
        public GameObject scr07_rock_obj;
        public GameObject boy2;
        public GameObject scr08_black_screen;
    }

    /// <summary>
    /// Up-screen objects that the gimmick methods toggle; bookpage needs at least three entries for
    /// BookPager.
    /// </summary>
    [System.Serializable]
    public class St04UpObj
    {
        public GameObject scr02_DigitalClock_Battery;
        public GameObject scr02_DigitalClock_Open;
        public GameObject scr02_DigitalClock_ScrewLeft;
        public GameObject scr02_DigitalClock_ScrewRight;
        public GameObject scr02_Bainder;
        public GameObject scr02_Bainder_zoom;
        public GameObject scr03boy;
        public GameObject sfr03_boy_smail;
        public GameObject scr07_Clock_back;
        public GameObject scr07_Clock_battery;
        public GameObject scr07shelflock;
        public GameObject scr07shelfopen;
        public GameObject scr07_cardkey;
        public GameObject scr07_securitycard;
        public GameObject scr07_lighton;
        public List<SpriteRenderer> bookpage;
    }

    /// <summary>
    /// Colliders enabled or disabled as the stage progresses.
    /// </summary>
    [System.Serializable]
    public class St04ColObj
    {
        public Collider scr07_draiveronfloar_col;
        public Collider scr07_boy_talk_col;
    }

    /// <summary>
    /// Tween for the shelf rod, played forward by ShelfLockClear.
    /// </summary>
    [System.Serializable]
    public class St04TweenObj
    {
        public TweenPosition scr07shelfrod;
    }
}
