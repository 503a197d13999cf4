/*
 * Runs stage 06 as a subclass of GameManager. Its public methods are called by taps on scene and
 * close-up objects, and they gate progress on entries in item.item_state and on private flags and
 * counters. They then show or hide objects, play sounds and show dialogue lines. Progress runs
 * from penlight and boy, to battery and cord, monitor, sunflower and seed, then blue key and
 * shelf, and ends with the secret file popup pages and stage clear. Timed sequences run as
 * coroutines between UpEventStop(true) and UpEventStop(false) so that taps are blocked while they
 * play. BackBtnAction also advances multi-step dialogue through the boycnt and clearcnt counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager06 : GameManager
{

    /// <summary>
    /// Pages of the secret file popup, shown one at a time at index text_popup_cnt and advanced by
    /// PopUpBackBtn.
    /// </summary>
    public List<TweenAlpha> text_popup;
    bool labelok;
    /// <summary>
    /// Button shown while a popup page is waiting for the player to tap on.
    /// </summary>
    public GameObject popup_btn;


    [Header("St06変数")]
    [SerializeField]
    St06Obj st06;
    [SerializeField]
    St06UpObj st06up;
    [SerializeField]
    St06ColObj st06col;
    [SerializeField]
    St06TweenObj st06tween;

    /*----------------------------------------------しょり-------------------------------------------------*/

    [System.Serializable]
    public class  St06Obj
    {
        public GameObject sunflowaropen;
        public GameObject bluekeyobj;

        public GameObject sundoorclose;
        public GameObject sundooropen;

        public GameObject sunkirakira;
        public GameObject sunolddown;
        public GameObject sungrow;
        public GameObject tane;
        public GameObject boy;

        public TweenAlpha black;
    }

    [System.Serializable]
    public class St06UpObj
    {
        public GameObject scr02_shelf_book;
        public GameObject scr02batter;

        public GameObject scr08_code_left;
        public GameObject scr08_code_right;
        public GameObject scr08_penlightdrop;
        public GameObject scr08_code_out;
        public GameObject scr08_code_in;
        public GameObject scr08_Zoom_Shelf;

        public GameObject itempenlight;
        public GameObject itemcloseligt;
        public GameObject itembatteryset;
        public GameObject itemflush_on;

        public GameObject scr08_Monitor_noise;
        public GameObject scr08_Monitor_text;

        public GameObject scr08_sunflowerdooropen;

        public GameObject scr08_bluekey;
        public GameObject scr08_sundooropen;
        public GameObject scr08_sunflower_seed;
        public GameObject scr08_Blue_Shel_Open;

        public GameObject scr08_secret;

        public GameObject boy;
        public List <SpriteRenderer> bookpage;

        public GameObject boylaugh;
    }

    [System.Serializable]
    public class St06ColObj
    {
        public Collider scr02battery_col;

        public Collider itempenlight_col;
        public Collider monitorinput_col;
        public Collider scr08_sunpushbutton_col;
        public Collider scr08_bluekeyshelf_col;

        public GameObject penred;
    }

    [System.Serializable]
    public class St06TweenObj
    {
        public TweenPosition SunPushButton;
        public TweenAlpha SunGrowOldDown;
    }

    /*----------------------------------------------しょり-------------------------------------------------*/

    int text_popup_cnt;
    /// <summary>
    /// Index of the page that BookPager shows next. The first tap jumps to 1, then it runs 1, 2, 0,
    /// 1 and so on.
    /// </summary>
    int bookpageinteger;

    /// <summary>
    /// Incremented by OnPenLightRed and by each post-plug PenLightPush tap. When the close-up is
    /// closed, BackBtnAction resets it to 0 and hides the plugged-in cord if it was at least 1.
    /// </summary>
    int lightcnt;
    bool popupcheck;
    bool studypen;//メモ＆探索開始
    bool penlightbattery;//電池取れた
    /// <summary>
    /// Set once the cord has been plugged in, which switches PenLightPush to its second phase.
    /// </summary>
    bool consenton;
    bool autoshatter;
    bool farstpager;
    /// <summary>
    /// Dialogue step counter. Stg06BoyTalk moves it from 0 to 1, and each later back press moves it
    /// on from 1 to 5. At 0 and at 5 or above, no dialogue branch runs.
    /// </summary>
    int boycnt;
    /// <summary>
    /// 0 until ClearBlueKeyInput raises it to 1. The next back press then reveals the zoom shelf
    /// and sets it to 2. OnZoomShelf only checks 0 against any other value.
    /// </summary>
    int clearcnt;
    /// <summary>
    /// True once the blue key has been used on the shelf. It is never reset, so later shelf taps
    /// open the shelf directly.
    /// </summary>
    bool iszoomkey;
    /// <summary>
    /// Waits for the base Start coroutine to finish before enabling the action and move tools and
    /// starting the music.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("gameplay");

    }
    protected override void StageUpdate()
    {
    }
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string tap_gimmick_name3d = string.Empty;
        string tap_gimmick_name2d = string.Empty;

        if (obj3d != null)
        {
            tap_gimmick_name3d = obj3d.name;
        }
        if (obj2d != null)
        {
            tap_gimmick_name2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }
    /// <summary>
    /// The checks below are independent ifs, so one back press can reset the note, reset the shelf
    /// and advance dialogue at the same time.
    /// </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Leaving the note turns it back to its cover page. The next BookPager call then starts
        // again from page 1.
        if (farstpager)
        {
            farstpager = false;
            st06up.bookpage[0].SetActive(true);
            st06up.bookpage[1].SetActive(false);
            st06up.bookpage[2].SetActive(false);
            bookpageinteger = 0;
        }

        // With the close-up closed, the shelf is shut again and its collider re-enabled. Because
        // iszoomkey stays true, the next shelf tap reopens it without the key.
        if (!up_screen.isUp)
        {
            st06up.scr08_Blue_Shel_Open.SetActive(false);
            st06col.scr08_bluekeyshelf_col.enabled = true;
            if (lightcnt>=1)
            {
                lightcnt = 0;
                st06up.scr08_code_in.SetActive(false);
            }
            st06up.scr08_Zoom_Shelf.SetActive(false);
        }
        // Raising clearcnt to 2 makes the zoom shelf reveal play only once.
        if (clearcnt == 1)
        {
            clearcnt += 1;
            UpEventStop(true);
            StartCoroutine(IZoomShelf());
        }

        // Each back press after the first boy talk shows the next close-up and line. Step 4
        // removes the laughing boy and ends the chain.
        if (boycnt==1)
        {
            boycnt += 1;
            UpscreenShow("item_Penlight_01", "upscreen", false);
            TextShow("ステージ06セリフ", 3, true);

        }else if (boycnt == 2)
        {
            boycnt += 1;
            UpscreenClose(true);
            UpscreenShow("UP_Scr03_Glass", "upscreen",false);
            TextShow("ステージ06セリフ", 10, true);

        }else if (boycnt == 3)
        {
            boycnt += 1;
            st06up.boylaugh.SetActive(true);
            UpscreenClose(true);
            UpscreenShow("UP_Scr03_Glass", "upscreen", false);
            TextShow("ステージ06セリフ", 13, true);

        }
        else if (boycnt == 4)
        {
            boycnt += 1;
            st06up.boylaugh.SetActive(false);
            UpscreenClose(true);
        }
    }

    /// <summary>
    /// Shows the zoom shelf after 0.8 s and releases the input lock set by BackBtnAction.
    /// </summary>
    IEnumerator IZoomShelf()
    {
        yield return new WaitForSeconds(0.8f);
        AudioController.Play("switchboard_open");
        st06up.scr08_Zoom_Shelf.SetActive(true);
        UpEventStop(false);
    }

    #region Gimmic

    /*-----------------------------------------------------scr02-----------------------------------------------*/

    public void GetBattery()//本棚の上の電池
    {
        st06up.scr02batter.SetActive(false);
        st06col.scr02battery_col.enabled = false;
        ItemGet("item_Battery", false, true);
        UpscreenShow("item_Battery", "upscreen", false);
        TextShow("アイテムゲット時St06", 4, true);
    }
    public void GetBook()//StudyBook
    {
        st06up.scr02_shelf_book.SetActive(false);
        UpscreenShow("item_Note_01", "upscreen", false);
        ItemGet("item_Note_01", false, true);
    }
    //boyのタップ
    public void Stg06BoyTalk()
    {
        if (item.item_state.Contains("item_Penlight_01_u") && !studypen)
        {
            //ライトもってるとき
            studypen = true;
            boycnt += 1;
            TextShow("ステージ06セリフ", 0, true);
        }
        else if (studypen)
        {
            TextShow("ステージ06セリフ", 26, true);
        }
    }

    public void FloorLeftAction()
    {
        AudioController.Play("move_code");
        st06up.scr08_code_left.SetActive(false);
    }
    public void FloorRightAction()
    {
        AudioController.Play("move_code");
        st06up.scr08_code_right.SetActive(false);
    }
    /*-----------------------------------------------------scr08-LEFT-落ちてる懐中電灯-----------------------------------------------*/
    public void GetPenLight()
    {
        ItemGet("item_Penlight_01", false, true);
        st06.boy.SetActive(true);
        st06up.boy.SetActive(true);
        st06up.scr08_penlightdrop.SetActive(false);
        UpscreenShow("item_Penlight_01", "upscreen", false);
        TextShow("アイテムゲット時St06", 0, true);
    }
    public void PenLightPush()
    {
        if (consenton)
        {
            if (item.item_state.Contains("item_Penlight_02_u") && studypen)
            {
                //電池がある
                st06up.scr08_code_in.SetActive(true);
                lightcnt += 1;

            }
            else {
                TextShow("ステージ06セリフ", 18, true);
            }
        }
        else
        {
            if (item.item_state.Contains("item_Penlight_02_u") && studypen)
            {
                if (!st06up.scr08_code_out.activeSelf&& !st06up.scr08_code_in.activeSelf)
                {
                    st06up.scr08_code_out.SetActive(true);
                }else if(st06up.scr08_code_out.activeSelf)
                {
                    AudioController.Play("socket");
                    consenton = true;
                    st06up.scr08_code_out.SetActive(false);
                    st06up.scr08_code_in.SetActive(true);
                    TextClose();
                    UpEventStop(true);
                    StartCoroutine(ICodeInAfter());
                }
            }
            else
            {
                TextShow("ステージ06セリフ", 18, true);
            }
        }
    }
    /// <summary>
    /// Timeline with input locked: after 0.8 s the monitor close-up opens, 1 s later the noise
    /// changes to text, and 1.5 s after that the view steps back, about 3.3 s in all.
    /// </summary>
    IEnumerator ICodeInAfter()
    {
        yield return new WaitForSeconds(0.8f);

        UpscreenShow("UP_Monitor", "upscreen", true);
        ui.tool.action.obj.SetActive(false);
        yield return new WaitForSeconds(1f);
        st06up.scr08_Monitor_text.SetActive(true);
        st06up.scr08_Monitor_noise.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        UpscreenBack();
        UpEventStop(false);
    }
    /*-----------------------------------------------------UP_Monitor-----------------------------------------------*/
    public void OnClearMonitorInput()
    {
        UpEventStop(true);
        st06col.monitorinput_col.enabled = false;
        StartCoroutine(OpenSunflowerAnim());
    }
    IEnumerator OpenSunflowerAnim()
    {
        yield return new WaitForSeconds(1f);
        UpscreenClose(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(1f);
        AudioController.Play("under_open");
        st06.sunflowaropen.SetActive(true);
        st06up.scr08_sunflowerdooropen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        UpEventStop(false);
        ui.tool.move.obj.SetActive(true);

    }
    /*-------------------------------------------------ブルーキー--------------------------------------------------*/
    public void GetBlueKey()
    {
        ItemGet("item_Key_Blue", false, true);
        st06up.scr08_bluekey.SetActive(false);
        st06.bluekeyobj.SetActive(false);
        UpscreenShow("item_Key_Blue", "upscreen", false);
        TextShow("アイテムゲット時St06", 8, true);
    }
    /*-------------------------------------------------SUNFLOWER--------------------------------------------------*/
    public void PushSunFlowerOpenButton()
    {
        AudioController.Play("tenkey_02");
        st06col.scr08_sunpushbutton_col.enabled = false;
        st06tween.SunPushButton.PlayForward();

        UpEventStop(true);
        UpscreenClose(true);
        ui.tool.move.obj.SetActive(false);
        StartCoroutine(PushSunbuttonAnim());
    }
    IEnumerator PushSunbuttonAnim()
    {
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("buzzer_01");
        yield return new WaitForSeconds(2.5f);
        AudioController.Play("sunflower_open");
        st06.sundooropen.SetActive(true);
        st06.sundoorclose.SetActive(false);
        st06up.scr08_sundooropen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        st06.sunkirakira.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        AudioController.Play("sunflower_death");
        st06tween.SunGrowOldDown.PlayForward();
        st06.sunolddown.SetActive(true);
        yield return new WaitForSeconds(3f);
        st06.sunkirakira.SetActive(false);

        st06.tane.SetActive(true);
        yield return new WaitForSeconds(2f);
        st06.sungrow.SetActive(false);
        UpscreenShow("UP_SunFlowerCase", "upscreen", false);
        UpEventStop(false);
        TextShow("ステージ06セリフ", 15, true);
    }
    /*--------------------------------------------------tane-------------------------------------------------------*/
    public void GetSunFlowerSeed()
    {
        ItemGet("item_Seed", false, true);
        st06.tane.SetActive(false);
        st06up.scr08_sunflower_seed.SetActive(false);
        UpscreenShow("item_Seed", "upscreen", false);
        TextShow("アイテムゲット時St06", 6, true);
    }
    /*------------------------------------------------本棚黒-------------------------------------------------*/
    public void Scr08ShelfBlueAction()
    {
        if (!iszoomkey)
        {
            if (item.item_state.Contains("item_Key_Blue_u"))
            {
                AudioController.Play("key");
                iszoomkey = true;
                ItemUse("item_Key_Blue");
                TextShow("ステージ06セリフ", 22, true);
            }
            else
            {
                TextShow("ステージ06セリフ", 20, true);
            }
        }
        else
        {
            st06up.scr08_Blue_Shel_Open.SetActive(true);
            st06col.scr08_bluekeyshelf_col.enabled = false;
            AudioController.Play("iron_lid");
        }
    }
    /// <summary>
    /// Before clearcnt leaves 0 this opens the zoom shelf close-up. After that, each tap toggles
    /// the in-scene shelf object and plays the sound only when it opens.
    /// </summary>
    public void OnZoomShelf()
    {
        if (clearcnt == 0)
        {
            UpscreenShow("UP_Zoom_Shelf", "upscreen", true);
        }
        else
        {
            st06up.scr08_Zoom_Shelf.SetActive(!st06up.scr08_Zoom_Shelf.activeSelf);
            if (st06up.scr08_Zoom_Shelf.activeSelf)
            {
                AudioController.Play("switchboard_open");
            }
        }
    }

    /*------------------------------------------------青キー終了-------------------------------------------------*/
    public void ClearBlueKeyInput()
    {
        TextShow("ステージ06セリフ", 24, true);
        clearcnt += 1;
    }
    /*------------------------------------------------ステ6終了-------------------------------------------------*/
    public void OnSt06Secret()
    {
        st06up.scr08_secret.SetActive(false);
        UpscreenShow("item_S-File", "upscreen", false);
        TextPopUpController(0);
    }
    public void BookPager()
    {
        AudioController.Play("paper");
        st06up.bookpage[0].SetActive(false);
        st06up.bookpage[1].SetActive(false);
        st06up.bookpage[2].SetActive(false);

        if (!farstpager)
        {
            farstpager = true;
            bookpageinteger = 1;
        }
        st06up.bookpage[bookpageinteger].SetActive(true);
        if (bookpageinteger== 2)
        {
            TextShow("ステージ06セリフ", 31, true);
            bookpageinteger = 0;
        }
        else
        {
            bookpageinteger += 1;
        }
    }
    /*------------------------------------------------PenlightOpenAction-------------------------------------------------*/
    public void PenlightOpenAction()
    {
        if (studypen)
        {
            if (!penlightbattery) {
                if (item.item_state.Contains("item_Battery_u"))
                {
                    if (st06up.itempenlight.activeSelf)
                    {
                        UpEventStop(true);
                        ItemUse("item_Battery");
                        penlightbattery = true;
                        st06up.itembatteryset.SetActive(true);
                        st06col.itempenlight_col.enabled = false;
                        StartCoroutine(AutoClosePenlight());
                    }
                    else
                    {
                        st06up.itempenlight.SetActive(!st06up.itempenlight.activeSelf);
                        st06up.itemcloseligt.SetActive(!st06up.itemcloseligt.activeSelf);
                        if (st06up.itempenlight.activeSelf)
                        {
                            AudioController.Play("open_penlight");
                        }
                    }
                }
                else
                {
                    st06up.itempenlight.SetActive(!st06up.itempenlight.activeSelf);
                    st06up.itemcloseligt.SetActive(!st06up.itemcloseligt.activeSelf);
                    if (st06up.itempenlight.activeSelf)
                    {
                        AudioController.Play("open_penlight");
                    }
                }
            }
        }
        else
        {
            TextShow("アイテムゲット時St06", 1, true);
        }
    }
    /// <summary>
    /// Only runs after the battery is in. It swaps item_Penlight_01 for item_Penlight_02, which
    /// PenLightPush requires.
    /// </summary>
    public void OnPenLightRed()
    {
        if (penlightbattery)
        {
            st06col.penred.SetActive(false);
            st06up.itemflush_on.SetActive(true);
            ItemUse("item_Penlight_01");
            ItemGet("item_Penlight_02", false, true);
            lightcnt += 1;

        }
    }
    /*------------------------------------------------ステ6終了-------------------------------------------------*/
    IEnumerator AutoClosePenlight()
    {
        yield return new WaitForSeconds(1.5f);
        st06up.itempenlight.SetActive(!st06up.itempenlight.activeSelf);
        st06up.itemcloseligt.SetActive(!st06up.itemcloseligt.activeSelf);
        st06col.penred.SetActive(true);
        UpEventStop(false);
    }

    /// <summary>
    /// Waits 0.8 s, fades the music over 1 s and hands off to StageClear.
    /// </summary>
    IEnumerator Clear_six()
    {
        yield return new WaitForSeconds(0.8f);
        AudioController.StopMusic(1f);
        StartCoroutine(StageClear());
    }

    #endregion

    #region EventClear
    /// <summary>
    /// Blocks the whole screen and up-screen events, stores the start page in text_popup_cnt and
    /// plays the frame tween. The page itself appears after 1 s.
    /// </summary>
    public void TextPopUpController(int i)
    {
        up_screen.allblocker.SetActive(true);
        UpEventStop(true);
        popupcheck = true;
        text_popup_cnt = i;
        ui.tool.bottom.popup_frame.PlayForward();
        StartCoroutine(IPopUpText(i));
    }
    /// <summary>
    /// Shows the page at text_popup_cnt and its button once the frame has had 1 s to open.
    /// </summary>
    IEnumerator IPopUpText(int num)
    {
        yield return new WaitForSeconds(1f);

        text_popup[text_popup_cnt].gameObject.SetActive(true);
        popup_btn.SetActive(true);
    }
    /// <summary>
    /// Hides the current page and moves the index on. The end-of-list check runs first, so a list
    /// of exactly four pages ends the popup instead of playing the interlude.
    /// </summary>
    public void PopUpBackBtn()
    {
        AudioController.Play("paper");
        text_popup[text_popup_cnt].gameObject.SetActive(false);
        text_popup_cnt++;

        if (text_popup_cnt == text_popup.Count)
        {
            popup_btn.SetActive(false);
            StartCoroutine(IPopUpEnd());
        }
        else if (text_popup_cnt == 4)
        {
            popup_btn.SetActive(false);
            StartCoroutine(IPopUpScene());

        }else
        {
            text_popup[text_popup_cnt].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// After 1 s this fades to black, closes the close-up, hides the move tool and fades the music
    /// over 2 s. After another 2.5 s the waiting page and its button are shown.
    /// </summary>
    IEnumerator IPopUpScene()
    {
        yield return new WaitForSeconds(1f);

        st06.black.PlayForward();
        UpscreenClose(true);
        ui.tool.move.obj.SetActive(false);
        AudioController.StopMusic(2f);

        yield return new WaitForSeconds(2.5f);

        text_popup[text_popup_cnt].gameObject.SetActive(true);
        popup_btn.SetActive(true);
    }
    /// <summary>
    /// After 1 s this hides the move tool and starts Clear_six, so StageClear begins about 1.8 s
    /// after the last page is dismissed.
    /// </summary>
    IEnumerator IPopUpEnd()
    {
        yield return new WaitForSeconds(1f);
        ui.tool.move.obj.SetActive(false);

        StartCoroutine(Clear_six());
    }

    #endregion
}
