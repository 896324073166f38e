// Stand-in for the DOTween tweening library (namespace DG.Tweening).
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
