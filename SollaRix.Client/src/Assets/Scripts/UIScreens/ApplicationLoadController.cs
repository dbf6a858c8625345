/*
 * Loads the configured scene additively on top of the current one and hands control to the rest of
 * the game once it arrives. Start waits one frame, then starts the load only if a name is set and
 * that scene is not already active. LoadApplication then enables automatic restart, tells
 * ApplicationController preloading is done, raises LoadFinished and hides the UI camera. When
 * CityBuilderController reports the player map loaded, the camera comes back and this object
 * destroys itself.
 */
using System;
using System.Collections;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.UI;
using SollaRix.Scripts;
using UnityEngine;

namespace Assets.Scripts.UIScreens
{
	public sealed class ApplicationLoadController : MonoBehaviour
	{
		[SerializeField]
		private string _levelName;

		public event Action<ApplicationLoadController> LoadFinished;

		private AsyncOperation _operation;

		public float LoadProgress
		{
			// Reads 0 until the load has been started.
			get { return _operation != null ? _operation.progress : 0.0f; }
		}

		private IEnumerator Start()
		{
			yield return null;

			// With an empty name, or with the scene already loaded, nothing loads and LoadFinished
			// is never raised.
			if (!string.IsNullOrEmpty(_levelName) && Application.loadedLevelName != _levelName)
			{
				_operation = Application.LoadLevelAdditiveAsync(_levelName);
				StartCoroutine(LoadApplication(_operation));
			}
		}

		private IEnumerator LoadApplication(AsyncOperation operation)
		{
			yield return operation;

			var app = ApplicationController.Instance;
			app.AutomaticRestartEnabled = true;
			app.OnPreloadFinished();

			CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete; 
			LoadFinished.SafeInvoke(this);

			yield return new WaitForEndOfFrame(); //ждем конца кадра, чтобы скрипты были назначены на все объекты новой сцены

			GameUI.Camera.camera.enabled = false;
		}

		private void OnPlayerMapLoadComplete()
		{
			GameUI.Camera.camera.enabled = true;

			CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;

			this.gameObject.Destroy();
		}
	}
}
