using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes views on a stack under the view parent, shows tips and the reward animations.
/// </summary>
public class UIMgr : NormalSingleton<UIMgr>
{
    private Transform root;
    private Sequence tipTimer;
    private Dictionary<string, ViewBase> views = new Dictionary<string, ViewBase>();
    private List<ViewBase> stack = new List<ViewBase>();

    /// <summary>
    /// The view being set up or shown, or shown last; Util.Get reads its nodes.
    /// </summary>
    public ViewBase CurView { get; private set; }

    /// <summary>
    /// The view parent, loaded once; views go under its "views" node.
    /// </summary>
    private Transform Root
    {
        get
        {
            if (root == null)
            {
                root = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.VIEW_PARENT).transform;
            }
            return root;
        }
    }

    /// <summary>
    /// Returns an open view as it is; otherwise sets it up once (InitUI, InitBtn, RegisterEvent,
    /// Init), pushes it and shows it. With isHideLast the view on top of the stack is hidden first.
    /// </summary>
    public ViewBase Show(string path, bool isHideLast = false)
    {
        ViewBase view;
        if (views.TryGetValue(path, out view) && stack.Contains(view))
        {
            CurView = view;
            return view;
        }
        if (isHideLast && stack.Count > 0)
        {
            stack[stack.Count - 1].Hide();
        }
        if (view == null)
        {
            GameObject go = NormalSingleton<LoadMgr>.Instance.LoadPrefab(path, Root.Find("views"));
            if (go == null)
            {
                return null;
            }
            view = go.AddComponent(BindUtil.GetType(path)) as ViewBase;
            views[path] = view;
            CurView = view;
            view.InitUI();
            view.InitBtn();
            view.RegisterEvent();
            view.Init();
        }
        stack.Add(view);
        CurView = view;
        view.Show();
        return view;
    }

    /// <summary>
    /// Hides and pops the top view, and shows the new top through its Show() so that it refreshes.
    /// </summary>
    public void Back()
    {
        if (stack.Count == 0)
        {
            return;
        }
        ViewBase top = stack[stack.Count - 1];
        stack.RemoveAt(stack.Count - 1);
        top.Hide();
        if (stack.Count > 0)
        {
            ViewBase last = stack[stack.Count - 1];
            CurView = last;
            last.Show();
        }
    }

    /// <summary>
    /// Shows a short text over the views for a moment.
    /// </summary>
    public void ShowTip(string text, int fontSize = 40, int type = 0, Vector3 pos = default(Vector3), bool isLong = false)
    {
        Transform tip = Root.Find("tip");
        tip.Find("text_tip").GetComponent<Text>().text = text;
        tip.localPosition = pos;
        tip.SetAsLastSibling();
        tip.gameObject.SetActive(true);
        if (tipTimer != null)
        {
            tipTimer.Kill();
        }
        tipTimer = DOTween.Sequence();
        tipTimer.AppendInterval(isLong ? 3 : 1.5f);
        tipTimer.AppendCallback(() => tip.gameObject.SetActive(false));
        tipTimer.SetUpdate(true);
    }

    /// <summary>
    /// The reward view for a new best dragon.
    /// </summary>
    public void ShowConfirm(CallBack callBack)
    {
        (Show(Paths.VIEW_CONFIRM_AWARD) as ViewConfirmAward).InitNewHero(callBack);
    }

    public void ShowAnimCoin()
    {
        Root.GetComponentInChildren<RewardAnim>().PlayCoinAnim();
    }

    public void ShowAnimGem()
    {
        Root.GetComponentInChildren<RewardAnim>().PlayGemAnim();
    }
}
