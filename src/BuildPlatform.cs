/*
 * Names the target platforms that a build can be made for.
 */
using UnityEngine;

public enum BuildPlatform
{
    WebPlayer,
    Standalones,
    IOS,
    Android,
    WP8
};
