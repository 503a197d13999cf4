/*
 * Runs a five-button puzzle in which each button steps through its sprite frames and an OK press
 * checks the chosen frames against a fixed answer list. OnBtn advances one button's frame index in
 * btncnt, and BtnCheck compares btncnt with answers. A wrong answer resets every button and shows
 * a dialogue line at once. A right answer only sets isclear; Update then finishes the success
 * sequence after a short delay, and only while the "UP_Scr04_EPT" up-screen is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EPTInputSt05 : MonoBehaviour
{
    public Manager05 mana;

    [SerializeField] UnityEvent okevent;

    public List<SpriteController> btns = new List<SpriteController>();

    public List<Collider> btncols = new List<Collider>();

    /// <summary>
    /// Current frame index of each button. OnBtn indexes both this list and btns with the same
    /// number, so this list must have an entry for every button used.
    /// </summary>
    List<int> btncnt = new List<int>() { 0, 0, 0, 0, 0 };

    /// <summary>
    /// Target frame index for each button, compared position by position with btncnt.
    /// </summary>
    List<int> answers = new List<int>() { 0, 1, 0, 1, 1 };

    public GameObject insertbutton;

    private bool isclear;

    private bool isok;

    private int pushcount;

    /// <summary>
    /// Seconds counted since a correct check while this up-screen is open. Showing any other screen
    /// resets it, so the 0.5 s delay starts over on return.
    /// </summary>
    private float nontime;

    private void Update()
    {
        if (mana.up_screen.now_up == "UP_Scr04_EPT")
        {
            // isok latches once the success sequence has run, so it fires only once.
            if (isclear && !isok)
            {
                nontime += Time.deltaTime;
                if (nontime >= 0.5f)
                {
                    insertbutton.SetActive(false);
                    isok = true;
                    AudioController.Play("pour");
                    for(int i = 0; i < btncols.Count;i++)
                    {
                        btncols[i].enabled = false;
                    }
                    okevent.Invoke();
                    for (int i = 0; i < btns.Count; i++)
                    {
                        btns[i].ChangeNum(0);
                    }
                }
            }
        }
        else
        {
            nontime = 0;
        }
    }


    /// <summary>
    /// Called with a button index. The frame index wraps at the button's sprite count: a button
    /// with 3 sprites goes 0, 1, 2, 0.
    /// </summary>
    public void OnBtn(int num)
    {
        mana.TextClose();
        pushcount++;
        // The insert button appears only on the first press after a reset, because BtnCheck sets
        // pushcount back to 0.
        if (pushcount == 1)
        {
            insertbutton.SetActive(true);
        }
        btncnt[num]++;
        if (btncnt[num] == btns[num].sprite.Count)
        {
            btncnt[num] = 0;
        }
        btns[num].ChangeNum(btncnt[num]);
    }

    public void OnOkBtn()
    {
        BtnCheck();
    }

    void BtnCheck()
    {
        // On a match nothing else happens here; Update hides the insert button, disables the
        // colliders and fires okevent after the delay.
        if (MyExtention.ListEqual(btncnt, answers))
        {
            isclear = true;
        }
        else
        {
            isclear = false;
            nontime = 0;
            pushcount = 0;
            insertbutton.SetActive(false);
            // The list is replaced with fresh zeros, so the next presses start every button from
            // frame 0 again.
            btncnt = new List<int>() { 0, 0, 0, 0, 0 };
            for (int i = 0; i < btns.Count; i++)
            {
                btns[i].ChangeNum(0);
            }
            mana.TextShow("ステージ05セリフ",8,true);
        }
    }
}
