using System;
using UnityEngine;

/// <summary>
/// The host's part: the LaunchGame object a Unity scene would hold, then the player loop on the
/// commands read from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        new GameObject("LaunchGame").AddComponent<LaunchGame>();
        Player.Run(Console.In);
    }
}
