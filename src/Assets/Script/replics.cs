/*
 * Serializable holder of three strings, text, var1 and var2, with no logic.
 */
using System;

[Serializable]
public class replics
{
    public string text;
    public string var1;
    public string var2;
}
