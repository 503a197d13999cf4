/*
 * Runs a three-digit keypad: each press is recorded in order, the colliders are switched off
 * during a short press animation, and then the entry is checked against the stored code. A
 * matching entry triggers the success event from Update after a delay, while a full wrong entry
 * fires the error event and starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class InputSt021 : MonoBehaviour {
    public Manager02 mana;
    [SerializeField] UnityEvent okevent;
    [SerializeField] UnityEvent errorevent;
    public List<Sprite> btns = new List<Sprite>();
    public List<Collider> btncols = new List<Collider>();
    List<int> btncnt = new List<int>() { 0, 0, 0 };
    /// <summary>
    /// The expected sequence; btncnt slots are filled left to right, using pushcount as the index.
    /// </summary>
    List<int> answers = new List<int>() { 3, 9, 5 };
    public List<GameObject> push_btn = new List<GameObject>();

    bool isclear;
    bool isok;
    float nontime;
    int pushcount;

    void Update() {
        // Leaving this screen resets nontime, so the 0.5 s success delay starts again when the
        // player returns. isok makes the success branch run only once.
        if(mana.up_screen.now_up == "UP_Scr01_DoorTenkey") {
            if(isclear) {
                if(!isok) {
                    nontime += Time.deltaTime;
                    if(nontime >= 0.5f) {
                        isok = true;
                        AudioController.Play("clear_green");
                        foreach(var item in btncols) {
                            item.enabled = false;
                        }
                        okevent.Invoke();
                    }
                }
            }
        } else {
            nontime = 0;
        }
    }

    /// <summary>
    /// num is 1-based: pressing 3 shows push_btn[2] and stores 3 in slot pushcount.
    /// </summary>
    public void OnBtn(int num) {
        AudioController.Play("tenkey_01");
        push_btn[num - 1].SetActive(true);
        btncnt[pushcount] = num;
        pushcount++;
        foreach(var item in btncols) {
            item.enabled = false;
        }
        StartCoroutine(PushAnimEnd(num - 1));
    }

    IEnumerator PushAnimEnd(int i) {
        yield return new WaitForSeconds(0.1f);
        push_btn[i].SetActive(false);
        BtnCheck();
    }

    void BtnCheck() {
        if(MyExtention.ListEqual(btncnt, answers)) {
            isclear = true;
        } else {
            isclear = false;
            nontime = 0;
            // After a wrong third digit, such as 3,9,4, the error fires and both the count and the
            // digits reset, so PushAnimAfter re-enables the buttons.
            if(pushcount == 3) {
                errorevent.Invoke();
                pushcount = 0;
                btncnt = new List<int>() { 0, 0, 0 };
            }
        }
        StartCoroutine(PushAnimAfter());
    }

    IEnumerator PushAnimAfter() {
        yield return new WaitForSeconds(0.1f);
        // After a third press (the right code), buttons stay off.
        if(pushcount == 3) {
            yield break;
        }
        foreach(var item in btncols) {
            item.enabled = true;
        }
    }

}
