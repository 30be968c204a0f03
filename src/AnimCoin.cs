/*
 * Plays a fly-out animation on a pooled coin. Its dragon child grows while the coin rises, then
 * the coin pauses and moves to the target. At the end the object goes back to PoolMgr.
 */
using UnityEngine;
using DG.Tweening;

public class AnimCoin : MonoBehaviour
{
    Sequence seq;
    DragonBones.UnityArmatureComponent dragon;

    public void playAnim(Vector3 targetPos,CallBack callBack,bool isLastOne = false)
    {
        Vector3 localPos =  transform.localPosition;
        seq = DOTween.Sequence();      
        seq.Append(transform.Find("dragon").DOScale(100, 0.4f)).SetEase(Ease.OutSine);
        // Inserted at time zero, so the rise runs alongside the 0.4s scale.
        seq.Insert(0, transform.DOLocalMove(new Vector3(localPos.x + 50, localPos.y + 200), 0.4f));
        seq.AppendInterval(0.5f);
        seq.Append(transform.DOLocalMove(targetPos,0.5f));
        seq.AppendCallback(() => { 
            PoolMgr.Instance.JoinPool(gameObject,transform.parent);
            // Only the call flagged as last fires the callback.
            if(isLastOne)
            {
                callBack();
            }
        });
        seq.SetUpdate(true);
    }
}
