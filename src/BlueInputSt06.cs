/*
 * A shelf puzzle where each button press moves that button to its next state and color. Once
 * MyExtention.ListEqual reports that every state matches the answer list, and the shelf zoom view
 * stays open for half a second, the buttons are disabled and okevent fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BlueInputSt06 : MonoBehaviour
{
    public Manager06 mana;
    [SerializeField]
    UnityEvent okevent;
    public List<GameObject> btns = new List<GameObject>();
    public List<Collider> btncols = new List<Collider>();
    public List<Color> colorList = new List<Color>();
    /// <summary>
    /// Holds one state per button, from 0 to 4, indexed by the number OnBtn receives; the state
    /// also indexes colorList.
    /// </summary>
    List<int> btncnt = new List<int> { 0,0,0,0,0,0,0,0,0,};
    List<int> answers = new List<int> { 1, 2,1, 2,3,2, 3, 1,1 };
    bool isclear, isok;
    float nontime;



    void Update()
    {
        if (mana.up_screen.now_up == "UP_Zoom_Shelf")
        {
            if (isclear && isok == false)
            {

                // The timer only counts while the shelf zoom view is open, and leaving the view
                // resets it, so the half second must pass during one visit.
                nontime += Time.deltaTime;
                if (nontime >= 0.5f)
                {
                    // isok is set before anything else so the success steps run only once.
                    isok = true;
                    AudioController.Play("key");
                    for (int i = 0; i < btncols.Count; i++)
                    {
                        btncols[i].enabled = false;
                    }

                    okevent.Invoke();
                }
            }
        }else
        {
            nontime = 0;
        }


    }

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_01");
        btncnt[num]++;
        // States wrap after 4, so pressing a button in state 4 returns it to 0.
        if (btncnt[num] == 5)
        {
            btncnt[num] = 0;
        }
        btns[num].GetComponent<SpriteRenderer>().color = colorList[btncnt[num]];
        BtnCheck();
    }

    void BtnCheck()
    {
        if (MyExtention.ListEqual(btncnt, answers))
        {
            isclear = true;
        }else
        {
            isclear = false;
            // A wrong combination also restarts the delay.
            nontime = 0;
        }
    }
}
