/*
 * Shows a message on a text mesh, moves the screen with a tween component, and keeps a retry
 * callback that runs once on retry before the screen hides and resets it.
 */
using System;
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
    [SerializeField] TextMesh errorTxt;

    /// <summary>
    /// A no-op default lets retry be pressed before any error is shown without invoking nothing.
    /// </summary>
    System.Action retryCall = delegate () { };

    public ErrorScreenHandler()
    {
    }

    public void ShowErrorScreen( string message, System.Action retryFunction )
    {
        errorTxt.text = message;
        retryCall = retryFunction;
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
    }

    public void HideErrorScreen()
    {
        retryCall = delegate () { };
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
    }

    void ErrorRetryPressed()
    {
        retryCall();
        // Hiding after the callback clears the stored retry action, so a second press does
        // nothing.
        HideErrorScreen();
    }
}
