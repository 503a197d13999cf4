/*
 * Handles a three-digit keypad: a press records its digit, shows the pressed image, locks all
 * keys, and after 0.1 s compares the entry with answers. A wrong third digit plays an error sound,
 * fires errorevent and clears the entry, while a match sets isclear. Update then sends okevent
 * after 0.5 s with the UP_Scr01_DoorTenkey screen up, and keys unlock 0.1 s after each check
 * unless all three digits are in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InputSt01 : MonoBehaviour
{
    public Manager01 mana;


    [SerializeField] UnityEvent okevent;
    [SerializeField] UnityEvent errorevent;

    public List<Sprite> btns = new List<Sprite>();
    public List<Collider> btncols = new List<Collider>();

    public List<GameObject> push_btn = new List<GameObject>();

    /// <summary>
    /// Digits in press order, stored at index pushcount; a 0 marks a slot still empty.
    /// </summary>
    List<int> btncnt = new List<int>() { 0, 0, 0 };
    List<int> answers = new List<int>() { 2, 5, 1 };

    bool isclear;
    bool isok;

    float nontime;
    int pushcount;

    void Update()
    {
        if (mana.up_screen.now_up == "UP_Scr01_DoorTenkey")
        {
            if (isclear && !isok)
            {
                nontime += Time.deltaTime;
                if (nontime >= 0.5f)
                {
                    // isok is never cleared, so okevent fires only once; switching to another
                    // screen zeroes nontime and restarts the 0.5 s wait.
                    isok = true;
                    for (int ic = 0; ic < btncols.Count; ic++)
                    {
                        btncols[ic].enabled = false;
                    }
                    okevent.Invoke();
                }
            }
        }
        else
        {
            nontime = 0;
        }
    }
    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_01");
        push_btn[num - 1].SetActive(true);
        btncnt[pushcount] = num;
        pushcount++;
        // Locking every key until PushAnimAfter keeps a new press from landing mid-check.
        for (int ic = 0; ic < btncols.Count; ic++)
        {
            btncols[ic].enabled = false;
        }
        StartCoroutine(PushAnimEnd(num - 1));
    }
    IEnumerator PushAnimEnd(int i)
    {
        yield return new WaitForSeconds(0.1f);
        push_btn[i].SetActive(false);

        BtnCheck();
    }

    void BtnCheck()
    {
        if (MyExtention.ListEqual(btncnt, answers))
        {
            isclear = true;
        }
        else
        {
            isclear = false;
            nontime = 0;

            if (pushcount == 3)
            {
                AudioController.Play("error_01");
                errorevent.Invoke();
                pushcount = 0;
                btncnt = new List<int>() { 0, 0, 0 };
            }
        }

        StartCoroutine(PushAnimAfter());
    }
    IEnumerator PushAnimAfter()
    {
        yield return new WaitForSeconds(0.1f);
        // A wrong third digit has already reset pushcount, so a correct code keeps the keys off:
        // Update then sends okevent.
        if (pushcount == 3) yield break;
        for (int ic = 0; ic < btncols.Count; ic++)
        {
            btncols[ic].enabled = true;
        }
    }
}
