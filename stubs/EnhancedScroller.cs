// Stand-in for EnhancedScroller (EnhancedUI), the scroller asset; its cell view is in src/. The scroller
// shows a window of visibleCells cells from its scroll position, wrapping round the end of the data as the
// looping carousel does; it asks its delegate for the count and the cell views, recycles the cells that
// leave the window, and jumps to a data index. Not the asset's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public T this[int i] { get { return items[i]; } }
        public void Add(T item) { items.Add(item); }
        public void Clear() { items.Clear(); }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        public IEnhancedScrollerDelegate Delegate;
        /// <summary>How many times the data list repeats, for the endless carousel.</summary>
        public int dataNumberMuti = 1;
        /// <summary>Cells between the left edge and the centre.</summary>
        public int centerNumber;
        public int visibleCells = 5;
        /// <summary>The data index at the left edge.</summary>
        public int scrollIndex;
        readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        public int NumberOfCells { get { return Delegate == null ? 0 : Delegate.GetNumberOfCells(this); } }

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in activeCells)
            {
                cell.active = false;
                cell.gameObject.SetActive(false);
                recycled.Add(cell);
            }
            activeCells.Clear();
            int count = NumberOfCells;
            if (count > 0) scrollIndex = (scrollIndex % count + count) % count;
            for (int i = 0; i < Math.Min(count, visibleCells); i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, (scrollIndex + i) % count, i);
                cell.dataIndex = (scrollIndex + i) % count;
                cell.cellIndex = i;
                activeCells.Add(cell);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycled.FirstOrDefault(c => c.GetType() == cellPrefab.GetType() && c != null);
            if (cell != null) recycled.Remove(cell);
            else
            {
                cell = Instantiate(cellPrefab);
                cell.transform.SetParent(transform, false);
            }
            cell.active = true;
            cell.gameObject.SetActive(true);
            return cell;
        }

        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView cell in activeCells) cell.RefreshCellView();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0, Action jumpComplete = null)
        {
            scrollIndex = dataIndex;
            ReloadData();
            if (tweenType == TweenType.immediate || tweenTime <= 0)
            {
                if (jumpComplete != null) jumpComplete();
            }
            else StartCoroutine(Complete(tweenTime, jumpComplete));
        }

        IEnumerator Complete(float time, Action jumpComplete)
        {
            yield return new WaitForSeconds(time);
            if (jumpComplete != null) jumpComplete();
        }
    }
}
