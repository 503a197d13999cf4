/// <summary>
/// Stage 01. Its keypads need only the base.
/// </summary>
public class Manager01 : GameManager
{
}
