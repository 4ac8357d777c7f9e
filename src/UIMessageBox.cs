using Misc.Core.Signals;
using UnityEngine;

/// <summary>
/// Message popup with OK and, for OkCancel, Cancel. The pressed button closes it and is passed to the
/// callback; with a delay it closes itself after that many seconds as Cancel.
/// </summary>
public class UIMessageBox : UIPopBase
{
	public TextMesh Text;
	public tk2dUIItem ButtonOK;
	public tk2dUIItem ButtonCancel;

	private Slot<UIMessageBoxConfirmType> _callback;
	private float _delay;

	protected override void _Awake()
	{
		ButtonOK.OnClick += OnOKClick;
		ButtonCancel.OnClick += OnCancelClick;
	}

	public void SetMessage(string text, UIMessageBoxType type, Slot<UIMessageBoxConfirmType> callback, float delay)
	{
		Text.text = text;
		ButtonCancel.gameObject.SetActive(type == UIMessageBoxType.OkCancel);
		_callback = callback;
		_delay = delay;
	}

	private void OnOKClick()
	{
		Confirm(UIMessageBoxConfirmType.OK);
	}

	private void OnCancelClick()
	{
		Confirm(UIMessageBoxConfirmType.Cancel);
	}

	private void Confirm(UIMessageBoxConfirmType type)
	{
		Slot<UIMessageBoxConfirmType> callback = _callback;
		_callback = null;
		Close();
		if (callback != null)
		{
			callback(type);
		}
	}

	private void Update()
	{
		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
			if (_delay <= 0f)
			{
				Confirm(UIMessageBoxConfirmType.Cancel);
			}
		}
	}
}
