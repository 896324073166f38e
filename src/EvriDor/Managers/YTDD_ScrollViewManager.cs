/*
 * Base class for paged scroll views that snap to the nearest page once a drag ends. A subclass
 * fills pageListHori or pageListVert with normalized scroll positions in SetPageInfo, and clears
 * isHor if it scrolls vertically. OnEndDrag then picks the nearest page as the target, and Update
 * eases the ScrollRect toward that target each frame until the next drag begins. The toLeft and
 * toRight arrows are looked up by name in the scene. They are hidden during a drag and shown
 * afterwards according to the page reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace EvriDor.Managers
{
    public class YTDD_ScrollViewManager : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        protected List<float> pageListHori = new List<float>();
        protected List<float> pageListVert = new List<float>();
        protected ScrollRect rect;
        protected float targethorizontal = 0;
        protected float targetvertical = 0;
        /// <summary>
        /// The lerp factor is deltaTime * 4, so at 60 fps each frame closes about 6.7% of the
        /// remaining distance.
        /// </summary>
        float smoothing = 4;
        protected bool isHor = true;
        /// <summary>
        /// Starts true, so no easing happens until the first drag ends.
        /// </summary>
        bool isDrag = true;
        private GameObject toLeft;
        private GameObject toRight;

        void Start()
        {
            // Page positions are filled before anything else reads them; the base class leaves
            // them empty.
            SetPageInfo();//给滚动列表赋值
            isDrag = true;
            rect = transform.GetComponent<ScrollRect>();
            toLeft = GameObject.Find("toLeft");
            toRight = GameObject.Find("toRight");
            MoveContentPosAtStart();
        }

        public virtual void MoveContentPosAtStart()
        {

        }

        public virtual void MoveContentPosWithLeftBtn()
        {

        }

        public virtual void MoveContentPosWithRightBtn()
        {

        }

        void Update()
        {
            ///当不拖曳时自动滚动
            if (!isDrag)
            {
                if (isHor)
                {
                    // Normalized positions run from 0 to 1, so page entries should stay in that
                    // range.
                    rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smoothing);
                }
                else
                {
                    rect.verticalNormalizedPosition = Mathf.Lerp(rect.verticalNormalizedPosition, targetvertical, Time.deltaTime * smoothing);
                }
            }
        }

        public virtual void SetPageInfo()
        {

        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isDrag = true;
            toLeft.SetActive(false);
            toRight.SetActive(false);
        }

        /// <summary>
        /// 获取滚动范围中度离目标距离最近的一个目标
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            isDrag = false;
            // The page list for the active axis must be non-empty, because entry 0 is read
            // unconditionally.
            int index = 0;
            if (isHor)
            {
                float currdeltaX = rect.horizontalNormalizedPosition;
                float mindeltaX = Mathf.Abs(pageListHori[index] - currdeltaX);
                for (int i = 1; i < pageListHori.Count; i++)
                {
                    // Nearest page wins, and ties keep the earlier page. For example, with pages
                    // 0, 0.5 and 1 and a position of 0.7, the gaps are 0.7, 0.2 and 0.3, so page 1
                    // at 0.5 becomes the target.
                    float delta = Mathf.Abs(pageListHori[i] - currdeltaX);
                    if (delta < mindeltaX)
                    {
                        index = i;
                        mindeltaX = delta;
                    }
                }
                targethorizontal = pageListHori[index];
            }
            else
            {
                float currdeltaX = rect.verticalNormalizedPosition;
                float mindeltaX = Mathf.Abs(pageListVert[index] - currdeltaX);
                for (int i = 0; i < pageListVert.Count; i++)
                {
                    float delta = Mathf.Abs(pageListVert[i] - currdeltaX);
                    if (delta < mindeltaX)
                    {
                        index = i;
                        mindeltaX = delta;
                    }
                }
                targetvertical = pageListVert[index];
            }
            // On the first page only the right arrow returns, because OnBeginDrag hid the left
            // one. On the last page the right arrow stays hidden.
            if (index == 0)
            {
                toRight.SetActive(true);
            }
            else
            {
                toLeft.SetActive(true);
                toRight.SetActive(index < (isHor ? pageListHori : pageListVert).Count - 1);
            }
        }

        public int GetCurrPosIndex()
        {
            int index = 0;
            if (isHor)
            {
                for (int i = 0; i < pageListHori.Count; i++)
                {
                    // Exact float equality works because targets are always copied from these
                    // lists. A target matching no page falls through to index 0.
                    if (pageListHori[i] == targethorizontal)
                    {
                        return i;
                    }
                }
            }
            else
            {
                for (int i = 0; i < pageListVert.Count; i++)
                {
                    if (pageListVert[i] == targetvertical)
                    {
                        return i;
                    }
                }
            }

            return index;
        }
    }
}
