/*
 * Runs a keypad in which each key press appends its index to a sequence and an OK press checks
 * that sequence against a four-entry code. During a press, the pressed key shrinks and every key
 * collider is disabled for 0.1 s, so a second press cannot land in that window. IBtnAfter then
 * restores the scale and re-enables the keys unless the puzzle is solved or a wrong entry is being
 * shown. A wrong OK clears the sequence, greys all keys and locks input for 0.5 s in INGAfter. A
 * correct OK fires okevent and leaves the keys disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KeyInputSt05 : MonoBehaviour
{
    public Manager05 mana;

    [SerializeField] UnityEvent okevent;

    [SerializeField] UnityEvent ngevent;

    public List<GameObject> btns = new List<GameObject>();

    public List<Collider> btncols = new List<Collider>();

    public GameObject okbtn;

    /// <summary>
    /// Key indices pressed since the last clear. It grows with every press until a wrong OK or
    /// Reset empties it.
    /// </summary>
    List<int> pushes = new List<int>();

    List<int> answers = new List<int>() { 0, 4, 4, 0 };

    private bool isclear;

    private bool isng;

    /// <summary>
    /// Empties the entered sequence only; colours, scales and flags are left as they are.
    /// </summary>
    public void Reset()
    {
        pushes.Clear();
    }

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_02");
        mana.TextClose();
        pushes.Add(num);
        // The shrink is undone by IBtnAfter after 0.1 s.
        btns[num].transform.localScale = new Vector2(0.9f, 0.9f);
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }
        StartCoroutine(IBtnAfter(num));
    }

    IEnumerator IBtnAfter(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].transform.localScale = new Vector2(1f, 1f);
        // Keys stay off after success and through a wrong entry's 0.5 s.
        if (isclear || isng) yield break;
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }

    /// <summary>
    /// The OK button shrinks here. Only INGAfter scales it back, so after a correct entry it stays
    /// shrunk.
    /// </summary>
    public void OnOkBtn()
    {
        okbtn.transform.localScale = new Vector2(0.9f, 0.9f);
        // Once the puzzle is solved, further OK presses do nothing.
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("key");
                isclear = true;
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                okevent.Invoke();
            }
            else
            {
                AudioController.Play("error");
                pushes.Clear();
                // isng keeps any IBtnAfter that is still pending from re-enabling the keys before
                // INGAfter does.
                isng = true;
                for (int i = 0; i < btns.Count; i++)
                {
                    btns[i].GetComponent<SpriteRenderer>().color = Color.gray;
                }
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                StartCoroutine(INGAfter());
            }
        }
    }

    IEnumerator INGAfter()
    {
        // After 0.5 s the key colours, the OK button scale and the colliders are restored, so the
        // player can enter a new code.
        yield return new WaitForSeconds(0.5f);
        isng = false;
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].GetComponent<SpriteRenderer>().color = Color.white;
            okbtn.transform.localScale = new Vector2(1f, 1f);
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
