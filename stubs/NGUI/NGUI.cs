// Plain stand-in for the NGUI widgets that the game's scripts use: labels, sprites, panels, the
// slider, scroll view, grid, centering and the position tween. Written for this project, not NGUI's
// code: a widget keeps what it would show so that a host can print it.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    public Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.callback();
        }
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;

    public void MakePixelPerfect()
    {
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

/// <summary>
/// Setting value (as dragging the thumb does) runs onChange.
/// </summary>
public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float mValue = 1;

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public void Set(float value, bool notify)
    {
        mValue = Mathf.Clamp01(value);
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

/// <summary>
/// Lays its active children out in one row, cellWidth apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    public void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(x * cellWidth, 0, 0);
                x++;
            }
        }
    }

    public Transform GetChild(int index)
    {
        return transform.GetChild(index);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public GameObject centeredObject;

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        if (onCenter != null)
        {
            onCenter(centeredObject);
        }
    }
}

/// <summary>
/// Plays its factor from 0 to 1 over duration seconds while enabled, then switches itself off and
/// runs onFinished. PlayForward continues from where the factor stands.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float duration = 1;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float mFactor;

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor = duration == 0 ? 1 : mFactor + delta / duration;
        if (mFactor < 1)
        {
            OnUpdate(animationCurve.Evaluate(mFactor));
            return;
        }
        mFactor = 1;
        OnUpdate(animationCurve.Evaluate(1));
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = 0;
        OnUpdate(animationCurve.Evaluate(0));
    }

    public void AddOnFinished(EventDelegate.Callback callback)
    {
        EventDelegate.Add(onFinished, callback);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1 - factor) + to * factor;
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(", ", objs));
    }
}
