/*
 * Serializable record of one win: line number, win amount and bonus flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Wins
{
    public int line;
    public int win;
    public Boolean bonus;
}
