/*
 * Fakes controller input so coroutines can steer a character through the InputController queries
 * that human input would otherwise answer. Axis values sit in one dictionary of floats and buttons
 * in another of ButtonState flag sets, both keyed by name. Coroutines such as pressButton and
 * axisPress change these over several frames, and the GetAxis and GetButton overrides read them
 * back. Writers key entries as the object's tag, a space and the short name, so a reader sees a
 * value only when it asks for that full name, such as "Player 1 Block".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AIController : InputController
{   
    /* Character State */
    State m_playerState;
    
    /* axes */
    Dictionary<String, float> m_axes = new Dictionary<String, float>();
    
    /* buttons */ 
    Dictionary<String, ButtonState> m_buttonState = new Dictionary<string, ButtonState>();

    /* button interval */
    public float buttonDownTime = 0.5f;

    /* Player Behaviour */ 
    public void Start() 
    { 
        // Cached for forwardDir and backwardDir, which read it and so rely on Start having run
        // first.
        m_playerState = GetComponent<State>(); 
    }
    
    /* press a button */
    public IEnumerator pressButton(String name, float duration)
    {
        // Button lifecycle: buttonDown and pressed on the first frame, pressed alone until the
        // duration ends, buttonUp for one frame, then all cleared; a caller waiting on this
        // coroutine resumes only after the release.
        var s = buttonState(fullName(name));
        
        s.buttonDown = true; 
        s.pressed = true; 
        yield return null;
        
        s.buttonDown = false; 
        // The frame just spent counts toward the hold: a 1.0 s press with a 0.02 s frame waits
        // 0.98 s more, and a duration shorter than one frame skips the wait.
        duration = duration - Time.deltaTime;
        if (duration > 0) yield return new WaitForSeconds(duration);
        
        s.buttonUp = true;
        yield return null;
        
        s.buttonUp = false;
        s.pressed = false;
    }

    /* buttons */
    public IEnumerator jumpForward() 
    {
        move(forwardDir());
        yield return StartCoroutine(jump());
        // Horizontal input is zeroed only after the jump coroutine, including its release frame,
        // has finished.
        move(0);
    }
    
    public void steer(String name, float value)
    {
        // Adds or overwrites, so the latest value for a name holds until the next call.
        if (!m_axes.ContainsKey(fullName(name)))
        {
            m_axes.Add(fullName(name), value);
        }
        else
        {
            m_axes[fullName(name)] = value;
        }
    }
    
    /* buttons */
    public void move(float direction)   { steer("Horizontal", direction); }
    public IEnumerator jump()           { return axisPress("Vertical", 1.0f, 0.05f); }
    
    /* button impulse */
    public IEnumerator axisPress(String name, float direction, float duration)
    {
        steer(name, direction);
        yield return new WaitForSeconds(duration);
        steer(name, 0.0f);
        yield return null;
    }

    public IEnumerator axisPressDouble(String name, float direction)
    {
        yield return StartCoroutine(axisPress(name, direction, 0.1f));
        yield return StartCoroutine(axisPress(name, direction, 0.1f));
    }

    public IEnumerator dash(float direction)
    {
        return axisPressDouble("Horizontal", direction);
    }

    public void crouch()    { steer("Vertical", -0.7f); }
    public void standup()   { steer("Vertical", 0.0f); }

    /* Button state */
    public ButtonState buttonState(String name)
    {
        // An unknown name gets a fresh all-false state that is stored, so a button never pressed
        // reads false and later presses share that same object.
        if (m_buttonState.ContainsKey(name))
        {
            return m_buttonState[name];
        }
        else
        {
            var s = new ButtonState();
            m_buttonState[name] = s;
            return s;
        }
    }

    public class ButtonState
    {
        public bool buttonDown;
        public bool pressed;
        public bool buttonUp;
    }

    public float axis(String name)
    {
        if (m_axes.ContainsKey(name))
        {
            return m_axes[name];
        }
        else
        {
            m_axes[name] = 0;
            return 0;
        }
    }

    private String fullName(String name)
    {
        return transform.tag + " " + name;
    }

    /* Required callbacks */
    public override float GetAxis(String name)
    {
        return axis(name);
    }

    public override bool GetButton(String name)
    {
        var s = buttonState(name);
        return s.pressed;
    }

    public override bool GetButtonDown(String name)
    {
        var s = buttonState(name);
        return s.buttonDown;
    }

    public override bool GetButtonUp(String name)
    {
        var s = buttonState(name);
        return s.buttonUp;
    }

    public State myState()
    {
        return m_playerState;
    }

    public int forwardDir()
    {
        if (m_playerState.inverse)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public int backwardDir()
    {
        if (m_playerState.inverse)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    
}
