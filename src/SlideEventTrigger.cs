/*
 * Turns horizontal drags into left and right callbacks and a click into a click callback. The
 * methods take BaseEventData so they can be wired to EventSystems triggers. setMoveAction supplies
 * the callbacks. On Android a single touch is tracked; on other platforms the mouse is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class SlideEventTrigger : MonoBehaviour
{
    /// <summary>
    /// Set through setMoveAction.
    /// </summary>
    Action BtnLeft;

    Action BtnRight;
    Action BtnClick;
    void Start()
    {
        
    }

    void Update()
    {

    }

    public void setMoveAction(Action btnleft, Action btnright, Action btnclick)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
        BtnClick = btnclick;
    }
    /// <summary>
    /// Updated after every drag event, so the threshold applies to each event, not to the whole
    /// drag.
    /// </summary>
    float LastMousePositionX;
    public void SetBeginDrag(BaseEventData baseEventData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // With more than one touch the start position is not updated.
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
            return;
        }
        LastMousePositionX = Input.mousePosition.x;
    }

    public void SetDrag(BaseEventData baseEventData)
    {
        float chazhi = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                float currentMousePositionX = Input.GetTouch(0).position.x;
                chazhi = currentMousePositionX - LastMousePositionX;
                // A move of 100 px or more to the right calls BtnLeft and one to the left calls
                // BtnRight: from 300 to 420 is +120, so BtnLeft.
                if (chazhi >= 100)
                {
                    BtnLeft();
                }
                else if (chazhi <= -100)
                {
                    BtnRight();
                }
                
                // Reset even when no threshold was crossed, so a drag that moves under 100 px per
                // event never fires.
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
            return;
        }
        chazhi = Input.mousePosition.x - LastMousePositionX;
        if (chazhi >= 100)
        {
            BtnLeft();
        }
        else if (chazhi <= -100)
        {
            BtnRight();
        }

        LastMousePositionX = Input.mousePosition.x;
    }

    public void PointClick(BaseEventData baseEventData)
    {
        // Only the click callback is null-checked.
        if (BtnClick != null)
        {
            BtnClick();
        }
    }
}
