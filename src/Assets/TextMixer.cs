/*
 * Timeline mixer that shows the text of active dialog clips on the bound Text and toggles the
 * Image in its parents as a backdrop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class TextMixer : PlayableBehaviour
{
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        Text trackbinding = playerData as Text;

        if (!trackbinding)
            return;

        // Hidden by default, so frames with no active clip show neither the panel nor any text.
        trackbinding.GetComponentInParent<Image>().enabled = false;

        string text = "";

        int inputCount = playable.GetInputCount();

        for (int i = 0; i < inputCount; ++i)
        {
            float inputWeight = playable.GetInputWeight(i);
            if (inputWeight > 0)
            {
                trackbinding.GetComponentInParent<Image>().enabled = true;
                var inputPlayable = (ScriptPlayable<TextBehaviour>)playable.GetInput(i);
                TextBehaviour textBehaviour = inputPlayable.GetBehaviour();
                // If several clips overlap, the highest-indexed one with positive weight wins.
                text = textBehaviour.text;
            }
        }

        trackbinding.text = text;
    }

}
