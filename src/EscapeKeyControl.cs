/*
 * Sends each Escape press to the callback on top of a stack, so the most recently registered
 * screen handles the key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EscapeKeyControl : MonoBehaviour
{
    public ExitUI ExitUI;

    private Stack<Action> callbackStack = new Stack<Action>();

    void Awake()
    {
        ExitUI.Init();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Peek throws on an empty stack, so a callback must be registered before Escape is
            // first pressed. A null entry is skipped.
            var callback = callbackStack.Peek();
            if(callback != null)
            {
                callback();
            }
        }
    }

    public void RegisterCallback(Action callback)
    {
        callbackStack.Push(callback);
    }

    public void DeregisterCallback(Action callback)
    {
        // Only the top entry can be removed, so callbacks must be deregistered in reverse order of
        // registration; otherwise nothing happens.
        if (callbackStack.Peek() == callback)
        {
            callbackStack.Pop();
        }
    }
}
