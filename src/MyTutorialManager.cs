using System;
using System.Collections.Generic;
using UnityEngine;

public class MyTutorialManager : mySingleton<MyTutorialManager>
{
	public int TutorialExistsCount;

	readonly Dictionary<TutorialActivatorID, ITutorialActivator> _activators = new Dictionary<TutorialActivatorID, ITutorialActivator>();
	readonly Dictionary<TutorialTrigger_UI, Action> _triggers = new Dictionary<TutorialTrigger_UI, Action>();
	readonly HashSet<int> _finishedTriggers = new HashSet<int>();
	readonly HashSet<int> _finishedTutorials = new HashSet<int>();

	TutorialConfig _current;
	TutorialEvent _currentEvent;
	float _refreshTime;

	public bool IsTutoring()
	{
		return _current != null;
	}

	/// <summary>
	/// Starts the first unfinished tutorial waiting for this event, unless one is running.
	/// </summary>
	public void SendEvent(TutorialEventType type, int param)
	{
		if (_current != null)
			return;
		foreach (TutorialConfig config in mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").TutorialConfigList)
		{
			if (config.event_type == type && (config.event_param == 0 || config.event_param == param) && !_finishedTutorials.Contains(config.id))
			{
				_current = config;
				_currentEvent = new TutorialEvent() { Type = type };
				TutorialExistsCount = 1;
				Activate();
				return;
			}
		}
	}

	void Activate()
	{
		ITutorialActivator activator;
		if (_current != null && _triggers.Count == 0 && _activators.TryGetValue(_current.activator, out activator))
			activator.ActiveTutorialUI(_current, _currentEvent);
	}

	public void RegisterTutorialUI(ITutorialActivator activator)
	{
		_activators[activator.ActivatorID] = activator;
		Activate();
	}

	public void UnregisterTutorialUI(ITutorialActivator activator)
	{
		ITutorialActivator registered;
		if (_activators.TryGetValue(activator.ActivatorID, out registered) && registered == activator)
		{
			_activators.Remove(activator.ActivatorID);
			ClearTriggers();
			activator.DeactiveTutorialUI();
		}
	}

	public T CreateTrigger<T>(TutorialTriggerType type) where T : new()
	{
		return new T();
	}

	public TutorialTriggerConfig GetTutorialTriggerConfig(int id)
	{
		return mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").TutorialTriggerConfigList.Find(config => config.id == id);
	}

	/// <summary>
	/// A click on the trigger's item finishes the trigger; the tutorial ends with its last trigger.
	/// </summary>
	public void RegisterTrigger(TutorialTrigger_UI trigger)
	{
		Action onClick = null;
		onClick = () => {
			trigger.UIItem.OnClick -= onClick;
			_triggers.Remove(trigger);
			_finishedTriggers.Add(trigger.TriggerConfig.id);
			if (_triggers.Count == 0)
				FinishTutorial();
		};
		_triggers[trigger] = onClick;
		trigger.UIItem.OnClick += onClick;
	}

	public bool IsFinishedTrigger(int id)
	{
		return _finishedTriggers.Contains(id);
	}

	public void DelayRefresh(int seconds)
	{
		_refreshTime = Time.time + seconds;
		MySystemManager.Instance.UpdateSignal.Connect(OnRefreshUpdate);
	}

	void OnRefreshUpdate(params object[] args)
	{
		if (Time.time < _refreshTime)
			return;
		MySystemManager.Instance.UpdateSignal.Disconnect(OnRefreshUpdate);
		Activate();
	}

	public void FinishTutorial()
	{
		ClearTriggers();
		if (_current != null)
			_finishedTutorials.Add(_current.id);
		_current = null;
		TutorialExistsCount = 0;
	}

	void ClearTriggers()
	{
		foreach (KeyValuePair<TutorialTrigger_UI, Action> pair in _triggers)
			pair.Key.UIItem.OnClick -= pair.Value;
		_triggers.Clear();
	}
}
