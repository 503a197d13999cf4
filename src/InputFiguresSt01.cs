/*
 * Handles a five-digit keypad: each press stores its digit, shows a pressed image and locks the
 * keys, and 0.1 s later checks the entry against answers. A wrong full entry fires errorevent and
 * starts over, while a match sets isclear. Update then fires okevent once the match has held 0.5 s
 * while the UP_Scr01_DoorTenkey screen is up. Keys unlock 0.1 s after each check unless all five
 * digits are in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InputFiguresSt01 : MonoBehaviour
{
    public Manager01 mana;


    [SerializeField] UnityEvent okevent;
    [SerializeField] UnityEvent errorevent;

    public List<Sprite> btns = new List<Sprite>();
    public List<Collider> btncols = new List<Collider>();

    public List<GameObject> push_btn = new List<GameObject>();

    /// <summary>
    /// Entered digits in press order, written at index pushcount; zeros mark slots not yet filled.
    /// </summary>
    List<int> btncnt = new List<int>() { 0, 0, 0, 0, 0 };
    List<int> answers = new List<int>() { 5, 8, 1, 8, 5 };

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
                // nontime is zeroed on each wrong check and whenever another screen is up, so
                // okevent waits for 0.5 s of unbroken time here; isok makes it fire only once.
                if (nontime >= 0.5f)
                {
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
        // num is 1-based, so key 1 uses push_btn[0].
        push_btn[num - 1].SetActive(true);
        btncnt[pushcount] = num;
        pushcount++;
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

            if (pushcount == 5)
            {
                errorevent.Invoke();
                pushcount = 0;
                btncnt = new List<int>() { 0, 0, 0, 0, 0 };
            }
        }

        StartCoroutine(PushAnimAfter());
    }
    IEnumerator PushAnimAfter()
    {
        yield return new WaitForSeconds(0.1f);
        // True only after a correct full entry, since a wrong one has reset pushcount to 0. Keys
        // then stay off.
        if (pushcount == 5) yield break;
        for (int ic = 0; ic < btncols.Count; ic++)
        {
            btncols[ic].enabled = true;
        }
    }
}
