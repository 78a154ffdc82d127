/*
 * Banner size codes, numbered explicitly from 1 through 5.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}
