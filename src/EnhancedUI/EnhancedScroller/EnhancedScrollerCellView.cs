/*
 * Base for scroller cells. The NonSerialized index, active flag and owner are runtime-only, and
 * subclasses override RefreshCellView to redraw.
 */
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;

        public int cellIndex;

        [NonSerialized]
        public int dataIndex;

        [NonSerialized]
        public bool active;

        [NonSerialized]
        public EnhancedScroller parentEnhancedScroller;

        public virtual void RefreshCellView()
        {
        }
    }
}
