using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds only empty Start and Update methods.
/// </summary>
public class GameUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
