/// <summary>
/// The two game modes: NORMAL is 0 and VS_CPU is 1, by declaration order.
/// </summary>
public enum GAME_MODES
{
    NORMAL,
    VS_CPU
}
