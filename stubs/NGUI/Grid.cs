// Stand-in for NGUI's UIGrid and scrolling widgets: the grid really lays out its children; scrolling is reduced to what the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its children on a grid of cellWidth x cellHeight cells, row by row or column by column.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            Transform t = list[i];
            t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }

    private void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }
}

/// <summary>Scroll area; only remembers its starting position so it can be reset.</summary>
public class UIScrollView : MonoBehaviour
{
    private Vector3 mStartPosition;
    private bool mStarted;

    private void Awake()
    {
        mStartPosition = transform.localPosition;
        mStarted = true;
    }

    public void ResetPosition()
    {
        if (mStarted)
        {
            transform.localPosition = mStartPosition;
        }
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>Scroll bar / slider value in 0..1 that notifies onChange when it changes.</summary>
public class UIScrollBar : MonoBehaviour
{
    public static UIScrollBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    private float mValue;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = System.Math.Clamp(value, 0f, 1f);
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            UIScrollBar previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }
}
