/*
 * Sends Unity's per-frame and application lifecycle callbacks to registered objects through a
 * singleton component found on first use. Add files an object under each of ITick, IQuit, IPause
 * and IFocus that it implements. After a pause ends, focus listeners receive the time spent
 * paused, measured with TimeService.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityEventHandler : MonoBehaviour
{
	List<ITick> TickObjects = new List<ITick>();
	List<IPause> PauseObjects = new List<IPause>();
	List<IQuit> QuitObjects = new List<IQuit>();
	List<IFocus> FocusObjects = new List<IFocus>();

	DateTime OnPauseTime;
	bool IsFirstPauseTriggered;

	static UnityEventHandler _default;
	static UnityEventHandler Default
	{
		get
		{
			if (_default == null)
			{
				// Expects a scene object with exactly this name; the component is added to it, and
				// in play mode it survives scene loads.
				var obj = GameObject.Find("[UnityEventHandler]");
                if(Application.isPlaying)
				    DontDestroyOnLoad(obj);

				_default = obj.AddComponent<UnityEventHandler>();
			}
			return _default;
		}
	}

	public static void Add(object obj)
	{
		// The checks are separate ifs, so an object implementing several interfaces joins each
		// matching list.
		if (obj is ITick)
			AddToTicks(obj as ITick);
		if (obj is IQuit)
			AddToQuit(obj as IQuit);
		if (obj is IPause)
			AddToPause(obj as IPause);
		if (obj is IFocus)
			AddToFocus(obj as IFocus);
	}

	public static void AddToTicks(ITick tick)
	{
		Default.TickObjects.Add(tick);
	}

	public static void AddToPause(IPause pause)
	{
		Default.PauseObjects.Add(pause);
	}

	public static void AddToQuit(IQuit quit)
	{
		Default.QuitObjects.Add(quit);
	}

	public static void AddToFocus(IFocus focus)
	{
		Default.FocusObjects.Add(focus);
	}

	void Update()
	{
		// Count is re-read on every pass, so an object added during a tick is ticked in the same
		// frame.
		for (int i = 0; i < TickObjects.Count; i++)
		{
			TickObjects[i].Tick();
		}
	}

	void OnApplicationQuit()
	{
		for (int i = 0; i < QuitObjects.Count; i++)
		{
			QuitObjects[i].Quit();
		}
	}

	void OnApplicationPause(bool pause)
	{
		for (int i = 0; i < PauseObjects.Count; i++)
		{
			PauseObjects[i].Pause(pause);
		}

        if (pause)
        {
            // Marks that a pause has happened, so a resume with no earlier pause is ignored below.
            if (!IsFirstPauseTriggered)
            {
                IsFirstPauseTriggered = true;
            }
            OnPauseTime = TimeService.Now;
        }
		else
		{
			if (!IsFirstPauseTriggered)
			{
				return;
			}
			for (int i = 0; i < FocusObjects.Count; i++)
			{
				// Example: a pause lasting five minutes passes a five-minute span to each
				// listener.
				FocusObjects[i].Focus(TimeService.Now - OnPauseTime);
			}
		}
	}
}
