/*
 * Makes a GUITexture act as an on-screen touch button. OnGUI pins it to a chosen screen corner,
 * offset by xpos and ypos. Update latches the first finger that lands on it, swaps textures,
 * counts taps within a short window and releases the button on lift or cancel. Other scripts read
 * ButtonOnOff, tapCount and position, and may call LatchedFinger to release a finger. While
 * Time.timeScale is 0 the button hides and is not repositioned.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonBoundary
{
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class AndroidButtons : MonoBehaviour
{
    // Position of the button in the -1..1 range. 
    // You read this value from your other scripts to get the button input.
    public Vector2 position;
    
    // This defines how big the deadzone is - 0.5f is a good value here.
    
    public Vector2 deadZone = Vector2.zero;
    
    // If checked, then the position is normalized.
    
    public bool normalize = false;
    
    // Tap count of the current touch. We save it here, so you can access it from
    // your script using tapCount;
    public int tapCount;
    
    public Texture ButtonOffTexture;
    public Texture ButtonOnTexture;
    public bool ButtonOnOff;
    public bool RightSideOfScreen = true;
    public bool TopOfScreen = true;
    public float xpos;
    public float ypos;
    
    /// <summary>
    /// Id of the finger holding the button; -1 means the button is free.
    /// </summary>
    int lastFingerId = -1;
    /// <summary>
    /// Seconds left in which another press counts as a repeat tap.
    /// </summary>
    float tapTimeWindow;       
    GUITexture gui;       
    Rect defaultRect;
    ButtonBoundary guiBoundary = new ButtonBoundary();      
    Vector2 guiTouchOffset;    
    Vector2 guiCenter;
    bool buttonset = false;
    
    /// <summary>
    /// Shared by all buttons: a second press within 0.3 seconds of the first raises tapCount
    /// instead of restarting it.
    /// </summary>
    [NonSerialized]
    private static float tapTimeDelta = 0.3f;
    
    public void SetButtonLocation()
    {
        if (RightSideOfScreen)
        {
            // Measures from the right edge: on an 800-pixel-wide screen, a 64-pixel button with
            // xpos 10 gets x = 726.
            float x = Screen.width - gui.pixelInset.width - xpos;
            
            Rect p1 = gui.pixelInset;
            p1.x = x;
            
            gui.pixelInset = p1;
        }
        else
        {
            float x = xpos;
            
            Rect p1 = gui.pixelInset;
            p1.x = x;
            
            gui.pixelInset = p1;
        }
        
        if (TopOfScreen)
        {
            // Screen y grows upward, so this places the button's top edge ypos pixels below the
            // top of the screen.
            float y = Screen.height - gui.pixelInset.height - ypos;
            
            Rect p1 = gui.pixelInset;
            p1.y = y;
            
            gui.pixelInset = p1;
        }
        else
        {
            float y = ypos;

            Rect p1 = gui.pixelInset;
            p1.y = y;
            
            gui.pixelInset = p1;
        }
    }
    
    public void OnGUI()
    {
        if (Time.timeScale == 0)
            return;

        SetButtonLocation();
    }
    
    public void Start()
    {       
        gui = (GUITexture)GetComponent(typeof(GUITexture)); 
        // Half sizes, center and bounds are taken from the rect before SetButtonLocation first
        // moves it.
        defaultRect = gui.pixelInset;
        
        guiTouchOffset.x = defaultRect.width * 0.5f;
        guiTouchOffset.y = defaultRect.height * 0.5f;
        
        guiCenter.x = defaultRect.x + guiTouchOffset.x;
        guiCenter.y = defaultRect.y + guiTouchOffset.y;
        
        guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
        guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
        guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
        guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
    }
    
    public void Disable()
    {
        gameObject.active = false;
    }
    
    public void Reset()
    {
        gui.texture = ButtonOffTexture;
        ButtonOnOff = false;
        
        lastFingerId = -1;
    }
    
    /// <summary>
    /// Lets other code release the button only if the given finger is the one holding it.
    /// </summary>
    public void LatchedFinger(int fingerId)
    {           
        if (lastFingerId == fingerId)
            Reset();
    }
    
    public void Update()
    {       
        bool show = true;
        
        if (Time.timeScale == 0)
            show = false;
        
        gameObject.guiTexture.enabled = show;

        int count = Input.touchCount;
        
        // Once the window runs out, tapCount drops to 0 even while the button is held.
        if (tapTimeWindow > 0)
            tapTimeWindow -= Time.deltaTime;
        else 
            tapCount = 0;
        
        
        // With no touches at all, the button is freed.
        if (count == 0)
            Reset();
        else
        {
            
            for (int i = 0; i < count; i++)
            {          
                Touch touch = Input.GetTouch(i);
                Vector2 pos = touch.position - guiTouchOffset;

                if (gui.HitTest(touch.position))
                {
                    // Only a finger landing on the free button counts as a press. A finger already
                    // latched does not retrigger every frame, nor does a second finger take it over.
                    if (lastFingerId == -1)
                    {
                        lastFingerId = touch.fingerId;
                        gui.texture = ButtonOnTexture;
                        ButtonOnOff = true;
                        
                        if (tapTimeWindow > 0)
                            tapCount++;
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }
                    }                       
                }
                               
                // Runs for the latched finger even after it slides off the button, so lifting
                // outside still releases it; the system tap count can raise tapCount but never
                // lower it.
                if (lastFingerId == touch.fingerId)
                {   
                    if (touch.tapCount > tapCount)
                        tapCount = touch.tapCount;
                
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        Reset();
                }
            }
        
            // Equals (pixelInset.x - defaultRect.x) / half width, the displacement from the start
            // rect in half-widths: a 100-pixel button moved 50 pixels right gives 1.
            position.x = (gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x;
            position.y = (gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y;           
        
            float absoluteX = Mathf.Abs(position.x);
            float absoluteY = Mathf.Abs(position.y);
        
            // With normalize on, the range beyond the dead zone is stretched to 0..1: deadZone 0.5
            // and a value of 0.75 give (0.75 - 0.5) / 0.5 = 0.5.
            if (absoluteX < deadZone.x)
                position.x = 0;
            else if (normalize)
                position.x = Mathf.Sign(position.x) * (absoluteX - deadZone.x) / (1 - deadZone.x);
    
            if (absoluteY < deadZone.y)
                position.y = 0;
            else if (normalize)
                position.y = Mathf.Sign(position.y) * (absoluteY - deadZone.y) / (1 - deadZone.y);                  
        }
    }
}
