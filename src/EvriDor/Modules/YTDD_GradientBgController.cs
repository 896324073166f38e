/*
 * Writes the two gradient colours, _TopColor and _BottomColor, into the material of one of several
 * renderers. SetColors applies colours supplied by the caller to the RawImage's material.
 * SetMatColors and SetImageMatColors first call YTDD_MatColorManager.SetBackgroundColor(true),
 * then read its BgTopColor and BgBottomColor into the MeshRenderer or SpriteRenderer material.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;

namespace EvriDor.Modules
{
	public class YTDD_GradientBgController : MonoBehaviour
	{
        public RawImage bgImage;
        public Material bgMaterial;
        public CanvasRenderer cRenderer;
        public SpriteRenderer sRenderer;
        public MeshRenderer mRenderer;
        public Image image;
        
        public void SetColors(Color top, Color bottom)
        {
            bgImage.material.SetColor("_TopColor", top);
            bgImage.material.SetColor("_BottomColor", bottom);
            
            Debug.Log("Current bg colors: " + "Top: " + top + " Bottom: " + bottom);
        }
        
        private void SetMatColor(Color top, Color bottom)
        {
            mRenderer.material.SetColor("_TopColor", top);
            mRenderer.material.SetColor("_BottomColor", bottom);
        }

        public void SetMatColors()
        {
            YTDD_MatColorManager.Instance.SetBackgroundColor(true);
            SetMatColor(YTDD_MatColorManager.Instance.BgTopColor, YTDD_MatColorManager.Instance.BgBottomColor);
        }

        public void SetImageMatColors()
        {
            YTDD_MatColorManager.Instance.SetBackgroundColor(true);
            sRenderer.material.SetColor("_TopColor", YTDD_MatColorManager.Instance.BgTopColor);
            sRenderer.material.SetColor("_BottomColor", YTDD_MatColorManager.Instance.BgBottomColor);
            // The Image is given the SpriteRenderer's material, so both draw the same gradient.
            image.material = sRenderer.material;
        }
	}
}
