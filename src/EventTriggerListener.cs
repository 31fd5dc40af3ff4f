using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮点击监听: one per GameObject. onClick is assigned, not added to, so binding a button again
/// replaces its earlier handler; a click calls it with the clicked object.
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    /// <summary>
    /// 获取物体上的监听，没有则添加
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
