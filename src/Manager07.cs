/// <summary>
/// Stage 07. Its keypads need only the base.
/// </summary>
public class Manager07 : GameManager
{
}
