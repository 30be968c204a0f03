/*
 * Declares a view's setup, visibility and event registration steps.
 */
using UnityEngine;

public interface IView
{
    void Init();
    void InitUI();
    void InitBtn();
    void Enable();
    void Show();
    void Hide();
    void RegisterEvent();
    void RemoveEvent();
}
