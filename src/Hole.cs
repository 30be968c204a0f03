/*
 * A Mask with an inverted raycast test: while active, points inside its rectangle pass through and
 * points outside are hit; when inactive or disabled, every point is hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hole : Mask
{
    //关键点，点击本身函数
    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (!this.isActiveAndEnabled)
        {
            return true;
        }
        return !RectTransformUtility.RectangleContainsScreenPoint(this.rectTransform, sp, eventCamera);
    }

}
