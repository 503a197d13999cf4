public enum SelectCharacter
{
    None,
}

public enum SelectCharaFace
{
    None,
}

public enum SelectSituation
{
    None,
    /// <summary>
    /// The block goes on after this line.
    /// </summary>
    Next,
}
