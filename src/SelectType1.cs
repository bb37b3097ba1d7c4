/// <summary>The page select that the first purchase menu steps with its left and right buttons.</summary>
public class SelectType1 : PageSelect
{
    public bool IsPrePageActionAble
    {
        get { return page > 0; }
    }

    public bool IsNextPageActionAble
    {
        get { return page < pageCount - 1; }
    }

    public void PageStep(int step)
    {
        page = UnityEngine.Mathf.Clamp(page + step, 0, UnityEngine.Mathf.Max(0, pageCount - 1));
    }
}
