/*
 * Defers track point detection to the next update. EnqueueType queues a type, and for the first
 * type in an empty queue it hooks Detect to the update signal. Detect unhooks itself, then runs
 * each queued type's registered detector and raises OnTrackDetect. A type already in the queue is
 * not added twice.
 */
using System;
using System.Collections.Generic;

public class MyTrackPointManager : mySingleton<MyTrackPointManager>
{
	public event Action<TrackPointType> OnTrackDetect;

	readonly Dictionary<TrackPointType, Func<int, bool>> _detectors = new Dictionary<TrackPointType, Func<int, bool>>();
	readonly Queue<TrackPointType> _queue = new Queue<TrackPointType>();

	public void RegisterDetector(TrackPointType type, Func<int, bool> detector)
	{
		// Registering again for the same type replaces the earlier detector.
		_detectors[type] = detector;
	}

	/// <summary>
	/// Detection runs on the next frame, once for each type queued until then.
	/// </summary>
	public void EnqueueType(TrackPointType type)
	{
		if (_queue.Contains(type))
			return;
		if (_queue.Count == 0)
			MySystemManager.Instance.UpdateSignal.Connect(Detect);
		_queue.Enqueue(type);
	}

	void Detect(params object[] args)
	{
		MySystemManager.Instance.UpdateSignal.Disconnect(Detect);
		while (_queue.Count > 0)
		{
			TrackPointType type = _queue.Dequeue();
			Func<int, bool> detector;
			if (_detectors.TryGetValue(type, out detector))
				detector(0);
			if (OnTrackDetect != null)
				OnTrackDetect(type);
		}
	}
}
