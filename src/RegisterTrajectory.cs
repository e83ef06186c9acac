/*
 * Relays Register and Deregister calls to listeners; isRejumpable lets the bubble reattach soon
 * after leaving this surface.
 */
using System;
using UnityEngine;

public class RegisterTrajectory : MonoBehaviour
{
    public bool isRejumpable;

    public event Action OnRegister, OnDeregister;

    public void Register()
    {
        if (OnRegister != null) OnRegister();
    }

    public void Deregister()
    {
        if (OnDeregister != null) OnDeregister();
    }
}
