// Stand-in for NGUI's UIGrid and scrolling widgets: the grid really lays out its children; scrolling is reduced to what the game calls.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    private const float CellHeight = 200f;

    public bool repositionNow;

    /// <summary>Lays the active children out in one column, a cell apart.</summary>
    public void Reposition()
    {
        repositionNow = false;
        int row = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                t.localPosition = new Vector3(0f, -row++ * CellHeight, t.localPosition.z);
            }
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

public class UIScrollBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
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
            EventDelegate.Execute(onChange);
        }
    }
}
