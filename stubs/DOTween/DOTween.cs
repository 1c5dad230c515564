// Plain stand-in for the DOTween library: the game's scripts only name its namespace.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
