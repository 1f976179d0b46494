/*
 * Tracks touches over a collider for a caller that runs InitUpdate every frame. Each touch is
 * raycast from UICamera.mainCamera; new touches on the collider fill two finger slots and fire
 * TouchBegan, and lifted or stale ones fire TouchEnded. With no touch on the collider, all state
 * is cleared and NoTouch fires. DeltaPosition then holds a scaled vertical speed for a downward
 * drag. The public HitCollider can also lock one finger out of all hit tests for 0.3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Sources.Scripts.Controll
{
  public class DragDropObjects : MonoBehaviour
  {

    public BoxCollider DragCollider;

    /// <summary>
    /// Last recorded screen Y for each slot, compared with the current Y to detect a finger moving
    /// down.
    /// </summary>
    private float? _lastPositionYFirst, _lastPositionYSecond;
    public Action NoTouch;
    public Action<Vector3, int> TouchBegan;
    public Action<int> TouchEnded;

    public float? DeltaPosition;

    private int? _touchFirstID;
    private int? _touchSecondID;
    private bool _click;
    private float _prevPosition;
    /// <summary>
    /// Finger skipped by every raycast check until WaiteSwipe clears it.
    /// </summary>
    private int? _touchSwipeId;
    private IEnumerator _touchSwipeIe;
    private float _maxValue;

    void Awake()
    {
      // Integer division: a 1080 px screen gives 72, 1000 px gives 66.
      _maxValue = Screen.height / 15;
    }

    /// <summary>
    /// True when any touch's nearest hit is the collider. The shared overload also registers Began
    /// touches on this collider into the slots. With lockedTouch, the first such finger is locked
    /// and the 0.3 s timer restarts from this hit.
    /// </summary>
    public bool HitCollider(BoxCollider collider, bool lockedTouch = false)
    {
      List<Touch> touches;
      HitCollider(collider, out touches, lockedTouch);
      if (touches != null && touches.Count > 0)
      {
        if (lockedTouch)
        {
          _touchSwipeId = touches[0].fingerId;
          if (_touchSwipeIe != null)
          {
            StopCoroutine(_touchSwipeIe);
          }
          _touchSwipeIe = WaiteSwipe();
          StartCoroutine(_touchSwipeIe);
        }
        return true;
      }
      return false;
    }

    private IEnumerator WaiteSwipe()
    {
      yield return new WaitForSeconds(0.3f);
      _touchSwipeIe = null;
      _touchSwipeId = null;
    }

    /// <summary>
    /// Collects every touch whose nearest raycast hit is the given collider. Began touches take the
    /// first free slot; a third finger gets none and no TouchBegan.
    /// </summary>
    private bool HitCollider(BoxCollider collider, out List<Touch> touches, bool lockedTouch)
    {
      touches = new List<Touch>();
      var result = false;
      foreach (var touch in Input.touches)
      {
        RaycastHit hit;
        var ray = UICamera.mainCamera.ScreenPointToRay(touch.position);

        if (Physics.Raycast(ray, out hit))
        {
          if (_touchSwipeId != null && touch.fingerId == _touchSwipeId)
          {
            continue;
          }
          if (hit.collider == collider)
          {
            touches.Add(touch);
            if (touch.phase == TouchPhase.Began)
            {
              if (_touchFirstID == null)
              {
                _touchFirstID = touch.fingerId;
                _lastPositionYFirst = touch.position.y;
                if (TouchBegan != null)
                {
                  TouchBegan(touch.position, touch.fingerId);
                }
              }
              else if (_touchSecondID == null)
              {
                _touchSecondID = touch.fingerId;
                _lastPositionYSecond = touch.position.y;
                if (TouchBegan != null)
                {
                  TouchBegan(touch.position, touch.fingerId);
                }
              }
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Frees each slot whose finger reports TouchPhase.Ended this frame, firing TouchEnded with
    /// that ID.
    /// </summary>
    private void EndedTouches()
    {
      if (_touchFirstID != null || _touchSecondID != null)
      {
        foreach (var touch in Input.touches)
        {
          if (touch.phase == TouchPhase.Ended)
          {
            if (_touchFirstID != null && _touchFirstID.Value == touch.fingerId)
            {
              if (TouchEnded != null)
              {
                TouchEnded.Invoke(touch.fingerId);
              }
              _touchFirstID = null;
            }
            else if (_touchSecondID != null && _touchSecondID.Value == touch.fingerId)
            {
              if (TouchEnded != null)
              {
                TouchEnded.Invoke(touch.fingerId);
              }
              _touchSecondID = null;
            }
          }
        }
      }

    
    }

    /// <summary>
    /// With one finger on screen but both slots held, slots not owned by that finger are released.
    /// If the finger is the first slot's, only the second is freed; otherwise the first is freed,
    /// and the second too unless it matches. The caller guarantees touches is not empty.
    /// </summary>
    private void VerificateLastTouches(List<Touch> touches)
    {
      if (Input.touchCount == 1 && _touchFirstID != null && _touchSecondID != null)
      {
        if (_touchFirstID != touches[0].fingerId)
        {
          if (TouchEnded != null)
          {
            TouchEnded(_touchFirstID.Value);
          }
          _touchFirstID = null;
          if (_touchSecondID != touches[0].fingerId)
          {
            if (TouchEnded != null)
            {
              TouchEnded(_touchSecondID.Value);
            }
            _touchSecondID = null;
          }
        }
        else
        {
          if (TouchEnded != null)
          {
            TouchEnded(_touchSecondID.Value);
          }
          _touchSecondID = null;
        }
      }
    }

    public void InitUpdate()
    {
      // Ended touches are freed before hits are checked, so a slot lifted this frame is free for a
      // new Began touch.
      EndedTouches();
      List<Touch> touches;
      HitCollider(DragCollider, out touches, false);
      // Slots are cleared here without TouchEnded, and NoTouch fires on every frame without a
      // touch on the collider.
      if (touches.Count == 0)
      {
        _lastPositionYFirst = null;
        _lastPositionYSecond = null;
        _touchFirstID = null;
        _touchSecondID = null;
        if (NoTouch != null)
        {
          NoTouch();
        }
      }
      else
      {
        VerificateLastTouches(touches);
      }
      

      var cDelta = 0f;
      DeltaPosition = 0;
      // Exactly one touch on the collider, owned by a slot, and lower than its last recorded Y,
      // meaning it moved down.
      if (touches.Count == 1 && 
        ((_touchFirstID != null && touches[0].fingerId == _touchFirstID && _lastPositionYFirst > touches[0].position.y) ||
        (_touchSecondID != null && touches[0].fingerId == _touchSecondID && _lastPositionYSecond > touches[0].position.y)))
      {
        // Scales the touch's delta by its own interval against the frame's: touch 0.033 s in a
        // 0.017 s frame gives about 2, halving the delta. The 0.001 keeps the ratio above zero.
        var timeDelta = (0.001f + touches[0].deltaTime) / Time.deltaTime;
        if (timeDelta > 0.01)
        {
          cDelta = touches[0].deltaPosition.y;
          // Clamps a fast downward move: with _maxValue 72, -100 becomes -72 before scaling.
          if (cDelta < -_maxValue)
          {
            cDelta = -_maxValue;
          }
          cDelta /= timeDelta;
        } else
        {
          cDelta = 0;
        }
        
        if (touches[0].fingerId == _touchFirstID)
        {
          _lastPositionYFirst = touches[0].position.y;
        }
        else
        {
          _lastPositionYSecond = touches[0].position.y;
        }
        
        DeltaPosition = cDelta;
      }
      // When positive, DeltaPosition is raised to the largest scaled delta among all touches on
      // the collider.
      if (DeltaPosition != null && DeltaPosition > 0)
      {
        for (var i = 0; i < touches.Count; i++)
        {
          var timeDelta = (0.001f + touches[i].deltaTime) / Time.deltaTime;
          if (timeDelta > 0.01)
          {
            cDelta = touches[i].deltaPosition.y;

            if (cDelta < -_maxValue)
            {
              cDelta = -_maxValue;
            }
            cDelta /= timeDelta;
          }
          else
          {
            cDelta = 0;
          }
          if (DeltaPosition < cDelta)
          {
            DeltaPosition = cDelta;
          }
        }
      }
    }
  }
}
