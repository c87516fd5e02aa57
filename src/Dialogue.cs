/*
 * Holds two speakers' names and portraits plus the lines of one conversation, each line beginning
 * with a speaker digit.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string nameFirst;
    public string nameSecond;
    public Sprite portraitFirst;
    public Sprite portraitSecond;

    [TextArea(3, 10)]
    public string[] sentences;
}
