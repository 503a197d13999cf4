/*
 * Drives a set of dials whose required values are 5, 5 and 6. Each press advances one dial and
 * wraps it back to 0 past its last sprite. The press also plays a short scale tween and locks all
 * buttons for 0.2 s, after which the values are compared with answers. A match only raises
 * isclear. Update fires okevent after the matching code has stayed on the "UP_Monitor_Tenkey"
 * screen for 0.5 s, and isok makes that happen once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;

public class SunInputSt06 : MonoBehaviour
{

    public Manager06    mana;

    // 全てのボタンを押した時に出す
    [SerializeField]
    private UnityEvent  okevent;

    public List<TweenScale> btnobjs;
    public List<SpriteController> btns = new List<SpriteController>();       // 光らせるボタン

    public List<Collider>   btncols = new List<Collider>();     // 押せるボタン
    /// <summary>
    /// Current value of each dial; all start at 0 and map to a sprite index.
    /// </summary>
    private List<int>       btncnt  = new List<int>()
    {
        0,0,0
    };
    private List<int> answers = new List<int>()
    {
        5,5,6
    };


    private bool            isclear;
    /// <summary>
    /// Latched when okevent fires, so the success sound and event happen once.
    /// </summary>
    private bool            isok;
    /// <summary>
    /// Seconds the matching code has stayed shown on the tenkey screen.
    /// </summary>
    private float           nontime;


    void	Update()
    {
        if (mana.up_screen.now_up == "UP_Monitor_Tenkey")
        {
            if (isclear && !isok)
            {
                nontime += Time.deltaTime;
                if (nontime >= 0.5f)
                {
                    isok = true;
                    AudioController.Play("key");
                    for (int i = 0; i < btncols.Count; i++)
                    {
                        btncols[i].enabled  = false;
                    }
                    okevent.Invoke();
                }
            }
        }
        else
        {
            // Leaving the screen restarts the wait, so the full 0.5 s must pass again on return.
            nontime  = 0;
        }
    }

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_01");
        btncnt[num]++;
        // With 10 sprites, a dial at 9 becomes 10 here and wraps to 0.
        if(btncnt[num] == btns[num].sprite.Count)
        {
            btncnt[num] = 0;
        }
		
        btns[num].ChangeNum(btncnt[num]);

        btnobjs[num].PlayForward();
        btns[num].GetComponent<TweenScale>().PlayForward();

        // Locked for the 0.2 s press animation so presses cannot overlap; the code is judged again
        // when it ends.
        isclear = false;
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }
        StartCoroutine(IBtnPush(num));
    }

    IEnumerator IBtnPush(int num)
    {
        // Holds the pressed scale 0.1 s, then reverses it for another 0.1 s before unlocking.
        yield return new WaitForSeconds(0.1f);

        btnobjs[num].PlayReverse();
        btns[num].GetComponent<TweenScale>().PlayReverse();

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
        BtnCheck();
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
            // A mismatch also restarts the delay, so a later match waits the full 0.5 s.
            nontime = 0;
        }
    }
}
