/*
 * Does the opposite of YTDD_FitSafeArea: it grows this RectTransform outward by the safe-area
 * insets once at start, so it reaches past the safe area to the screen edges.
 */
using UnityEngine;
using EvriDor.Managers;
using welvabex;

public class YTDD_OutFitSafeArea : MonoBehaviour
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
        // The signs are reversed from YTDD_FitSafeArea, so an inset of 44 pushes the matching edge
        // 44 units outward.
        _selfRect.offsetMax += new Vector2(adaptArea.right, adaptArea.top);
        _selfRect.offsetMin -= new Vector2(adaptArea.left, adaptArea.bottom);
    }
}
