using UnityEngine;

public enum TipsType
{
	Docked,
	Floating,
}

public class TipBase : MonoBehaviour
{
	public TipsType Type;

	/// <summary>
	/// Every shown tip is placed at this z so that it draws in front of the UI behind it.
	/// </summary>
	private const float TIP_Z_INDEX = -10f;

	// 是否在显示
	private bool _isShow;

	protected virtual void _Awake() { }
	protected virtual void _OnDisable() { }
	protected virtual void _OnEnable() { }
	protected virtual void _Start() { }

	/// <summary>
	/// Unity's lifecycle calls are routed to virtual hooks so that subclasses override the hooks
	/// and not the messages.
	/// </summary>
	private void OnDestroy() { Dispose(); }
	private void Awake() { _Awake(); }
	private void OnDisable() { _OnDisable(); }
	private void OnEnable() { _OnEnable(); }
	private void Start() { _Start(); }

	/// <summary>
	/// 显示Tip
	/// </summary>
	/// <see cref="_SetShow"/>
	public void Show()
	{
		// The flag is set before _SetShow so that overrides can read IsShow as true.
		_isShow = true;
		_SetShow();
	}

	/// <summary>
	/// 隐藏Tip
	/// </summary>
	/// <see cref="_SetHide"/>
	public void Hide()
	{
		_isShow = false;
		_SetHide();
	}

	/// <summary>
	/// 是否正在显示
	/// </summary>
	public bool IsShow { get { return _isShow; } }

	/// <summary>
	/// 实现显示功能
	/// </summary>
	protected virtual void _SetShow()
	{
		gameObject.SetActive(true);

		Vector3 pos = transform.position;
		pos.z = TIP_Z_INDEX;
		transform.position = pos;


	}

	/// <summary>
	/// 隐藏功能
	/// </summary>
	protected virtual void _SetHide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="value">数据内容</param>
	protected virtual void _SetData(ITipData value)
	{
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="value">数据内容</param>
	public void SetData(ITipData value)
	{
		_SetData(value);
	}


	/// <summary>
	/// 销毁
	/// </summary>
	public void Dispose()
	{
		_SetDispose();
	}

	protected virtual void _SetDispose()
	{
	}

	public void Clear()
	{
		_SetClear();
	}

	protected virtual void _SetClear()
	{
	}
}
