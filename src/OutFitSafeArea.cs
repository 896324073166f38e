/*
 * Applies the SDK's safe-area insets to this UI rect once, at Start: right and top move offsetMax,
 * and left and bottom move offsetMin the other way.
 */
using welvabex;
using UnityEngine;

public class OutFitSafeArea : MonoBehaviour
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
        welvabex.Rect safeArea = LyGames.getSafeInsets();

        _selfRect.offsetMax += new Vector2(safeArea.right, safeArea.top);
        _selfRect.offsetMin -= new Vector2(safeArea.left, safeArea.bottom);
    }
}
