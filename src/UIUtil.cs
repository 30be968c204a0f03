using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Finds the nodes of a view or pooled object by their path from its root.
/// </summary>
public class UIUtil : MonoBehaviour
{
    private Dictionary<string, UINode> nodes;

    public void Init()
    {
        nodes = new Dictionary<string, UINode>();
    }

    /// <summary>
    /// The root itself.
    /// </summary>
    public UINode Self
    {
        get { return Get(""); }
    }

    /// <summary>
    /// The node at path below the root; a missing node logs an error and gives null.
    /// </summary>
    public UINode Get(string path)
    {
        UINode node;
        if (nodes.TryGetValue(path, out node) && node.Trans != null)
        {
            return node;
        }
        Transform trans = path == "" ? transform : transform.Find(path);
        if (trans == null)
        {
            Debug.LogError(name + "下找不到" + path);
            return null;
        }
        node = new UINode(trans);
        nodes[path] = node;
        return node;
    }
}

/// <summary>
/// One node of a view and its usual components.
/// </summary>
public class UINode
{
    public Transform Trans { get; private set; }

    public UINode(Transform trans)
    {
        Trans = trans;
    }

    public GameObject Go
    {
        get { return Trans.gameObject; }
    }

    public Text Text
    {
        get { return Trans.GetComponent<Text>(); }
    }

    public Image Img
    {
        get { return Trans.GetComponent<Image>(); }
    }

    public Button Btn
    {
        get { return Trans.GetComponent<Button>(); }
    }

    public Toggle Tog
    {
        get { return Trans.GetComponent<Toggle>(); }
    }

    /// <summary>
    /// Adds a click listener, giving the node a Button if it has none.
    /// </summary>
    public void AddListener(UnityAction action)
    {
        Button btn = Btn;
        if (btn == null)
        {
            btn = Go.AddComponent<Button>();
        }
        btn.onClick.AddListener(action);
    }
}
