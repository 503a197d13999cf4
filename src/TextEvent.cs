/*
 * Defines dialogue data assets. A TextEvent names an event, sets whether it is logged and lists
 * lines, each with speaker, face, situation, position 0–2, colour and tags.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextEvent : ScriptableObject {
    public string event_name;
    public bool text_log = true;

    public List< TextParameter > parameters = new List< TextParameter >();
}

[System.Serializable]
public class TextParameter
{
    public SelectCharacter character;
    public SelectCharaFace charaface;
    public SelectSituation situation;

    [Range( 0, 2 )]
    public int text_position;
    [TextArea( 3, 3 )]
    public string text;
    public Color text_color  = Color.white;
    public List< TextTag > tags;
}

[System.Serializable]
public class TextTag
{
    public string target;
    [Tooltip("おぱんつ")]
    public string tag_code;
}
