/*
 * Stage three controller built on GameManager that keeps its scene references in four serializable
 * groups and advances the puzzle through private flags and counters. The command methods, Gimmic,
 * LocationEvent and BackBtnAction all read and write these flags. Several steps take two phases: a
 * command only sets a flag and the next BackBtnAction acts on it, as with firstrula starting the
 * ruler animation, commenttenky setting mastarend and girlswichion hiding the girl. The item chain
 * runs from case parts to ruler, ruler to unlocked drawers, drawer key to switchboard and keypad,
 * and the keypad clear leads to the ending through lastmoveevent.
 */
using System.Collections;
using UnityEngine;

public class Manager03 : GameManager
{
    [SerializeField]
    [Header("St03変数")]
    private St03Obj st03;
    [SerializeField]
    private St03UpObj st03up;
    [SerializeField]
    private St03ColObj st03col;
    [SerializeField]
    private St03TweenObj st03tween;

    /// <summary>
    /// Counts the case steps: 0 before SetKanag and 1 after it. ZoomUpCaceOrEvent raises it to 2
    /// when the case opens and to 3 when the ruler is taken, after which further taps do nothing.
    /// </summary>
    private int setkanagint;
    /// <summary>
    /// Runs from 0 to 3: GirlTalkEvent moves it from 0 to 1, the next BackBtnAction from 1 to 2,
    /// and arriving at screen 1 from 2 to 3. Gimmic opens the glass close-up only at 0 or 3.
    /// </summary>
    private int girlevent;

    /// <summary>
    /// Sequences the ending: IOPMove raises it to 1, and BackBtnAction at 1 raises it to 2 and
    /// starts LastFade, which sets 3. BackBtnAction at 3 then starts Clear_three.
    /// </summary>
    private int lastmoveevent;

    private bool setkanagu;        //セットアップ
    /// <summary>
    /// While false, drawer taps only toggle a slightly-open view or arm firstrula; AnimJyogi sets
    /// it true, after which the drawers open fully.
    /// </summary>
    private bool shelflock;        //引き出しが開いているか
    private bool kannaizugirlevent;//女の子を見たか
    private bool girlswichion;    //女の子セリフ好感度上げに行くかどうか
    private bool haidenlock;       //配電盤ロック
    private bool tenkeyclear;      //テンキー解除
    private bool girltalrktoday;//女の子に今日話しかけたかどうか
    private bool firstrula;
    private bool commenttenky;
    private bool secondecomment;
    private bool deskreset;

    /// <summary>
    /// Set by BackBtnAction once the keypad has been cleared; EndStartCol checks it to start the
    /// ending instead of reopening the keypad.
    /// </summary>
    private bool mastarend;
    protected override IEnumerator Start()
    {
        // Runs the base setup to completion before enabling the action, move and top tool panels;
        // the music starts after a further 0.01 s.
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("gameplay");
    }

    // ステージ03オリジナル更新処理
    protected override void StageUpdate()
    {

    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string name3d = string.Empty;
        string name2d = string.Empty;

        // 3Dオブジェクト選択時
        if (obj3d != null)
        {
            // 3Dオブジェクトのオブジェクト名取得
            name3d = obj3d.name;
        }

        // 2Dオブジェクト選択時
        if (obj2d != null)
        {
            // 2Dオブジェクトのオブジェクト名取得
            name2d = obj2d.name;
            Debug.Log(name2d);
            // Opens only when no up screen is shown, the girl has been seen (MapLook or
            // LocationEvent set kannaizugirlevent) and girlevent is 0 or 3. It therefore stays
            // closed while the talk sequence is at 1 or 2.
            if (!up_screen.isUp && name2d == "scr00_UP_Glass_col")
            {
                if (kannaizugirlevent)
                {
                    if (girlevent == 0 || girlevent == 3)
                    {
                        OnUpCommon("UP_Scr00_Glass");
                    }
                }
            }
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        Debug.Log("screen_num    ==  " + screen_num + "  girlevent == " + girlevent);
        if (screen_num == 1)
        {
            // Returning to screen 1 after the talk moves girlevent from 2 to 3, marks the girl as
            // talked to, shows her with the fade reset and re-enables the collider that
            // GirlTalkEvent disabled.
            if (girlevent == 2)
            {
                girlevent++;
                girltalrktoday = true;
                kannaizugirlevent = true;
                st03.girl.SetActive(true);
                st03tween.girl_bace_obj.ResetToBeginning();
                st03col.scr00_girl_col.enabled = true;
            }
        }
    }
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Set when a locked drawer was shown slightly open without the ruler; leaving the close-up
        // hides both peek views and shows text 24.
        if (deskreset)
        {
            deskreset = false;
            st03up.scr05_shelfdrawer_underlittle.SetActive(false);
            st03up.scr05_shelfdrawer_toplittle.SetActive(false);
            TextShow("ステージ03セリフ", 24, true);
        }
        // TenKeyClear only sets commenttenky; the clear is committed here on the following back
        // press, so mastarend is true before EndStartCol can run.
        if (commenttenky)
        {
            mastarend = true;
            commenttenky = false;
            tenkeyclear = true;
            UpscreenClose(true);
        }
        if (lastmoveevent == 1)
        {
            lastmoveevent++;
            StartCoroutine(LastFade());
        }
        else if (lastmoveevent == 3)
        {
            StartCoroutine(Clear_three());
        }
        // Armed by tapping a locked drawer while holding the ruler. Up-screen events are stopped
        // while AnimJyogi plays, and AnimJyogi resumes them and unlocks the drawers when it ends.
        if (firstrula)
        {
            firstrula = false;
            UpEventStop(true);
            StartCoroutine(AnimJyogi());
        }
        // Second half of the talk: after GirlTalkEvent raised girlevent to 1, backing out hides
        // the girl, shows the glass close-up and plays the girl fade forward. girlevent is left at
        // 2 until LocationEvent.
        if (girlswichion)
        {
            if (girlevent == 1)
            {
                UpscreenClose(true);
                if (girlevent < 2)
                {
                    girlevent++;
                }
                girlswichion = false;
                kannaizugirlevent = false;
                st03.girl.SetActive(false);
                UpscreenShow("UP_Scr00_Glass", "upscreen", false);
                st03tween.girl_bace_obj.PlayForward();
            }
        }

        // With no up screen shown, the screen 5 and screen 1 props are put back to their default
        // states. Each group is touched only when its checked reference is assigned.
        if (!up_screen.isUp)
        {
            if (st03up.scr05_UP_Switchboard_03 != null)
            {
                st03up.scr05_UP_Switchboard_01.SetActive(true);
                st03up.scr05_UP_Switchboard_03.SetActive(false);
            }
            if (st03up.scr05_shelfdrawer_under != null)
            {
                st03up.scr05_shelfdrawer_top.SetActive(false);
                st03up.scr05_shelfdrawer_under.SetActive(false);
                st03up.scr05_shelfdrawer_toplittle.SetActive(false);
                st03up.scr05_shelfdrawer_underlittle.SetActive(false);
                st03up.scr05_books_01.SetActive(true);
                st03up.scr05_books_02.SetActive(false);
            }
            if (st03up.scr05_poster_ruler != null)
            {
                st03up.scr05_poster_ruler.SetActive(false);
            }
            if (st03up.scr01_poster_ruler != null)
            {
                st03up.scr01_poster_ruler.SetActive(false);
            }
        }
    }
    private IEnumerator IOPMove()
    {
        lastmoveevent++;
        // The blocker stays active across both fades and the move to location 04.
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        LocationMove("04");
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03終了", 0, true);
    }

    private IEnumerator LastFade()
    {
        UpscreenClose(true);
        // Hides the top and move tools and the right move button before fading out, then shows the
        // black screen object while faded out so it remains after fading back in.
        ui.tool.top.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
        ui.tool.move.btn_right.SetActive(false);
        lastmoveevent++;
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(2f));
        st03.scr04_black_screen.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(0.5f));
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03終了", 3, true);
    }
    /* コマンド系  */
    public void ZoomUpCaceOrEvent()
    {
        // Without the parts attached, a tap opens the next wagon close-up. With them, each tap
        // advances setkanagint, first opening the case and then giving the ruler.
        if (setkanagu)
        {
            if (setkanagint == 1)
            {
                setkanagint++;
                st03up.scr00_pencaseclose.SetActive(false);
                st03up.scr00_kanagusetup.SetActive(false);
                AudioController.Play("zipper");
            }
            else if (setkanagint == 2)
            {
                setkanagint++;
                ItemGet("item_Ruler", false, true);
                UpscreenShow("item_Ruler", "upscreen", false);
                TextShow("アイテムゲット時St03", 2, true);
                st03up.scr00_jyogi.SetActive(false);
            }

        }
        else
        {
            OnUpCommon("UP_Scr01_Wagon_next");
        }
    }

    public void SetKanag()
    {
        if (!setkanagu)
        {
            // Needs "item_CaseParts_u" in the item state. On success the count goes from 0 to 1,
            // the parts are consumed and the view steps back with UpscreenBack.
            if (item.item_state.Contains("item_CaseParts_u"))
            {
                setkanagint++;
                setkanagu = true;
                ItemUse("item_CaseParts");

                st03up.scr00_kanagusetupup.SetActive(true);
                st03up.scr00_kanagusetup.SetActive(true);
                AudioController.Play("attachment");

                UpscreenBack();
            }
            else
            {
                TextShow("ステージ03セリフ", 2, true);
            }
        }
    }
    public void GirlTalkEvent()
    {
        // After the return visit, the first talk shows text 17 and any later talk shows text 20.
        // The first-ever talk instead disables the girl's collider and sets girlswichion, so that
        // BackBtnAction finishes the event.
        if (girltalrktoday)
        {
            if (!secondecomment)
            {
                secondecomment = true;
                TextShow("ステージ03セリフ", 17, true);
            }
            else
            {
                TextShow("ステージ03セリフ", 20, true);
            }

        }
        else
        {
            st03col.scr00_girl_col.enabled = false;
            girlswichion = true;
            girlevent++;
            TextShow("ステージ03セリフ", 12, true);
        }
    }

    public void Scr01PosterRuler()
    {
        if (item.item_state.Contains("item_Ruler_u"))
        {
            st03up.scr01_poster_ruler.SetActive(!st03up.scr01_poster_ruler.activeSelf);
        }
    }

    public void EndStartCol()
    {
        // Before the keypad is committed, this opens the keypad close-up. Afterwards it stops
        // up-screen events and runs TenKeyAnim, which fades the music over 1 s and starts IOPMove.
        if (mastarend)
        {
            UpEventStop(true);
            StartCoroutine(TenKeyAnim());
        }
        else
        {
            OnUpCommon("UP_Scr05_TenKey_St03");
        }

    }
    public void GetKanagu()
    {
        UpscreenShow("item_CaseParts", "upscreen", false);
        TextShow("アイテムゲット時St03", 0, true);
        ItemGet("item_CaseParts", false, true);
        st03col.scr05_kanagu_col.enabled = false;
        st03.kira.SetActive(false);
    }

    public void Scr05ShelfDraweeerTop()
    {
        if (!shelflock)
        {
            // Holding the ruler only arms firstrula and shows text 7; the unlock itself happens in
            // BackBtnAction through AnimJyogi. Without the ruler, the other drawer's peek view is
            // hidden first, so at most one peek view shows.
            if (item.item_state.Contains("item_Ruler_u"))
            {
                if (!firstrula)
                {
                    firstrula = true;
                }
                TextShow("ステージ03セリフ", 7, true);
            }
            else
            {
                if (st03up.scr05_shelfdrawer_underlittle.activeSelf)
                {
                    st03up.scr05_shelfdrawer_underlittle.SetActive(false);
                }
                deskreset = true;
                st03up.scr05_shelfdrawer_toplittle.SetActive(!st03up.scr05_shelfdrawer_toplittle.activeSelf);
                AudioController.Play("drawer_close");
                TextShow("ステージ03セリフ", 22, true);
            }
        }
        else
        {
            // Once unlocked, opening one drawer closes the other, so these taps leave at most one
            // of the two shown open.
            if (st03up.scr05_shelfdrawer_under.activeSelf)
            {
                st03up.scr05_shelfdrawer_under.SetActive(false);
            }
            st03up.scr05_shelfdrawer_top.SetActive(!st03up.scr05_shelfdrawer_top.activeSelf);
            AudioController.Play("drawer");
        }
    }

    public void Scr05ShelfDraweeerUnder()
    {
        // The books are reset to their first view on every tap, before the lock check.
        st03up.scr05_books_01.SetActive(true);
        st03up.scr05_books_02.SetActive(false);
        if (!shelflock)
        {
            if (item.item_state.Contains("item_Ruler_u"))
            {
                if (!firstrula)
                {
                    firstrula = true;
                }
                TextShow("ステージ03セリフ", 7, true);
            }
            else
            {
                if (st03up.scr05_shelfdrawer_toplittle.activeSelf)
                {
                    st03up.scr05_shelfdrawer_toplittle.SetActive(false);
                }
                deskreset = true;
                st03up.scr05_shelfdrawer_underlittle.SetActive(!st03up.scr05_shelfdrawer_underlittle.activeSelf);
                AudioController.Play("drawer_close");
                TextShow("ステージ03セリフ", 22, true);
            }
        }
        else
        {
            if (st03up.scr05_shelfdrawer_top.activeSelf)
            {
                st03up.scr05_shelfdrawer_top.SetActive(false);
            }
            st03up.scr05_shelfdrawer_under.SetActive(!st03up.scr05_shelfdrawer_under.activeSelf);
            AudioController.Play("drawer");
        }
    }

    /// <summary>
    /// Plays the animation twice, each pass as 0.3 s, 0.3 s and 0.5 s frame steps, about 2.2 s in
    /// all. It then hides both peek views, resumes up-screen events and sets shelflock.
    /// </summary>
    private IEnumerator AnimJyogi()
    {
        TextClose();
        AudioController.Play("gachagacha");
        st03up.scr05_jyougi_01.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        st03up.scr05_jyougi_01.SetActive(false);
        st03up.scr05_jyougi_02.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        st03up.scr05_jyougi_02.SetActive(false);
        st03up.scr05_jyougi_01.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        st03up.scr05_jyougi_01.SetActive(false);
        AudioController.Play("gachagacha");
        st03up.scr05_jyougi_01.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        st03up.scr05_jyougi_01.SetActive(false);
        st03up.scr05_jyougi_02.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        st03up.scr05_jyougi_02.SetActive(false);
        st03up.scr05_jyougi_01.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        st03up.scr05_jyougi_01.SetActive(false);
        st03up.scr05_shelfdrawer_toplittle.SetActive(false);
        st03up.scr05_shelfdrawer_underlittle.SetActive(false);
        UpEventStop(false);
        shelflock = true;
    }

    public void GetKeySt03()
    {
        st03up.scr05_in_key.SetActive(false);
        ItemGet("item_Key_St03", false, true);
        UpscreenShow("item_Key_St03", "upscreen", false);
        TextShow("アイテムゲット時St03", 4, true);
    }

    public void GetOutBooks()
    {
        // Both book views are toggled together, which keeps them opposite as long as exactly one
        // is active, as Scr05ShelfDraweeerUnder and BackBtnAction leave them.
        st03up.scr05_books_01.SetActive(!st03up.scr05_books_01.activeSelf);
        st03up.scr05_books_02.SetActive(!st03up.scr05_books_02.activeSelf);
        AudioController.Play("file_liftup");
    }

    public void GetMap()
    {
        st03up.scr05_in_map.SetActive(false);
        ItemGet("item_Map", false, true);
        UpscreenShow("item_Map", "upscreen", false);
        TextShow("アイテムゲット時St03", 6, true);
    }

    public void Scr05PosterRuler()
    {
        if (item.item_state.Contains("item_Ruler_u"))
        {
            st03up.scr05_poster_ruler.SetActive(!st03up.scr05_poster_ruler.activeSelf);
        }
    }

    public void HaidenLockOpne()
    {
        // The first tap with the key consumes it and sets haidenlock. Later taps toggle the two
        // switchboard views against each other, and BackBtnAction restores view 01 when no up
        // screen is shown.
        if (!haidenlock)
        {
            if (item.item_state.Contains("item_Key_St03_u"))
            {
                ItemUse("item_Key_St03");
                haidenlock = true;
                AudioController.Play("key");
            }
            else
            {
                TextShow("共通セリフ", 10, true);

            }
        }
        else
        {
            st03up.scr05_UP_Switchboard_01.SetActive(!st03up.scr05_UP_Switchboard_01.activeSelf);

            st03up.scr05_UP_Switchboard_03.SetActive(!st03up.scr05_UP_Switchboard_03.activeSelf);
            AudioController.Play("switchboard_open");
        }
    }

    public void HaidenSwichOnOff()
    {
        // Swaps the switch button for the red lamp on both the scene and the close-up, shows the
        // vanish object and disables the dummy keypad collider.
        st03up.scr05_haidenbutton.SetActive(false);
        st03.scf05_right_red.SetActive(true);
        st03up.scr05_btns_vanish.SetActive(true);
        st03up.scr05_right_redbutton.SetActive(true);
        st03col.scr05_tenkey_damy_col.enabled = false;
        AudioController.Play("attachment");
    }

    public void NotEnelgy()
    {
        TextShow("ステージ03セリフ", 0, true);
    }

    public void TenKeyClear()
    {
        // Shows the green lamp in place of the red one on both views; the ending starts only after
        // the next back press, not here.
        commenttenky = true;
        AudioController.Play("clear_green");
        st03up.scr05_left_greenbutton.SetActive(true);
        st03up.scr05_right_redbutton.SetActive(false);
        st03.scf05_right_red.SetActive(false);
        st03.scf05_left_greenbutton.SetActive(true);
        TextShow("共通セリフ", 0, true);
    }
    private IEnumerator TenKeyAnim()
    {
        UpEventStop(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(1f);
        AudioController.StopMusic(1f);
        StartCoroutine(IOPMove());
    }
    public void MapLook()
    {
        // Viewing the map marks the girl as seen even when girlevent is past 0. She is made
        // visible only at 0, and text 9 shows only when the map view has just been opened.
        kannaizugirlevent = true;
        st03up.map_next.SetActive(!st03up.map_next.activeSelf);
        if (girlevent == 0)
        {
            st03.girl.SetActive(true);
            if (st03up.map_next.activeSelf)
            {
                TextShow("ステージ03セリフ", 9, true);
            }
        }
    }

    private IEnumerator Clear_three()
    {
        // Reached from BackBtnAction once lastmoveevent is 3; waits 0.8 s before starting
        // StageClear.
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(StageClear());
    }
    [System.Serializable]
    public class St03Obj
    {
        public GameObject kira;
        public GameObject girl;
        public GameObject scf05_left_greenbutton;
        public GameObject scf05_right_red;
        public GameObject scr04_black_screen;
    }

    [System.Serializable]
    public class St03UpObj
    {
        public GameObject scr00_pencaseclose;
        public GameObject scr00_jyogi;
        public GameObject scr00_kanagusetupup;
        public GameObject scr00_kanagusetup;

        public GameObject scr05_shelfdrawer_top;
        public GameObject scr05_shelfdrawer_under;
        public GameObject scr05_shelfdrawer_toplittle;
        public GameObject scr05_shelfdrawer_underlittle;
        public GameObject scr05_jyougi_01;
        public GameObject scr05_jyougi_02;

        public GameObject scr05_in_key;
        public GameObject scr05_in_map;
        public GameObject scr05_books_01;
        public GameObject scr05_books_02;

        public GameObject scr01_poster_ruler;
        public GameObject scr05_poster_ruler;

        public GameObject scr05_UP_Switchboard_01;
        public GameObject scr05_UP_Switchboard_03;

        public GameObject scr05_haidenbutton;
        public GameObject scr05_left_greenbutton;
        public GameObject scr05_right_redbutton;

        public GameObject map_next;
        public GameObject scr05_btns_vanish;
    }
    [System.Serializable]
    public class St03ColObj
    {
        public Collider scr05_kanagu_col;
        public Collider scr05_tenkey_damy_col;
        public Collider scr00_girl_col;
    }
    [System.Serializable]
    public class St03TweenObj
    {
        public TweenAlpha girl_bace_obj;
    }
}
