using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

/// <summary>
/// Feeds a scroller with the wheel list of garage.cars[garage.nowCar], repeated dataNumberMuti
/// times so the list can be scrolled as a loop.
/// </summary>
public class WheelItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    private SmallList<GDEItemData> _data;

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    public Garage garage;

    public float CellViewSize = 113f;

    // Use this for initialization
    void Start()
    {
        scroller.Delegate = this;
        LoadData();
    }

    private void LoadData()
    {
        _data = new SmallList<GDEItemData>();

        for (int primaryIndex = 0; primaryIndex < scroller.dataNumberMuti; primaryIndex++)
        {
            // The list is read from the current car, so after nowCar changes, FreshView(true) must
            // be called to pick up the new list.
            for (int i = 0; i < garage.cars[garage.nowCar].wheel_list.Count; i++)
            {
                _data.Add(garage.cars[garage.nowCar].wheel_list[i]);
            }
        }

        scroller.ReloadData();
    }

    public void JumpTo(int item_i)
    {
        if (_data != null)
        {
            // Jumps into the second copy, two cells before item_i. With 5 wheels and
            // dataNumberMuti 3, item_i 0 jumps to index 3.
            scroller.JumpToDataIndex(item_i - 2 + _data.Count / scroller.dataNumberMuti);
        }
    }

    #region EnhancedScroller Handlers

    /// <summary>
    /// Rebuilds the entries in place. reloadData must be true whenever the entry count changes,
    /// because RefreshActiveCellViews only rebinds the visible cells.
    /// </summary>
    public void FreshView(bool reloadData = false)
    {
        if (_data != null)
        {
            _data.Clear();
            for (int primaryIndex = 0; primaryIndex < scroller.dataNumberMuti; primaryIndex++)
            {
                for (int i = 0; i < garage.cars[garage.nowCar].wheel_list.Count; i++)
                {
                    _data.Add(garage.cars[garage.nowCar].wheel_list[i]);
                }
            }
        }
        if (reloadData)
        {
            scroller.ReloadData();
        }
        scroller.RefreshActiveCellViews();
    }
    /// <summary>
    /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
    /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
    /// cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return CellViewSize;
    }

    /// <summary>
    /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
    /// Some examples of this would be headers, footers, and other grouping cells.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // first, we get a cell from the scroller by passing a prefab.
        // if the scroller finds one it can recycle it will do so, otherwise
        // it will create a new cell.
        CarItemsView cellView = scroller.GetCellView(cellViewPrefab) as CarItemsView;

        // set the name so it's easier to see in the hierarchy during runtime
        cellView.name = "Cell_" + dataIndex + "_" + dataIndex % (_data.Count / scroller.dataNumberMuti);
        // Needs a non-empty list and dataNumberMuti above zero. With 15 entries from 5 wheels,
        // dataIndex 12 gives item 2.
        cellView.number = dataIndex % (_data.Count / scroller.dataNumberMuti);
        cellView.parentEnhancedScroller = scroller;
        cellView.garage = garage;

        cellView.SetData(_data[dataIndex]);

        // return the cell to the scroller
        return cellView;
    }

    #endregion
}
