/*
 * Connects on-screen controls to the player's InputControl. Start caches the InputControl of the
 * object named "FPS Player", and each public method copies the value it receives into one field of
 * it. A bool field keeps its last value, so each control must send false on release to clear it.
 * _WeaponChange writes a float into mouseWheel.
 */
using UnityEngine;

public class InputMobile : MonoBehaviour
{
    InputControl inputControl;
    void Start()
    {
        // Start needs an object named "FPS Player" in the scene; if there is none, Find returns
        // null and this line throws.
        inputControl = GameObject.Find("FPS Player").GetComponent<InputControl>();
    }
    public void _MoveLeft(bool move)
    {
        inputControl.leftHold = move;
    }
    public void _MoveRight(bool move)
    {
        inputControl.rightHold = move;
    }
    public void _MoveForward(bool move)
    {
        inputControl.forwardHold = move;
    }
    public void _MoveBackward(bool move)
    {
        inputControl.backHold = move;
    }
    public void _Run(bool value)
    {
        inputControl.sprintHold = value;
    }
    public void _ReloadWeapon(bool reload)
    {
        inputControl.reloadPress = reload;
    }
    public void _Shoot(bool fmode)
    {
        inputControl.fireHold = fmode;
    }
    public void _Jump(bool jump)
    {
        inputControl.jumpPress = jump;
    }

    public void _WeaponChange(float c)
    {
        inputControl.mouseWheel = c;
    }

    public void use(bool u)
    {
        inputControl.useHold = u;
    }

    public void pause(bool Pause)
    {
        inputControl.pausePress = Pause;
    }

    public void reStart(bool restart)
    {
        inputControl.pausePress = restart;
    }

    public void thrownObject(bool tObject)
    {
        inputControl.throwHold = tObject;
    }

    public void dropWeapon(bool dropW)
    {
        inputControl.dropPress = dropW;
    }

    public void _Zoom(bool z)
    {
        inputControl.zoomHold = z;
    }

}
