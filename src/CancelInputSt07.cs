/*
 * Checks a four-press code entered on buttons given by index. Each press lights its button and
 * disables that button's collider, then appends the index to the press history. After four presses
 * the history is compared with answers. A match disables every collider and invokes okevent. A
 * miss plays an error sound, clears the history, shows a line of text, lights every button and
 * locks them all, and INGAction restores them after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;

public class CancelInputSt07 : MonoBehaviour
{
    public Manager07    mana;

    // 全てのボタンを押した時に出す
    [SerializeField]
    private UnityEvent  okevent;

    public List<SpriteRenderer> btns        = new List<SpriteRenderer>();       // 光らせるボタン
    public List<Collider>       btncols     = new List<Collider>();             // 押せるボタン
    /// <summary>
    /// Button indices in the order they were pressed; cleared after each wrong attempt.
    /// </summary>
    private List<int>           btncnt      = new List<int>();
    /// <summary>
    /// The required press order; its length also sets how many presses make one attempt.
    /// </summary>
    private List<int>           answers     = new List<int>()
    {
        0,4,5,1
    };

    private bool    isclear;


    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_02");
        mana.TextClose();
        btncnt.Add(num);
        btns[num].enabled   = true;
        // Disabling the collider keeps this button from being pressed again in the same attempt
        // until INGAction re-enables it.
        btncols[num].enabled= false;

        BtnCheck();
    }

    private void BtnCheck()
    {
        // Once cleared, further presses are recorded but never judged again.
        if (isclear == false)
        {
            // Shorter sequences are left to grow; nothing is judged until the fourth press.
            if (btncnt.Count == answers.Count)
            {
                if (MyExtention.ListEqual(btncnt, answers))
                {
                    isclear = true;
                    for (int i = 0; i < btncols.Count; i++)
                    {
                        btncols[i].enabled  = false;
                    }
                    okevent.Invoke();
                }
                else
                {
                    AudioController.Play("error");
                    btncnt.Clear();
                    mana.TextShow("ステージ07セリフ", 2, true);
                    // Every button is lit as failure feedback, and all colliders stay off so no
                    // new attempt starts during it.
                    for (int i = 0; i < btns.Count; i++)
                    {
                        btns[i].enabled = true;
                    }
                    for (int i = 0; i < btncols.Count; i++)
                    {
                        btncols[i].enabled= false;
                    }

                    StartCoroutine(INGAction());
                }
                
            }
        }
    }

    IEnumerator INGAction()
    {
        yield return new WaitForSeconds(1f);

        // Unlights and unlocks every button, so the next attempt starts with all of them
        // pressable.
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].enabled = false;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
