/*
 * Serializable grouping of a line's game object, its number images and an active flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LineModel
{
    public List<Image> NumsImg;
    public GameObject Line;
    public Boolean Active;
}
