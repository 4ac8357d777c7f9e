using System;
using System.Collections.Generic;
using UnityEngine;

public class MyTutorialManager : mySingleton<MyTutorialManager>
{
	public int TutorialExistsCount;

	readonly Dictionary<TutorialActivatorID, ITutorialActivator> _activators = new Dictionary<TutorialActivatorID, ITutorialActivator>();
	readonly Dictionary<TutorialTrigger_UI, Action> _triggers = new Dictionary<TutorialTrigger_UI, Action>();
	readonly HashSet<int> _finishedTriggers = new HashSet<int>();
	readonly List<KeyValuePair<TutorialEventType, int>> _events = new List<KeyValuePair<TutorialEventType, int>>();

	TutorialConfig _current;
	TutorialEvent _currentEvent;
	float _refreshTime;

	public bool IsTutoring()
	{
		return _current != null;
	}

	/// <summary>
	/// Keeps the event: a tutorial waiting for it starts once its screen is up.
	/// </summary>
	public void SendEvent(TutorialEventType type, int param)
	{
		_events.Add(new KeyValuePair<TutorialEventType, int>(type, param));
		StartNext();
	}

	/// <summary>
	/// Starts the first unfinished tutorial whose event has come and whose screen is up, unless one
	/// is running. A finished tutorial is kept in PlayerPrefs and not shown again.
	/// </summary>
	void StartNext()
	{
		if (_current != null)
			return;
		foreach (TutorialConfig config in mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").TutorialConfigList)
		{
			if (PlayerPrefs.GetInt("tutorial_" + config.id) == 0 && _activators.ContainsKey(config.activator)
				&& _events.Exists(e => e.Key == config.event_type && (config.event_param == 0 || config.event_param == e.Value)))
			{
				_current = config;
				_currentEvent = new TutorialEvent() { Type = config.event_type };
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
		if (_current == null)
			StartNext();
		else
			Activate();
	}

	/// <summary>
	/// A tutorial left unfinished on its screen starts again when the screen is up again.
	/// </summary>
	public void UnregisterTutorialUI(ITutorialActivator activator)
	{
		ITutorialActivator registered;
		if (_activators.TryGetValue(activator.ActivatorID, out registered) && registered == activator)
		{
			_activators.Remove(activator.ActivatorID);
			ClearTriggers();
			if (_current != null && _current.activator == activator.ActivatorID)
			{
				_current = null;
				TutorialExistsCount = 0;
			}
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
	/// A click on the trigger's item finishes the trigger; the tutorial ends with its last trigger,
	/// also when that click leaves its screen.
	/// </summary>
	public void RegisterTrigger(TutorialTrigger_UI trigger)
	{
		TutorialConfig tutorial = _current;
		Action onClick = null;
		onClick = () => {
			trigger.UIItem.OnClick -= onClick;
			// The item's own handler may have left the screen first, which stopped the tutorial.
			bool left = !_triggers.Remove(trigger);
			_finishedTriggers.Add(trigger.TriggerConfig.id);
			if (left && Array.TrueForAll(tutorial.items, _finishedTriggers.Contains))
				PlayerPrefs.SetInt("tutorial_" + tutorial.id, 1);
			else if (!left && _triggers.Count == 0)
				FinishTutorial();
		};
		_triggers[trigger] = onClick;
		trigger.UIItem.OnClick += onClick;
	}

	/// <summary>
	/// The item that the running tutorial waits for, null when none.
	/// </summary>
	public tk2dUIItem GetTriggerItem()
	{
		foreach (TutorialTrigger_UI trigger in _triggers.Keys)
			return trigger.UIItem;
		return null;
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
			PlayerPrefs.SetInt("tutorial_" + _current.id, 1);
		_current = null;
		TutorialExistsCount = 0;
		StartNext();
	}

	void ClearTriggers()
	{
		foreach (KeyValuePair<TutorialTrigger_UI, Action> pair in _triggers)
			pair.Key.UIItem.OnClick -= pair.Value;
		_triggers.Clear();
	}
}
