/*
 * Serializable holder of a list of ints, in a form JsonUtility can write and read.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Save
{
    public List<int> level = new List<int>();
}
