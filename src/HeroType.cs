/// <summary>
/// Values 0 to 3 are the selectable heroes; EffectRobot is the shuriken clone.
/// </summary>
public enum HeroType
{
    HeroMan,
    HeroWoman,
    HeroCat,
    HeroViking,
    EffectRobot
}
