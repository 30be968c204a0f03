/*
 * Forwards a click on this object to FlyMgr's ClickFly.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
    public void Click()
    {
        FlyMgr.Instance.ClickFly();
    }

}
