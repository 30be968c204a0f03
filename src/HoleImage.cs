using UnityEngine.UI;

/// <summary>
/// The dimmed overlay of the first-login guide; ViewHome sets its color for each step.
/// </summary>
public class HoleImage : Image
{
}
