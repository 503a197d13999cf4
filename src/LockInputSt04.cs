/*
 * Drives a five-dial combination lock. Each button press advances one dial's counter, wrapping at
 * that dial's sprite count, and after every press all counters are compared with the answer list.
 * Update then waits until the matching combination has stayed set for half a second while the lock
 * zoom screen is up. It then plays the key sound, disables every button collider and fires the
 * serialized okevent, which happens at most once because isok is never cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LockInputSt04 : MonoBehaviour
{
    public Manager04 mana;
    [SerializeField]
    private UnityEvent okevent;
    public List<SpriteController> btns = new List<SpriteController>();
    public List<GameObject> btnsobj = new List<GameObject>();
    public List<Collider> btncols = new List<Collider>();
    private List<int> btncnt = new List<int> { 0, 0, 0, 0, 0 };
    private List<int> answers = new List<int> { 2, 0, 9, 2, 9 };

    private bool isclear;
    private bool isok;
    private float nontime;

    void Update()
    {
        if (mana.up_screen.now_up == "UP_Scr07_Zoom_lock")
        {
            if (isclear)
            {
                if (!isok)
                {
                    nontime += Time.deltaTime;
                    // The wait restarts whenever the lock screen is left or a later press breaks
                    // the match, because both paths set nontime back to 0.
                    if (nontime >= 0.5f)
                    {
                        isok = true;
                        AudioController.Play("key");
                        for (int i = 0; i < btncols.Count; i++)
                        {
                            btncols[i].enabled = false;
                        }
                        okevent.Invoke();
                    }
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
        AudioController.Play("tenkey_02");
        btnsobj[num].transform.localScale = new Vector2(0.9f, 0.9f);
        btncnt[num]++;
        // Wrap example: with 10 sprites, a counter at 9 becomes 10 here and resets to 0, so the
        // dial cycles through sprite indices 0 to 9.
        if (btncnt[num] == btns[num].sprite.Count)
        {
            btncnt[num] = 0;
        }
        btns[num].ChangeNum(btncnt[num]);
        BtnCheck();
        // The button shrinks to 0.9 at once and returns to full size 0.1 s later in Buttonchange.
        StartCoroutine(Buttonchange(num));
    }

    private IEnumerator Buttonchange(int num)
    {
        yield return new WaitForSeconds(0.1f);

        btnsobj[num].transform.localScale = new Vector2(1, 1);
    }

    private void BtnCheck()
    {
        if (MyExtention.ListEqual(btncnt, answers))
        {
            isclear = true;
        }
        else
        {
            isclear = false;
            nontime = 0;
        }
    }
}
