/*
 * A layout element for a Text with fixed minimum sizes. Its preferred height is the text's own,
 * but never below minimalHeght. Its preferred width is the text's width divided by RowCount − 1,
 * but never below minimalWidth. Enable, disable, animation and parent-change callbacks mark the
 * layout for rebuild, and the Text is fetched on first use and cached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Text))]
    [ExecuteInEditMode]
    public class UIAdvanceTextLayoutElement : UIBehaviour, ILayoutElement
    {

        [NonSerialized]
        private Text m_Text;

        [SerializeField] private float minimalWidth;
        [SerializeField] private float minimalHeght;

        /// <summary>
        /// m_Text is not serialized, so it is fetched again on first use after a reload.
        /// </summary>
        private Text text
        {
            get
            {
                if (m_Text == null)
                    m_Text = GetComponent<Text>();
                return m_Text;
            }
        }
        [SerializeField]
        private int m_rowCount = 2;

        public int RowCount
        {
            get { return m_rowCount; }
            // The setter stores at most 2, so 3 becomes 2.
            set { m_rowCount = Math.Min(2, value); }
        }

        protected UIAdvanceTextLayoutElement()
        { }

        public virtual void CalculateLayoutInputHorizontal()
        {

        }

        public virtual void CalculateLayoutInputVertical()
        {

        }


        #region ILayoutElement Interface

        //Using for calculating max and Preffered width and heigth
        public virtual float minWidth { get { return minimalWidth; } }
        public virtual float minHeight { get { return minimalHeght; } }
        /// <summary>
        /// With RowCount 2 the divisor is 1, so the single-line width is kept; a text 80 wide with
        /// minimalWidth 120 reports 120.
        /// </summary>
        public virtual float preferredWidth { get { return Mathf.Max(text.preferredWidth / (RowCount - 1), minimalWidth); } }
        public virtual float preferredHeight { get { return Mathf.Max(text.preferredHeight, minimalHeght); } }
        public virtual float flexibleWidth { get { return text.flexibleWidth; } }
        public virtual float flexibleHeight { get { return text.flexibleHeight; } }
        /// <summary>
        /// Priority 2 outranks the Text's own layout values, so the layout system uses these.
        /// </summary>
        public virtual int layoutPriority { get { return 2; } }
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
            if (!IsActive())
                return;

            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        }
        #endregion
    }
}
