// Stand-in for the first-person controller kit that the game is built on: just the fields that the
// scripts set. Movement, shooting and mouse look are the kit's and are not rebuilt.
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public bool leftHold, rightHold, forwardHold, backHold, sprintHold, reloadPress, fireHold, jumpPress;
    public bool useHold, pausePress, throwHold, dropPress, zoomHold;
    public float mouseWheel;
}

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints, maximumHitPoints;
}

public class SmoothMouseLook : MonoBehaviour
{
    public Quaternion originalRotation;
}
