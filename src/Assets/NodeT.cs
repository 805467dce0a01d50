/*
 * Serializable cutscene line: its text and which speaker panel shows it.
 */
using System;
using UnityEngine;

[Serializable]
public class NodeT
{
    [TextArea]
    public string Text;
    public bool MainHero;
    public float time;
}
