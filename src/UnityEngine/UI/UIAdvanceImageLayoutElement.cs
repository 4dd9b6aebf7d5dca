/*
 * A layout element that reports its Image's layout sizes to the UI layout system, with the
 * preferred width and height capped by maximalWidth and maximalHeght. Its enable, disable,
 * animation and parent-change callbacks mark the layout for rebuild, so layout groups pick up the
 * caps. The Image is fetched on first use and cached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Image))]
    [ExecuteInEditMode]
    public class UIAdvanceImageLayoutElement : UIBehaviour, ILayoutElement
    {
        [NonSerialized]
        private Image m_Image;

        [SerializeField] private float maximalWidth;
        [SerializeField] private float maximalHeght;

        /// <summary>
        /// m_Image is not serialized, so after a reload it is fetched again on first use.
        /// </summary>
        private Image image
        {
            get
            {
                if (m_Image == null)
                    m_Image = GetComponent<Image>();
                return m_Image;
            }
        }

        [SerializeField]
        private int m_rowCount = 2;

        public int rowCount
        {
            get { return m_rowCount; }
            // The setter stores at most 2: setting 5 stores 2, and setting 1 stores 1.
            set { m_rowCount = Math.Min(2, value); }
        }

        protected UIAdvanceImageLayoutElement()
        {}

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }


        #region ILayoutElement Interface

        //Using for calculating max and Preffered width and heigth
        public virtual float minWidth
        {
            get { return image.minWidth; }
        }
        public virtual float minHeight
        {
            get { return image.minHeight; }
        }
        public virtual float preferredWidth
        {
            // A preferred width of 300 with a cap of 200 reports 200; a cap left at 0 reports 0.
            get { return Mathf.Min(image.preferredWidth, maximalWidth); }
        }
        public virtual float preferredHeight
        {
            get { return Mathf.Min(image.preferredHeight, maximalHeght); }
        }
        public virtual float flexibleWidth
        {
            get { return image.flexibleWidth; }
        }
        public virtual float flexibleHeight
        {
            get { return image.flexibleHeight; }
        }
        public virtual int layoutPriority
        {
            // Priority 2 outranks the Image's own layout values, so the layout system uses these.
            get { return 2; }
        }
        #endregion

        #region Layout Manager system

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnTransformParentChanged()
        {
            SetDirty();
        }

        protected override void OnDisable()
        {
            SetDirty();
            base.OnDisable();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            SetDirty();
        }

        protected override void OnBeforeTransformParentChanged()
        {
            SetDirty();
        }

        protected void SetDirty()
        {
            // Does nothing while the component is inactive or disabled.
            if (!IsActive())
                return;

            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        }
        #endregion
    }
}
