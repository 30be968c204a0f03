/*
 * Plays reward effects and a looping hand guide. Coin and gem bursts spawn pooled icons at the
 * positions of configured nodes, one every 0.02 seconds. Each icon flies to the matching counter
 * image on GameMgr. When the last icon arrives, its callback hides the burst's parent node. The
 * sequences use unscaled time, so they run even when the game's time scale is zero.
 */
using DG.Tweening;
using UnityEngine;

public class RewardAnim : MonoBehaviour
{
    public Transform[] AnimNodeList_coin;
    public Transform[] AnimNodeList_gem;
    public Transform node_coinParent;
    public Transform node_gemParent;
    public Transform panel;

    public Transform node_hand;
    Vector3[] animPosList;


    Sequence han_seq;
    void Awake()
    {
        // The coin positions are cached once in Awake, so their count also sets how many loops the
        // coin sequence runs.
        animPosList = new Vector3[AnimNodeList_coin.Length];
        for (int i = 0; i < AnimNodeList_coin.Length; i++)
        {
            animPosList[i] = AnimNodeList_coin[i].localPosition;
        }
    }
    public void hideCoin()
    {
        node_coinParent.gameObject.SetActive(false);
    }
    public void showPanel()
    {
        node_coinParent.gameObject.SetActive(true);
    }

    public void hideGem()
    {
        node_gemParent.gameObject.SetActive(false);
    }
    public void showGem()
    {
        node_gemParent.gameObject.SetActive(true);
    }

    public void showHandGuide(Vector3 startPos, Vector3 targetPos)
    {
        // Any earlier hand tween is killed first, so calling this again restarts the motion from
        // startPos instead of stacking tweens.
        node_hand.DOKill();
        node_hand.gameObject.SetActive(true);

        node_hand.localPosition = startPos;
        // Moves linearly to targetPos over 2 seconds and repeats without end, jumping back to the
        // start after each loop, until hideHandGuide kills it.
        node_hand.DOLocalMove(targetPos, 2).SetEase(Ease.Linear).SetLoops(-1);
    }

    public void hideHandGuide()
    {
        node_hand.gameObject.SetActive(false);
        node_hand.DOKill();
    }
    public void PlayCoinAnim()
    {
        showPanel();

        MonoSingleton<AudioMgr>.Instance.PlayAudio("coin");
        coinAnim();
    }

    public void PlayGemAnim()
    {
        showGem();
        MonoSingleton<AudioMgr>.Instance.PlayAudio("coin");
        gemAnim();
    }

    private void coinAnim()
    {
        Debug.Log(animPosList.Length);
        // The counter is captured by the callback and rises once per loop, so each loop spawns the
        // icon at the next node position.
        int i = 0;
        Sequence s = DOTween.Sequence();
        s.AppendInterval(0.02f);
        s.AppendCallback(() =>
        {
            loadAnim_coin(i);
            i++;
        });
        // One loop per cached position; for example, 5 nodes give 5 icons spawned 0.02 seconds
        // apart.
        s.SetLoops(animPosList.Length);
        // Passing true makes the sequence run on unscaled time.
        s.SetUpdate(true);
    }

    private void gemAnim()
    {
        int i = 0;
        Sequence s = DOTween.Sequence();
        s.AppendInterval(0.02f);
        s.AppendCallback(() =>
        {
            loadAnim_gem(i);
            i++;
        });
        s.SetLoops(AnimNodeList_gem.Length);
        s.SetUpdate(true);
    }
    private void loadAnim_coin(int index)
    {
        GameObject node_Cha = NormalSingleton<PoolMgr>.Instance.OutPool("AnimCoin", node_coinParent);
        node_Cha.transform.SetParent(node_coinParent);
        node_Cha.transform.localPosition = AnimNodeList_coin[index].localPosition;
        node_Cha.transform.localScale = Vector3.one;
        // Only the last icon gets the completion callback that hides the coin parent; the others
        // pass null and false.
        if (index == animPosList.Length - 1)
        {
            node_Cha.GetComponent<AnimCoin>().playAnim(MonoSingleton<GameMgr>.Instance.img_coin.transform.localPosition, () => {
                hideCoin();
            });
        }
        else
        {
            node_Cha.GetComponent<AnimCoin>().playAnim(MonoSingleton<GameMgr>.Instance.img_coin.transform.localPosition, null, false);
        }
    }

    private void loadAnim_gem(int index)
    {
        GameObject node_Cha = NormalSingleton<PoolMgr>.Instance.OutPool("AnimGem", node_gemParent);
        node_Cha.transform.SetParent(node_gemParent);
        node_Cha.transform.localPosition = AnimNodeList_gem[index].localPosition;
        node_Cha.transform.localScale = Vector3.one;
        // Gem icons also copy each node's rotation; the node index is passed to AnimGem.playAnim.
        node_Cha.transform.localRotation = AnimNodeList_gem[index].localRotation;
        if (index == AnimNodeList_gem.Length - 1)
        {
            node_Cha.GetComponent<AnimGem>().playAnim(MonoSingleton<GameMgr>.Instance.img_gem.transform.localPosition, index, () => {
                hideGem();
            });
        }
        else
        {
            node_Cha.GetComponent<AnimGem>().playAnim(MonoSingleton<GameMgr>.Instance.img_gem.transform.localPosition, index, null, false);
        }
    }



}
