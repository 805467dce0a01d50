/*
 * Timeline behaviour that writes its text string into the bound UI Text on every processed frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using System;

public class TextBehaviour : PlayableBehaviour
{
    public string text;

    public override void ProcessFrame(Playable playable, FrameData info, System.Object playerData)
    {
        (playerData as Text).text = text;
    }
}
