/*
 * Restarts the application through ApplicationController.Restart when it resumes after a pause
 * longer than GameConst.AutomaticRestartTimeInSeconds, unless IntendedPause is set.
 */
using System;
using SollaRix.Client;
using SollaRix.Scripts;
using UnityEngine;

public class ApplicationRestartControllerComponent : MonoBehaviour
{
	private DateTime _pauseStartTime;
	/// <summary>
	/// While true, a long pause is ignored; nothing in this class clears the flag again.
	/// </summary>
	private bool _intendedPause;

	public bool IntendedPause
	{
		get { return _intendedPause; }
		set { _intendedPause = value; }
	}

	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			_pauseStartTime = DateTime.Now;
		}
		else
		{
			var delta = (DateTime.Now - _pauseStartTime).TotalSeconds;
			float time = GameConst.AutomaticRestartTimeInSeconds;
			if (!IntendedPause && delta > time)
			{
				ApplicationController.Restart();
			}
		}
	}
}
