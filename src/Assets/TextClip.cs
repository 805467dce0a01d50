/*
 * Timeline clip asset storing a line of text; each created playable carries a TextBehaviour with
 * that text for TextMixer to show.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TextClip : PlayableAsset
{
    public string text;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        ScriptPlayable<TextBehaviour> textPlayable = ScriptPlayable<TextBehaviour>.Create(graph);
        textPlayable.GetBehaviour().text = text;
        return textPlayable;
    }
}
