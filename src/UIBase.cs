using UnityEngine;

/// <summary>
/// Base of every screen. UI_Control shows it on its current layer: _SetShow at once, then on the next
/// frame _SetShowComplete and _OnActived while it is the top of the layer. A screen opened above it
/// deactivates it; Close deactivates it and runs _SetClose.
/// </summary>
public class UIBase : MonoBehaviour
{
	public UIConfig Name;
	public bool IsShow;
	public bool IsActived;
	public tk2dUIItem Mask;

	protected UIType _Type;

	private bool _showCompleted;

	public UIConfig Index { get { return Name; } }

	public UIType Type { get { return _Type; } }

	private void Awake()
	{
		if (Mask != null)
		{
			Mask.OnClick += _OnMaskClick;
		}
		_Awake();
	}

	private void OnEnable() { _OnEnable(); }
	private void OnDisable() { _OnDisable(); }

	protected virtual void _Awake() { }
	protected virtual void _OnEnable() { }
	protected virtual void _OnDisable() { }
	protected virtual void _OnActived() { }
	protected virtual void _OnDeactived() { }
	protected virtual void _OnMaskClick() { }
	protected virtual void _SetShow() { }
	protected virtual void _SetShowComplete() { }
	protected virtual void _SetClose() { }

	public void Show()
	{
		IsShow = true;
		_showCompleted = false;
		gameObject.SetActive(true);
		_SetShow();
	}

	public void Close()
	{
		if (!IsShow)
		{
			return;
		}
		IsShow = false;
		Deactive();
		_SetClose();
	}

	public virtual void Dispose() { }

	/// <summary>
	/// Takes the screen off its layer; the next screen below becomes active on the next frame.
	/// </summary>
	public void RemoveFromView()
	{
		mySingleton<MyUIManager>.Instance.UI_Control.Remove(this);
	}

	internal void Active()
	{
		if (!_showCompleted)
		{
			_showCompleted = true;
			_SetShowComplete();
		}
		IsActived = true;
		_OnActived();
	}

	internal void Deactive()
	{
		if (IsActived)
		{
			IsActived = false;
			_OnDeactived();
		}
	}
}

/// <summary>
/// A popup: it leaves the screens below it visible and leaves its layer when closed.
/// </summary>
public class UIPopBase : UIBase
{
	public UIPopBase()
	{
		_Type = UIType.Pop;
	}

	// A tap beside the popup closes it.
	protected override void _OnMaskClick()
	{
		Close();
	}

	protected override void _SetClose()
	{
		base._SetClose();
		RemoveFromView();
	}
}
