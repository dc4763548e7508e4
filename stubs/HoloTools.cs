// Stand-in for the HoloTools helper library: the game imports the namespace but uses nothing in it.
namespace HoloTools
{
    // A using directive needs the namespace to exist, so it holds this one empty marker.
    public static class HoloToolsMarker
    {
    }
}
