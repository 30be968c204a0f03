/*
 * Declares SDKConst as a class with no members.
 */
using UnityEngine;

public class SDKConst
{
}
