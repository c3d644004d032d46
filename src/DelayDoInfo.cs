/*
 * Holds a named action that fires once a delay in real time since startup has passed, repeating up
 * to a set count; callers poll Do and check IsComplete.
 */
using UnityEngine;
using System;

public class DelayDoInfo
{
	public DelayDoInfo(string name, Action handler, float time, float startTime, int runTimes = 1)
	{
		_name = name;
		_delayTime = time;
		_action = handler;
		_startTime = startTime;
		_runTimes = runTimes;
	}

    public string Name
	{
		get { return _name; }
	}

	public float DelayTime
	{
		get { return _delayTime; }
	}

	public float StartTime
	{
		get { return _startTime; }
	}

    public Action Action
	{
		get { return _action; }
	}

	public bool IsDelete
	{
		get { return _isDelete; }
		set { _isDelete = value; }
	}

	public void Do()
	{
        // Fires only after the delay has strictly passed, e.g. start 10 and delay 2 runs after 12.
        if (Time.realtimeSinceStartup > _startTime + _delayTime && _alreadyRunTimes < _runTimes)
		{
			_action();
			_alreadyRunTimes++;
            // Restarting the clock spaces each repeat by the full delay.
            _startTime = Time.realtimeSinceStartup;
		}
	}

	public bool IsComplete
	{
		get {
			// A run count of zero or less is complete at once, so the action never runs.
			return _alreadyRunTimes >= _runTimes;
		}
	}

    private string _name;
	private float _delayTime;
    private Action _action;
    private float _startTime;
    private int _runTimes = 1;
	private int _alreadyRunTimes = 0;
	private bool _isDelete = false;
}
