public class GameEngine
{
    /// <summary>
    /// The stage being played, -1 on the start screen. The stage select sets it before a stage
    /// loads.
    /// </summary>
    public static int stage_num = -1;
}
