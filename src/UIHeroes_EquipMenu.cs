/*
 * A floating two-button menu that follows a target transform and reports ok or canceled to a
 * caller's callback along with the caller's userdata. SetFocus stores the target, callback and
 * userdata, shows the menu and places it at once. LateUpdate then keeps it at the target's
 * position plus Offset. When its object is found inactive in the hierarchy, it hides itself and
 * reports canceled.
 */
using System;
using UnityEngine;

public class UIHeroes_EquipMenu : MonoBehaviour
{
    /// <summary>
    /// ≤Œ‘ˆ
    /// </summary>
    public tk2dUIItem UIItem_Action;
    /// <summary>
    /// »°œ˚
    /// </summary>
    public tk2dUIItem UIItem_Cancel;

    public Vector3 Offset;

    /// <summary>
    /// ªÿµ˜
    /// </summary>
    private Action<CallbackAction, object> _callback;
    /// <summary>
    /// ΩπµÁ¬®◊§Ã¨
    /// </summary>
    private Transform _focus;
    /// <summary>
    /// ‘›Õ£
    /// </summary>
    private bool _isShow;

    /// <summary>
    /// Opaque value passed back unchanged to the callback.
    /// </summary>
    private object _userdata;

    public object UserData { get { return _userdata; } }
    public Transform Focus { get { return _focus; } }

    public enum CallbackAction
    {
        canceled,
        ok,
    }

    void Awake()
    {
        UIItem_Action.OnClick += OnItemClick;
        UIItem_Cancel.OnClick += OnCancelClick;
    }

    void OnCancelClick()
    {
        Callback(CallbackAction.canceled);
    }

    void OnItemClick()
    {
        Callback(CallbackAction.ok);
    }

    /// <summary>
    /// Does nothing when no callback is set; the callback is not cleared after firing, so each
    /// further click calls it again.
    /// </summary>
    void Callback(CallbackAction action)
    {
        if (_callback != null)
        {
            _callback(action, _userdata);
        }
    }

    /// <summary>
    /// Runs after the frame's Update calls, so the menu follows the target's final position for
    /// that frame.
    /// </summary>
    void LateUpdate()
    {
        if (transform.gameObject.activeInHierarchy)
        {
            if (_focus != null)
            {
                transform.position = _focus.position + Offset;
            }
        }
        else
        {
            Hide();
            Callback(CallbackAction.canceled);
        }
    }

    /// <summary>
    /// …Ë÷√Ωπµ„
    /// </summary>
    /// <param name="target"></param>
    public void SetFocus(Transform target, Action<CallbackAction, object> callback, object userdata)
    {
        // A new call replaces the previous callback and userdata without notifying the old
        // callback.
        _userdata = userdata;
        _focus = target;
        _callback = callback;
        Show();
        // Calling LateUpdate directly places the menu on the target now rather than a frame later.
        if (gameObject.activeInHierarchy)
        {
            LateUpdate();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        _isShow = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // _isShow mirrors the SetActive state set by Show and Hide.
        _isShow = false;
    }

    public bool IsShow { get { return _isShow; } }

}
