/*
 * Node states: idle, pressed or connected.
 */
using UnityEngine;

public enum NodeStates { Idle, Pressed, Connected }
