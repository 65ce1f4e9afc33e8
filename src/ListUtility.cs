using UnityEngine;

/// <summary>
/// Helpers for the NGUI lists: a grid of items under a scroll view. Items that stand for list
/// entries are named after their index in the list, and InsertItem/RemoveItem keep those names in
/// step.
/// </summary>
public static class ListUtility
{
    /// <summary>
    /// True when the name is still free.
    /// </summary>
    public delegate bool Compare(string name);

    /// <summary>
    /// Returns name itself when it is free, otherwise name followed by the first number from 1 up
    /// that makes it free: "Profile", "Profile1", "Profile2"...
    /// </summary>
    public static string GetNewName(Compare isFree, string name)
    {
        if (isFree(name))
        {
            return name;
        }

        int number = 1;
        while (!isFree(name + number))
        {
            number++;
        }

        return name + number;
    }

    /// <summary>
    /// Lays the grid out again. With resetScroll the scroll view holding the grid goes back to the
    /// start of the list, its content offset set to scrollOffset along the list.
    /// </summary>
    public static void Reposition(Transform grid, bool resetScroll = false, float scrollOffset = 0f)
    {
        grid.GetComponent<UIGrid>().Reposition();

        if (resetScroll)
        {
            UIScrollView scrollView = ScrollViewOf(grid);
            Vector3 offset = scrollView.transform.localPosition;
            scrollView.transform.localPosition = new Vector3(offset.x, scrollOffset, offset.z);
        }
    }

    /// <summary>
    /// The scroll view holding the list, also while the list's panel is hidden.
    /// </summary>
    static UIScrollView ScrollViewOf(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIScrollView scrollView = t.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                return scrollView;
            }
        }
        return null;
    }

    /// <summary>
    /// Moves the scroll view holding the item so that the item stands at the start of the view.
    /// </summary>
    public static void ScrollToItem(Transform item)
    {
        UIScrollView scrollView = ScrollViewOf(item);

        // The item's place inside the scrolled content, summed up to the scroll view.
        Vector3 inContent = Vector3.zero;
        for (Transform t = item; t != scrollView.transform; t = t.parent)
        {
            inContent += t.localPosition;
        }

        Vector3 offset = scrollView.transform.localPosition;
        scrollView.transform.localPosition = new Vector3(-inContent.x, -inContent.y, offset.z);
    }

    /// <summary>
    /// Puts item (already a child of grid) at the given place among the grid's children and lays
    /// the grid out. When the item is named after a list index, every other item whose index name
    /// is that index or higher moves one up, as its entry did in the list.
    /// </summary>
    public static void InsertItem(Transform grid, Transform item, int index)
    {
        item.SetSiblingIndex(index);

        int itemIndex;
        if (int.TryParse(item.name, out itemIndex))
        {
            foreach (Transform child in grid)
            {
                int childIndex;
                if (child != item && int.TryParse(child.name, out childIndex) && childIndex >= itemIndex)
                {
                    child.name = (childIndex + 1).ToString();
                }
            }
        }

        Reposition(grid);
    }

    /// <summary>
    /// Destroys the item that stood for list entry index, moves the index names of the later items
    /// one down and lays the grid out. newSelected is the neighbour to select next: the item that
    /// now has that index, else the one before it, else null.
    /// </summary>
    public static void RemoveItem(Transform grid, Transform item, int index, ref Transform newSelected)
    {
        Object.DestroyImmediate(item.gameObject);

        newSelected = null;
        Transform previous = null;

        foreach (Transform child in grid)
        {
            int childIndex;
            if (!int.TryParse(child.name, out childIndex))
            {
                continue;
            }

            if (childIndex > index)
            {
                childIndex--;
                child.name = childIndex.ToString();
            }

            if (childIndex == index)
            {
                newSelected = child;
            }
            else if (childIndex == index - 1)
            {
                previous = child;
            }
        }

        if (newSelected == null)
        {
            newSelected = previous;
        }

        Reposition(grid);
    }
}
