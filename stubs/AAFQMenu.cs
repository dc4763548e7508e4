// Stand-in for the AAFQMenu debug overlay: only the flag the game sets.
public static class AAFQMenu
{
    public static bool debugRaycast;
}
