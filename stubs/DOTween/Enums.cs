// Stand-in for DOTween: the callback delegate and the ease and loop enums.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear, OutQuad, InOutQuad, InOutQuart
    }

    public enum LoopType
    {
        Restart, Yoyo
    }
}
