/*
 * Hides the cursor once the mouse stays still for more than 60 consecutive Update calls and shows
 * it again on any movement; its owner must call Update once per frame.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MouseCursorManager
{
    bool isMouseOver = false;
    int mouseWaitFrame = 0;
    const int cursorDeleteFrame = 60;

    Vector3 oldMousePosition;

    public MouseCursorManager()
    {
        mouseWaitFrame = 0;
        isMouseOver = false;
    }

    [DllImport("user32.dll")]
    public static extern bool SetCursorPos(int x, int y);

    public void SetMouseCursorPos(float x, float y)
    {
        Input.mousePosition.Set(x, y, 0.0f);
    }

    public void Update()
    {
        if (isMouseOver == false)
        {
            mouseWaitFrame++;
            // The count is checked before this frame's movement test, so with cursorDeleteFrame at
            // 60 the cursor hides on the 61st still call; movement resets the count to 0 in
            // MouseWaitCount_Start.
            if (mouseWaitFrame > cursorDeleteFrame)
            {
                Cursor.visible = false;
            }
        }

        if (oldMousePosition == Input.mousePosition)
        {
            MouseWaitCount_Stop();
        }
        else
        {
            MouseWaitCount_Start();
        }

        oldMousePosition = Input.mousePosition;

    }


    public void MouseWaitCount_Start()
    {
        Cursor.visible = true;
        isMouseOver = true;
        mouseWaitFrame = 0;
    }
    public void MouseWaitCount_Stop()
    {
        isMouseOver = false;
    }

}
