// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions, ShortcutExtensions46), written from the game's calls: each tweens one property of its object; DOKill stops that object's tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => Tween.Kill(target, complete);

        /// <summary>
        /// The snapping argument is ignored in this stub and in every other shortcut here that
        /// takes one. In DOTween, true makes the tween smoothly snap its values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.position, v => target.position = v, endValue, duration, Tween.Lerp);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, duration, Tween.Lerp);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration, Tween.Lerp);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Tween.LerpAngles);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.localScale, v => target.localScale = v, endValue, duration, Tween.Lerp);

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.intensity, v => target.intensity = v, endValue, duration, Tween.Lerp);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.alpha, v => target.alpha = v, endValue, duration, Tween.Lerp);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.color.a, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v), endValue, duration, Tween.Lerp);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.color, v => target.color = v, endValue, duration, Tween.Lerp);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => Tween.Start(new Tweener(), target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, Tween.Lerp);

        public static Tweener DOFlexibleSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => new Vector2(target.flexibleWidth, target.flexibleHeight), v => { target.flexibleWidth = v.x; target.flexibleHeight = v.y; }, endValue, duration, Tween.Lerp);

        /// <summary>
        /// The snapping argument is ignored here too, so anchored positions are never rounded,
        /// unlike DOTween, where true snaps them to whole numbers.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Tween.Lerp);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.anchoredPosition.x, v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration, Tween.Lerp);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tween.Start(new Tweener(), target, () => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration, Tween.Lerp);
    }
}
