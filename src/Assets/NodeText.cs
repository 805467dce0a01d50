/*
 * Serializable quest node: the typed question and its answer choices.
 */
using System;

[Serializable]
public class NodeText
{
    public string QuestText;
    public ChildVariantText[] Variant;
}
