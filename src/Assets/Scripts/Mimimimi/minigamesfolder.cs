/*
 * Holds only data and no logic; [Serializable] lets Unity serialize its public fields wherever it
 * is used as a field.
 */
using System;

[Serializable]
public class minigamesfolder
{
    public bool clawsm;
    public bool ballsm;
    public bool toothm;
    public bool laserm;
    public bool heartm;
    public bool platformm;
    public int lasermcount;
    public int ballsmcount;
    public int clawsmcount;
    public float hearttime;
    public string lordphrases;
}
