/*
 * Pops a pooled gem in from zero scale, holds it, then moves it 35 units below the target. Its
 * rotation is reset on the way, and at the end it returns to PoolMgr. Only the last one calls
 * back.
 */
using UnityEngine;
using DG.Tweening;

public class AnimGem : MonoBehaviour
{
    Sequence seq;

    public void playAnim(Vector3 targetPos, int index, CallBack callBack, bool isLastOne = false)
    {
        Vector3 temp_endPos = new Vector3(targetPos.x, targetPos.y - 35);
        Vector3 localPos = transform.localPosition;
        transform.localScale = Vector3.zero;
        seq = DOTween.Sequence();
        seq.Append(transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack));
        // A larger index holds longer, so a batch of gems leaves one after another.
        seq.AppendInterval(0.8f + (0.05f * index));
        seq.Append(transform.DOLocalMove(temp_endPos, 0.6f));
        // The start time 1.2 + 0.05*index equals the end of the pop plus hold, so rotation runs
        // with the move. For index 2, both start at 1.3s.
        seq.Insert(1.2f + (0.05f * index), transform.DOLocalRotate(Vector3.zero, 0.6f, RotateMode.Fast));
        seq.AppendCallback(() => {
            PoolMgr.Instance.JoinPool(gameObject, transform.parent);
            if (isLastOne)
            {
                callBack();
            }
        });
        seq.SetUpdate(true);
    }
}
