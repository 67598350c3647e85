/*
 * When activated, sends the message named MethodToCall to the assigned script; updates leave the
 * camera state unchanged.
 */
using UnityEngine;

public class CallbackOnActivate : BaseBehaviour
{
    public MonoBehaviour Script;
    public string MethodToCall;

    public override void OnActivate()
    {
        // With no script assigned, activation does nothing.
        if (Script == null)
        {
            return;
        }
        Script.SendMessage(MethodToCall);
    }

    public override void OnUpdate(ref CameraState zResult)
    {
    }
}
