/// <summary>
/// Steps of the block group drop animation.
/// </summary>
public enum BlockDropTweenState
{
    None,
    Wait,
    Drop,
    Bounce
}
