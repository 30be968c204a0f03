using System;
using UnityEngine;

/// <summary>
/// A vertical list: rows are copies of one item laid under Viewport/Content.
/// </summary>
public class ScrollViewController : MonoBehaviour
{
    private Transform content;
    private float top;
    private float itemHeight;

    /// <summary>
    /// Lays count copies of item one itemHeight apart, named by their index (dropping those of the
    /// last Init), and calls onInit with each index and copy.
    /// </summary>
    public void Init(GameObject item, int count, float itemHeight, Action<int, GameObject> onInit)
    {
        if (content == null)
        {
            content = transform.Find("Viewport/Content");
            top = content.localPosition.y;
        }
        this.itemHeight = itemHeight;
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            if (content.GetChild(i).gameObject != item)
            {
                Destroy(content.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(item, content);
            go.name = i.ToString();
            go.transform.localPosition = new Vector3(0, -itemHeight * (i + 0.5f));
            onInit(i, go);
        }
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(content.GetComponent<RectTransform>().sizeDelta.x, itemHeight * count);
    }

    /// <summary>
    /// Scrolls the content so that row index is at the top.
    /// </summary>
    public void MoveToIndex(int index)
    {
        content.localPosition = new Vector3(content.localPosition.x, top + itemHeight * index);
    }
}
