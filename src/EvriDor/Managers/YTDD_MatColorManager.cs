/*
 * Picks a random pair of background colours from a fixed palette and exposes them as top and
 * bottom colours. The bottom colour is always the palette entry two places after the top one,
 * wrapping at the end of the array. Calling SetBackgroundColor(false) changes nothing, so both
 * colours keep their previous values.
 */
using EvriDor.Tools;
using UnityEngine;

namespace EvriDor.Managers
{
    /// <summary>
    /// Manage the visual attributions group of materials, e.g., background color
    /// </summary>
    public class YTDD_MatColorManager : WSingleton<YTDD_MatColorManager>
    {
        // Properties to store the colors
        public Color BgTopColor { get; private set; }
        public Color BgBottomColor { get; private set; }
        
        // Method to set the color
        public void SetBackgroundColor(bool isRandom)
        {
            if (isRandom)
            {
                // Pick a random color
                int index = Random.Range(0, backgroundColors.Length);
                BgTopColor = backgroundColors[index];
                // Wraps at the end of the 27-entry palette. For example, top index 26 gives bottom
                // index (26 + 2) % 27 = 1.
                index = (index + 2) % backgroundColors.Length;
                BgBottomColor = backgroundColors[index];
            }
        }

        private Color[] backgroundColors = {
            new Color(0.022f, 0.09f, 0.2f),

            new Color(0.03f, 0.03f, 0.03f),
            new Color(0.03f, 0.044f, 0.1f),
            new Color(0.09f, 0.045f, 0.1f),
            new Color(0.07f, 0.13f, 0.09f),

            new Color(0.2f, 0.088f, 0.088f),
            new Color(0.19f, 0.16f, 0.08f),
            new Color(0.108f, 0.1f, 0.034f),
            new Color(0.07f, 0.104f, 0.066f),

            new Color(0.055f, 0.105f, 0.09f),
            new Color(0.067f, 0.086f, 0.09f),

            new Color(0.03f, 0.057f, 0.065f),
            new Color(0.048f, 0.04f, 0.066f),
            new Color(0.08f, 0.054f, 0.057f),
            new Color(0.048f, 0.083f, 0.137f),

            new Color(0.028f, 0.08f, 0.128f),
            new Color(0.03f, 0.07f, 0.1f),
            new Color(0.07f, 0.05f, 0.055f),
            new Color(0.022f, 0.09f, 0.2f),
            new Color(0.014f, 0.128f, 0.089f),
            new Color(0.034f, 0.1f, 0.186f),
            new Color(0.085f, 0.034f, 0.048f),
            new Color(0.163f, 0.152f, 0.04f),

            new Color(0.043f, 0.12f, 0.09f),
            new Color(0.116f, 0.059f, 0.061f),
            new Color(0.06f, 0.126f, 0.14f),
            new Color(0.049f, 0.079f, 0.152f)
        };
    }
}
