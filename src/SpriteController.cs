using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button or dial that shows one of its sprites.
/// </summary>
public class SpriteController : MonoBehaviour
{
    public List<Sprite> sprite = new List<Sprite>();

    public void ChangeNum(int num)
    {
        GetComponent<SpriteRenderer>().sprite = sprite[num];
    }
}
