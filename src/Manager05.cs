/// <summary>
/// Stage 05. Its keypads need only the base.
/// </summary>
public class Manager05 : GameManager
{
}
