/*
 * Timeline track holding TextClip clips bound to a UI Text, blended each frame by a TextMixer with
 * one input per clip.
 */
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine;

[TrackClipType(typeof(TextClip))]
[TrackBindingType(typeof(Text))]
public class DialogTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        return ScriptPlayable<TextMixer>.Create(graph, inputCount);
    }
}
