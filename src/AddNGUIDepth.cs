/*
 * In the editor as well as at runtime, three inspector toggles act as one-shot buttons that shift
 * the depth of every UIWidget on this object and its children. Update handles the first set flag
 * in the order isAdd, isReduce, RorATo0 and clears it, so only one action runs per frame. isAdd
 * and isReduce move all depths by one. RorATo0 uses GetMinDepth to shift all depths so that the
 * lowest becomes 0, keeping their spacing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddNGUIDepth : MonoBehaviour
{
    //运行时 添加 一个深度
    public bool isAdd = false;

    //运行时 减少 一个深度
    public bool isReduce = false;

    //最小 为0 ，最大 -1
    public bool RorATo0 = false; 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Because this is an else-if chain, a second flag set in the same frame stays true and is
        // handled on a later Update.
        if (isAdd)
        {
            // The flag is reset before the work so that one tick in the inspector applies exactly
            // one step.
            isAdd = false;
            UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                widget.depth = widget.depth + 1;
            }
        }
        else if (isReduce)
        {
            isReduce = false;
            UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                widget.depth = widget.depth - 1;
            }
        }
        else if (RorATo0)
        {
            RorATo0 = false; 
            // For example, a minimum of -3 gives val 3 and every depth rises by 3; a minimum of 5
            // lowers every depth by 5; a minimum of 0 changes nothing.
            int depth = GetMinDepth();
            if (depth < 0) //添加depth
            {
                int val = -depth;
                UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget widget in widgets)
                {
                    widget.depth = widget.depth + val;
                }
            }
            else if (depth > 0)//减少depth
            {
                int val = depth;
                UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget widget in widgets)
                {
                    widget.depth = widget.depth - val;
                }
            }
        }
    }

    //得到widget 中最小的depth
    private int GetMinDepth()
    {
        // The result is at most 10000, and with no widgets 10000 comes back, which the caller then
        // applies to an empty set.
        int depth = 10000;
        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            if (depth > widget.depth)
            {
                depth = widget.depth;
            }
        }
        return depth;
    }
}
