/*
 * Runs the second stage's puzzle flow on top of the shared GameManager base, reacting to taps on
 * scene colliders, to UI button callbacks and to the back button. Progress is held in counters and
 * flags: stcommentcnt steps the intro, girleventcounter steps the window-boy sequence, doorevent
 * steps the two-part door code, and the booleans decide which lines and objects appear. Many steps
 * are armed by one call and only completed on the next BackBtnAction, so each back press usually
 * moves the story on. The stage ends when the door is used after both codes: LastFade runs, and
 * the following back press starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// ゲームマネージャー 以下の１つはゲームに１つだけ配置してください。
/// ①Manager,01,02,03,04 ←どれか１つ
/// ②TraceCamera_prefab
/// 【CityLifeMatch】
/// </summary>
public class Manager02 : GameManager
{
    /// <summary>
    /// ゲーム変数
    /// </summary>
    [Header("St02変数")]
    /// <summary>
    /// street_02のObj
    /// </summary>
    [SerializeField] St02Obj st02;
    /// <summary>
    /// Scene-level objects of the street_02 view, assigned in the inspector and switched on or off
    /// by the door and window handlers below.
    /// </summary>
    [System.Serializable]
    public class St02Obj
    {
        /// <summary>
        /// Hidden once the numeric door code is accepted, and by MenMoveAnimCommingPaper when the
        /// paper comes down.
        /// </summary>
        public GameObject scr03_wall_paperw;
        public GameObject scr03_Paper_Glasspaste;
        /// <summary>
        /// Replaces scr03_Paper_Glasspaste once the password is revealed on the window.
        /// </summary>
        public GameObject scr03_password_Glasspaste;
        public GameObject scr03_glass_boy;
        public GameObject scr03_glass_boy_02;
        /// <summary>
        /// The three outside lamps: the left green one is lit by DoorInputClear, and the center
        /// green one is lit by DoorFiguresInputClear, which also hides the red one.
        /// </summary>
        public GameObject scr002_out_green_left;
        public GameObject scr002_out_green_center;
        public GameObject scr002_out_red;
        /// <summary>
        /// Shown during LastFade behind the final clear text.
        /// </summary>
        public GameObject scr02_back_black;
    }
    /// <summary>
    /// street_02のUp_Obj
    /// </summary>
    [SerializeField] St02UpObj st02up;
    /// <summary>
    /// Objects shown in the zoomed up screen: the drawers, the window-boy poses, the door keypad
    /// parts and the notebook pages.
    /// </summary>
    [System.Serializable]
    public class St02UpObj
    {
        /// <summary>
        /// Only one drawer is open at a time; each drawer handler closes the other before toggling
        /// its own.
        /// </summary>
        public GameObject scr02_shelfdrawer_under;
        public GameObject scr02_shelfdrawer_top;
        public GameObject scr03_upwall_on_paper;
        public GameObject scr03_boy_smiling;
        public GameObject scr03_glass_boy_01;
        public GameObject scr03_glass_boy_02;
        public GameObject scr03_glass_boy_03;
        public GameObject scr03_glass_boy_04;
        public GameObject scr03_glass_boy_04_01;
        public GameObject scr03_glass_boy_04_02;
        public GameObject scr03_handwash_paper;
        public GameObject scr03_password_paper;
        public GameObject scr03_upup_handwash;
        public GameObject scr02_shelf_book;
        public GameObject scr02_greenlamp_left;
        public GameObject scr02_greenlamp_center;
        public GameObject scr02_redlamp_right;
        public GameObject scr02_input_success;
        public GameObject scr02_input_error;
        public GameObject scr02_numbers_group;
        public GameObject scr02_numbers_cols;
        public GameObject scr02_figures_group;
        public GameObject scr02_figures_cols;
        public GameObject scr02_Bainder;
        public GameObject scr02_Bainder_zoom;
        /// <summary>
        /// BookPager and BackBtnAction index entries 0 to 2 directly, so the list must hold at
        /// least three renderers.
        /// </summary>
        public List<SpriteRenderer> bookpage;
    }
    /// <summary>
    /// street_02のCol_Obj
    /// </summary>
    [SerializeField] St02ColObj st02col;

    /// <summary>
    /// Colliders and blockers that gate input on the window and the keypads.
    /// </summary>
    [System.Serializable]
    public class St02ColObj
    {
        public Collider2D scr03_up_glass_col;
        /// <summary>
        /// Enabled when the figure keypad first appears and disabled again in LookedPassward, so
        /// figure input opens only after the password is seen.
        /// </summary>
        public GameObject tenky_btn_blocker_col;

        public Collider let;
    }
    /// <summary>
    /// street_02のTweenObj
    /// </summary>
    [SerializeField] St02TweenObj st02tween;
    [System.Serializable]
    public class St02TweenObj
    {
        /// <summary>
        /// Both tweens are played forward together when girleventcounter reaches 5, and reversed
        /// together in MenMoveAnimCommingPaper.
        /// </summary>
        public TweenAlpha UP_Glass_St02_boy_04_00;
        public TweenAlpha UP_Glass_St02_boy_04_01;
    }
    /// <summary>
    /// 女性タッチ；上げるのが2回あるので
    /// </summary>
    int girleventcounter = 0;
    /// <summary>
    /// 本のページをみるため
    /// </summary>
    int bookpageinteger = 0;
    /// <summary>
    /// ドアイベントの確認
    /// </summary>
    int doorevent = 0;
    /// <summary>
    /// コメント会話量調整
    /// </summary>
    int stcommentcnt = 0;
    /// <summary>
    /// 治療数カウント
    /// </summary>
    int boysmile = 0;
    /// <summary>
    /// 数字入力確認後
    /// </summary>
    bool doorlockclear = false;
    /// <summary>
    /// フィギュア入力後
    /// </summary>
    bool passwardonglassafter = false;
    /// <summary>
    /// 最後に入力完了を確認したら
    /// </summary>
    bool doorinputcomplate = false;
    /// <summary>
    /// 入力完了したか
    /// </summary>
    bool shelfinputclear = false;
    /// <summary>
    /// 二度見したか
    /// </summary>
    bool lookedboyanim = false;
    /// <summary>
    /// パスワード見せようとしてから
    /// </summary>
    bool paswardgirltalk = false;
    /// <summary>
    /// 最後にドアへクリックしたとき
    /// </summary>
    bool lastgirltalk = false;
    /// <summary>
    /// 1ページ目様の隠し
    /// </summary>
    bool farstpager = false;
    /// <summary>
    /// 背景画像用
    /// </summary>
    bool soundstart = false;
    /// <summary>
    /// 総合クリアコメント表示のため
    /// </summary>
    bool shelfclearcmnt = false;
    /// <summary>
    /// 一時的考察
    /// </summary>
    bool numclear = false;
    /// <summary>
    /// 窓の向こう手を洗う男の誤動作防止
    /// </summary>
    bool backglasshand = false;
    bool bookbackreset = false;
    bool isserif = false;
    /// <summary>
    /// Waits for the base setup, then hides the move tool so the player cannot leave during the
    /// intro. Raising stcommentcnt to 1 makes the first back press run IOPMove.
    /// </summary>
    protected override IEnumerator Start()
    {
        // Running base.Start to completion first means ui and the up screen exist before they are
        // used here.
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02開始", 0, true);
        stcommentcnt++;//0
    }
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string _ev = string.Empty;
        string _ev2 = string.Empty;
        if (obj3d != null)
        {
            _ev = obj3d.name;

            // The 3D door keypad reacts only while passwardonglassafter is set, which is between
            // the numeric code being accepted and the password being looked at.
            if (_ev == "scr02_UP_DoorTenkey_col" && passwardonglassafter)
            {
                OnUpCommon("UP_Scr01_DoorTenkey");
                TextShow("ステージ02セリフ", 19, true);
            }
        }
        if (obj2d != null)
        {
            _ev2 = obj2d.name;
            Debug.Log(_ev2);
            // Window taps advance the boy sequence only until the numeric code is solved. The
            // counter moves by taps here, by GlasstalkEvent, and by back presses with the up
            // screen closed. For example, tap at 0 goes to 1, back goes to 2, tap goes to 3, back
            // goes to 4, and the tap at 4 shows boy_03.
            if (_ev2 == "scr03_UP_Glass_col" && !numclear)
            {
                // The two shared girl flags are consumed here, so the first step runs only once
                // per girl event the base raises.
                if (commongirllookup && commongirlevent)
                {
                    commoneventnotstart = true;
                    commongirllookup = false;
                    commongirlevent=false;
                    girleventcounter++;
                    st02up.scr03_glass_boy_01.SetActive(true);
                }
                else if (girleventcounter==2)
                {
                    st02up.scr03_glass_boy_01.SetActive(false);
                    st02up.scr03_glass_boy_02.SetActive(true);
                    girleventcounter++;
                }
                else if (girleventcounter == 4)
                {
                    st02up.scr03_glass_boy_02.SetActive(false);
                    st02up.scr03_glass_boy_03.SetActive(true);
                    st02.scr03_glass_boy.SetActive(true);
                }
            }
        }
    }
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        if (screen_num == 3)
        {
            if (numclear)
            {
                paswardgirltalk = false;
                if (passwardonglassafter && !isserif)
                {
                    isserif = true;
                    UpscreenShow("Up_Text", "upscreen", false);
                    TextShow("ステージ02セリフ", 21, true);
                }
            }
            else if (paswardgirltalk)
            {
                paswardgirltalk = false;
                if (passwardonglassafter && !isserif)
                {
                    isserif = true;
                    UpscreenShow("Up_Text", "upscreen", false);
                    TextShow("ステージ02セリフ", 21, true);
                }
            }
        }
    }
    /// <summary>
    /// 特殊なターン戻し
    /// </summary>
    public override void BackBtnAction()
    {
        // The base handler runs first; each block below then reacts to flags set earlier, so one
        // press can complete several pending steps in this order.
        base.BackBtnAction();
        // lastgirltalk is set by LastFade; the back press that dismisses the clear text starts
        // Clear_two, which calls StageClear after 0.8 s.
        if (lastgirltalk)
        {
            ui.tool.move.obj.SetActive(false);
            UpscreenClose(true);
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(Clear_two());
        }
        if (shelfclearcmnt)
        {
            shelfclearcmnt = false;
            UpscreenBack();
        }
        // soundstart is set by IOPMove02, so gameplay music starts on the press after the second
        // intro fade.
        if (soundstart)
        {
            soundstart = false;
            AudioController.PlayMusic("gameplay");
        }
        Debug.Log(stcommentcnt);
        if (stcommentcnt == 1)
        {
            stcommentcnt++;
            StartCoroutine(IOPMove());
            ui.tool.move.obj.SetActive(false);
        }
        else if (stcommentcnt == 2)
        {
            stcommentcnt++;
            UpscreenShow("UP_Scr03_Glass", "upscreen", false);
            TextShow("ステージ02開始", 6, true);
        }
        else if (stcommentcnt==3)
        {
            stcommentcnt++;
            UpscreenClose(true);
            StartCoroutine(IOPMove02());
            ui.tool.move.obj.SetActive(false);
        }
        else if (stcommentcnt==4)
        {
            stcommentcnt++;
            ui.tool.move.obj.SetActive(true);
            st02up.scr03_glass_boy_04.SetActive(false);
            st02.scr03_glass_boy_02.SetActive(false);
        }

        if (boysmile==1)
        {
            boysmile++;
            st02up.scr03_boy_smiling.SetActive(true);
            TextShow("ステージ02セリフ", 15, true);
        }

        // Swaps the handwash paper for the password on the window and arms the screen 3 talk. This
        // runs on the press after passwardonglassafter is set, because the doorevent block that
        // sets it comes later in this method. It keeps running on later presses until
        // LookedPassward clears that flag.
        if (numclear && passwardonglassafter) 
        {
            lookedboyanim = false;
            paswardgirltalk = true;
            st02.scr03_Paper_Glasspaste.SetActive(false);
            st02.scr03_password_Glasspaste.SetActive(true);
            st02up.scr03_handwash_paper.SetActive(false);
            st02up.scr03_password_paper.SetActive(true);
        }
        else if (lookedboyanim && shelfinputclear && passwardonglassafter)
        {
            lookedboyanim = false;
            paswardgirltalk = true;
            st02.scr03_Paper_Glasspaste.SetActive(false);
            st02.scr03_password_Glasspaste.SetActive(true);
            st02up.scr03_handwash_paper.SetActive(false);
            st02up.scr03_password_paper.SetActive(true);
        }
        if (backglasshand)
        {
            backglasshand = false;
            st02up.scr03_upup_handwash.SetActive(false);
        }
        // Closing the notebook puts it back on page 0 and resets the index, so BookPager starts
        // again at page 1.
        if (farstpager)
        {
            MyExtention.SetActive(st02up.bookpage[0], true);
            MyExtention.SetActive(st02up.bookpage[1], false);
            MyExtention.SetActive(st02up.bookpage[2], false);
            farstpager = false;
            bookpageinteger = 0;
        }
        // With the up screen closed, zoomed views are reset. The drawers close and the binder
        // returns to its unzoomed state, so they reopen fresh.
        if (!up_screen.isUp)
        {
            if (st02up.scr02_shelfdrawer_top != null)
            {
                st02up.scr02_shelfdrawer_top.SetActive(false);
            }
            if (st02up.scr02_shelfdrawer_under != null)
            {
                st02up.scr02_shelfdrawer_under.SetActive(false);
            }
            if (st02up.scr02_Bainder != null)
            {
                st02up.scr02_Bainder.SetActive(true);
                st02up.scr02_Bainder_zoom.SetActive(false);
            }
            if (st02up.scr03_upup_handwash != null)
            {
                st02up.scr03_upup_handwash.SetActive(false);
            }
        }

        // Odd counter values wait for a back press that leaves the up screen closed, so the next
        // window tap moves to the next pose. At 5 the step runs at once and starts the paper
        // animation. At 6, once the screen is closed, the boy is hidden and lookedboyanim is set.
        if (girleventcounter == 1)
        {
            if (!up_screen.isUp)
            {
                girleventcounter++;
            }
        }
        else if (girleventcounter == 3)
        {
            if (!up_screen.isUp)
            {
                girleventcounter++;
            }
        }
        else if (girleventcounter == 5)
        {
            girleventcounter++;
            st02tween.UP_Glass_St02_boy_04_00.PlayForward();
            st02tween.UP_Glass_St02_boy_04_01.PlayForward();
            st02.scr03_glass_boy.SetActive(false);
            UpEventStop(true);
            StartCoroutine(MenMoveAnimCommingPaper());
        }
        else if (girleventcounter == 6)
        {
            if (!up_screen.isUp)
            {
                girleventcounter++;
                st02up.scr03_glass_boy_04.SetActive(false);
                st02up.scr03_glass_boy_04_02.SetActive(false);
                lookedboyanim = true;

            }
        }
        // DoorInputClear moves doorevent to 1. This press turns the keypad into the figure keypad
        // and reopens it, with the button blocker on until the password is seen.
        // DoorFiguresInputClear moves it to 3, and this press closes the keypad.
        if (doorevent == 1)
        {
            doorevent++;
            ui.tool.action.obj.SetActive(true);
            st02up.scr02_input_success.SetActive(false);
            st02col.tenky_btn_blocker_col.SetActive(true);
            st02up.scr02_figures_group.SetActive(true);
            st02up.scr02_figures_cols.SetActive(true);
            passwardonglassafter = true;
            UpscreenClose(true);
            UpscreenShow("UP_Scr01_DoorTenkey", "upscreen", false);
        }
        else if (doorevent == 3)
        {
            doorevent++;
            st02up.scr02_input_success.SetActive(false);
            doorinputcomplate = true;
            UpscreenClose(true);
        }
    }
    /// <summary>
    /// 演出操作
    /// </summary>
    /// <returns></returns>
    IEnumerator IOPMove()
    {
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        LocationMove("03");
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2.0f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02開始", 4, true);
    }
    /// <summary>
    /// 演出操作
    /// </summary>
    /// <returns></returns>
    IEnumerator IOPMove02()
    {
        screen.blocker.SetActive(true);
        // Setting soundstart here lets the next back press start the gameplay music.
        soundstart = true;
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        LocationMove("02");
        st02.scr03_glass_boy_02.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2.0f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02開始", 11, true);
    }
    /// <summary>
    /// Hides the tools and sets lastgirltalk before fading to the black backdrop. The clear text
    /// then waits for a back press to finish the stage.
    /// </summary>
    IEnumerator LastFade()
    {
        yield return new WaitForSeconds(1.0f);
        UpscreenClose(true);
        screen.blocker.SetActive(true);
        ui.tool.top.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
        ui.tool.move.btn_right.SetActive(false);
        lastgirltalk = true;
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        st02.scr02_back_black.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(0.5f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02クリア", 0, true);
    }
    public void BainderZoom()
    {
        st02up.scr02_Bainder.SetActive(false);
        st02up.scr02_Bainder_zoom.SetActive(true);
    }
    public void ShelfDraweeerTop()
    {
        // Only one drawer is open at a time: the lower drawer is closed before the top one is
        // toggled.
        if (st02up.scr02_shelfdrawer_under.activeSelf)
        {
            st02up.scr02_shelfdrawer_under.SetActive(false);
        }
        
        st02up.scr02_shelfdrawer_top.SetActive(!st02up.scr02_shelfdrawer_top.activeSelf);
        AudioController.Play("drawer");
    }
    public void ShelfDraweeerUnder()
    {
        // Until the shelf code is accepted, the lower drawer opens the shelf keypad instead of
        // opening.
        if (!shelfinputclear)
        {
            OnUpCommon("UP_Scr03_ShelfTenkey");
        }
        else
        {
            if (st02up.scr02_shelfdrawer_top.activeSelf)
            {
                st02up.scr02_shelfdrawer_top.SetActive(false);
            }
            st02up.scr02_shelfdrawer_under.SetActive(!st02up.scr02_shelfdrawer_under.activeSelf);
            AudioController.Play("drawer");
        }
    }
    public void InputClearShelf()
    {
        TextShow("共通セリフ", 2, true);
        // shelfclearcmnt makes the next back press call UpscreenBack. shelfinputclear unlocks the
        // lower drawer and takes part in the password reveal condition.
        shelfclearcmnt = true;
        shelfinputclear = true;
    }
    public void InputErrorShelf()
    {
        AudioController.Play("error_01");
        TextShow("ステージ02セリフ", 25, true);
    }
    public void GetBook()
    {
        st02up.scr02_shelf_book.SetActive(false);
        UpscreenShow("item_Note_01", "upscreen", false);
        ItemGet("item_Note_01", false, true);
    }
    /// <summary>
    /// 最後のクリックイベント表記変更
    /// </summary>
    public void DoorInputOrEvent()
    {
        // The door leads to the final fade only after both codes are accepted. Before that, each
        // use opens the door keypad.
        if (!doorlockclear)
        {
            Debug.Log("bbbbbbbbbbbb    "+numclear);
            OnUpCommon("UP_Scr01_DoorTenkey");
        }
        else if(doorlockclear)
        {
            if(doorinputcomplate)
            {
                screen.blocker.SetActive(true);
                AudioController.StopMusic(1.0f);
                StartCoroutine(LastFade());
            }
            else
            {
                OnUpCommon("UP_Scr01_DoorTenkey");
            }
        }

    }
    /// <summary>
    /// ドアをみてどうしようか
    /// </summary>
    public void TalkingGirl()
    {
        TextShow("ステージ02セリフ", 19, true);

    }
    public void DoorInputClear()
    {
        // Accepting the numeric code stops the window taps and hides every boy pose and the
        // handwash paper. It lights the left lamp and sets doorevent to 1 so the next back press
        // brings up the figure keypad.
        numclear = true;
        st02up.scr03_glass_boy_01.SetActive(false);
        st02up.scr03_glass_boy_02.SetActive(false);
        st02up.scr03_glass_boy_03.SetActive(false);
        st02up.scr03_glass_boy_04.SetActive(false);
        st02up.scr03_glass_boy_04_02.SetActive(false);
        st02.scr03_glass_boy.SetActive(false);
        st02.scr03_glass_boy_02.SetActive(false);
        st02.scr03_Paper_Glasspaste.SetActive(false);
        st02up.scr03_handwash_paper.SetActive(false);
        st02.scr03_wall_paperw.SetActive(false);
        st02up.scr03_upwall_on_paper.SetActive(false);
        st02.scr002_out_green_left.SetActive(true);
        st02up.scr02_numbers_group.SetActive(false);
        st02up.scr02_numbers_cols.SetActive(false);
        st02up.scr02_input_success.SetActive(true);
        st02up.scr02_greenlamp_left.SetActive(true);
        doorevent++;
    }
    public void DoorInputError()
    {
        // The up-screen blocker stays on through BetweenErrorTime, so no keys can be pressed
        // during the 1.5 s error display.
        up_screen.blocker.SetActive(true);
        TextShow("共通セリフ", 4, true);
        StartCoroutine(BetweenErrorTime());
    }
    /// <summary>
    /// 入力ボタンを消す演出
    /// </summary>
    /// <returns></returns>
    IEnumerator BetweenErrorTime()
    {
        // After 0.5 s the keys are swapped for the error image with a sound. One second later the
        // keys return and input is unblocked.
        yield return new WaitForSeconds(0.5f);
        st02up.scr02_numbers_group.SetActive(false);
        st02up.scr02_input_error.SetActive(true);
        AudioController.Play("error_01");
        yield return new WaitForSeconds(1.0f);
        up_screen.blocker.SetActive(false);
        st02up.scr02_numbers_group.SetActive(true);
        st02up.scr02_input_error.SetActive(false);
    }
    public void DoorFiguresInputClear()
    {
        // doorinputcomplate is set here and again on the next back press, so DoorInputOrEvent can
        // run LastFade as soon as this succeeds.
        doorlockclear = true;
        st02.scr002_out_green_center.SetActive(true);
        st02up.scr02_redlamp_right.SetActive(false);
        st02.scr002_out_red.SetActive(false);
        st02up.scr02_figures_cols.SetActive(false);
        st02up.scr02_figures_group.SetActive(false);
        st02up.scr02_input_success.SetActive(true);
        st02up.scr02_greenlamp_center.SetActive(true);
        doorinputcomplate = true;
        doorevent++;
        TextShow("共通セリフ", 2, true);
    }
    public void DoorFiguresInputError()
    {
        up_screen.blocker.SetActive(true);
        StartCoroutine(BetweenFiguresErrorTime());
        TextShow("共通セリフ", 4, true);
    }
    /// <summary>
    /// 入力終了を認識
    /// </summary>
    /// <returns></returns>
    IEnumerator BetweenFiguresErrorTime()
    {
        // Same timing as BetweenErrorTime, applied to the figure keypad.
        yield return new WaitForSeconds(0.5f);
        st02up.scr02_figures_group.SetActive(false);
        AudioController.Play("error_01");
        st02up.scr02_input_error.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        up_screen.blocker.SetActive(false);
        st02up.scr02_figures_group.SetActive(true);
        st02up.scr02_input_error.SetActive(false);
    }
    public void ZoomHandwash()
    {
        // backglasshand makes the next back press hide the zoomed handwash view.
        backglasshand = true;
        st02up.scr03_upup_handwash.SetActive(!st02up.scr03_upup_handwash.activeSelf);
    }
    public void BisyGlasstalkEvent()
    {
        TextShow("ステージ02セリフ", 5, true);
    }
    public void GlasstalkEvent()
    {
        // Moves girleventcounter from 4 to 5, so the next back press starts the paper animation.
        girleventcounter++;
        st02up.scr03_glass_boy_03.SetActive(false);
        st02up.scr03_glass_boy_04.SetActive(true);
        TextShow("ステージ02セリフ", 7, true);
    }
    IEnumerator MenMoveAnimCommingPaper()
    {
        // Steps, with the waits between them: the wall paper goes after 1.5 s, the tweens reverse
        // after 0.5 s more, and after another 1.2 s the paper appears on the window. Up events are
        // then re-enabled, and boysmile goes from 0 to 1 for the next back press.
        commonboyend = true;
        yield return new WaitForSeconds(1.5f);
        st02.scr03_wall_paperw.SetActive(false);
        st02up.scr03_upwall_on_paper.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        st02tween.UP_Glass_St02_boy_04_00.PlayReverse();
        st02tween.UP_Glass_St02_boy_04_01.PlayReverse();
        yield return new WaitForSeconds(1.2f);
        st02up.scr03_glass_boy_04_01.SetActive(false);
        st02up.scr03_glass_boy_04_02.SetActive(true);
        st02up.scr03_handwash_paper.SetActive(true);
        st02.scr03_Paper_Glasspaste.SetActive(true);
        AudioController.Play("window_tap");
        UpEventStop(false);
        commontakeboy = true;
        boysmile++;
        TextShow("ステージ02セリフ", 11, true);
    }
    public void LookedPassward()
    {
        OnUpCommon("UP_Scr03_UP_Glass_St02_Password");
        passwardonglassafter = false;
        st02col.tenky_btn_blocker_col.SetActive(false);
        TextShow("ステージ02セリフ", 23, true);
    }
    public void BookPager()
    {
        AudioController.Play("paper");
        MyExtention.SetActive(st02up.bookpage[0], false);
        MyExtention.SetActive(st02up.bookpage[1], false);
        MyExtention.SetActive(st02up.bookpage[2], false);
        if (!farstpager)
        {
            farstpager = true;
            bookpageinteger = 1;
        }
        MyExtention.SetActive(st02up.bookpage[bookpageinteger], true);
        if(bookpageinteger==2)
        {
            TextShow("ステージ02セリフ", 17, true);
            bookpageinteger = 0;
        }
        else
        {
            bookpageinteger++;
        }
    }
    IEnumerator Clear_two()
    {
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(StageClear());
    }
}
