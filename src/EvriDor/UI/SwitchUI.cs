/*
 * Hides the left and right arrow objects when a drag starts on this element and shows them again
 * when the drag ends, keeping the dragging flag set in the meantime. It uses Unity's event-system
 * drag interfaces, so it only receives these calls on a raycast-targetable UI object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace EvriDor.UI
{
    public class SwitchUI : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public RectTransform[] elems;
        public RectTransform center;
        public GameObject toRight;
        public GameObject toLeft;


        private bool dragging = false;
        private void Update()
        {
        }

        void LerpEleToCenter(int position)
        {
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
            toLeft.SetActive(false);
            toRight.SetActive(false);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
            toLeft.SetActive(true);
            toRight.SetActive(true);
        }


    }
}
