/*
 * Shrinks this RectTransform inward by the platform's safe-area insets once at start, so its
 * contents stay clear of notches and rounded corners.
 */
using UnityEngine;
using EvriDor.Managers;
using welvabex;

public class YTDD_FitSafeArea : MonoBehaviour
{
    private RectTransform _selfRect;

    private struct SafeArea
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    void Start()
    {
        _selfRect = GetComponent<RectTransform>();
        welvabex.Rect adaptArea = LyGames.getSafeInsets();
        // offsetMax moves in by (right, top) and offsetMin moves in by (left, bottom), so an inset
        // of 44 pulls the matching edge 44 units inward.
        _selfRect.offsetMax -= new Vector2(adaptArea.right, adaptArea.top);
        _selfRect.offsetMin += new Vector2(adaptArea.left, adaptArea.bottom);
    }
}
