// Replaces NGUI, not NGUI: the event camera that sends OnPress and OnClick to the object under each
// touch, and a button whose click calls a script's method.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera;
    private readonly Dictionary<int, GameObject> _pressed = new Dictionary<int, GameObject>();

    private void Awake()
    {
        mainCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// OnPress(true) on touch-down, OnPress(false) on lift, and OnClick when lifted over the object
    /// that was pressed.
    /// </summary>
    private void Update()
    {
        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                var hit = Raycast(touch.position);
                if (hit != null)
                {
                    _pressed[touch.fingerId] = hit;
                    hit.SendMessage("OnPress", true);
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                GameObject pressed;
                if (_pressed.TryGetValue(touch.fingerId, out pressed))
                {
                    _pressed.Remove(touch.fingerId);
                    pressed.SendMessage("OnPress", false);
                    if (touch.phase == TouchPhase.Ended && Raycast(touch.position) == pressed)
                    {
                        pressed.SendMessage("OnClick");
                    }
                }
            }
        }
    }

    private static GameObject Raycast(Vector2 position)
    {
        RaycastHit hit;
        return Physics.Raycast(mainCamera.ScreenPointToRay(position), out hit) ? hit.collider.gameObject : null;
    }
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
              .Invoke(target, null);
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick()
    {
        foreach (var callback in onClick)
        {
            callback.Execute();
        }
    }
}
