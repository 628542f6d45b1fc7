/*
 * Camera states, with fixed integer values from 0 to 2.
 */
using UnityEngine;

public enum CameraState
{
    Idle = 0,
    IntroTrombone = 1,
    FollowPlayers = 2,
};
