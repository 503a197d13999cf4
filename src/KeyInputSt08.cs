using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The signboard's six key positions: each button cycles one position, and the check compares them
/// with the answer.
/// </summary>
public class KeyInputSt08 : MonoBehaviour
{
    public Manager08 mana;

    [SerializeField] UnityEvent okevent;

    [SerializeField] UnityEvent ngevent;

    public List<SpriteController> btns = new List<SpriteController>();

    List<int> answers = new List<int>() { 3, 1, 4, 1, 5, 9 };

    public void OnBtn(int num)
    {
        AudioController.Play("tenkey_02");
        mana.setkeyobj[num]++;
        if (mana.setkeyobj[num] == btns[num].sprite.Count)
        {
            mana.setkeyobj[num] = 0;
        }
        btns[num].ChangeNum(mana.setkeyobj[num]);
    }

    public void BtnCheck()
    {
        if (MyExtention.ListEqual(mana.setkeyobj, answers))
        {
            okevent.Invoke();
        }
        else
        {
            ngevent.Invoke();
        }
    }
}
