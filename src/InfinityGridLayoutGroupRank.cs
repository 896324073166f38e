/*
 * Grid of reused rows: SetAmount sets how many rows the list has, and once updateChildrenCallback
 * is set, each row is laid out from the first child of the grid (copied as needed) and handed to
 * the callback with its index. Rows past the amount are hidden.
 */
using UnityEngine;

public class InfinityGridLayoutGroupRank : MonoBehaviour
{
    public delegate void UpdateChildrenCallbackDelegate(int index, Transform trans);

    public UpdateChildrenCallbackDelegate updateChildrenCallback = null;

    private int _amount;
    private bool _dirty;

    public void SetAmount(int count)
    {
        _amount = count;
        _dirty = true;
    }

    private void Update()
    {
        if (!_dirty || updateChildrenCallback == null || transform.childCount == 0)
        {
            return;
        }
        _dirty = false;
        Transform template = transform.GetChild(0);
        for (int i = transform.childCount; i < _amount; i++)
        {
            Instantiate(template.gameObject, transform);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform row = transform.GetChild(i);
            row.gameObject.SetActive(i < _amount);
            if (i < _amount)
            {
                updateChildrenCallback(i, row);
            }
        }
    }
}
