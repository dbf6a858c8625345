/*
 * Scene singleton that sets up statistics sending and reports sessions and main hall level
 * changes. On the live instance, Awake registers the GA, Facebook, Flurry and AppsFlyer senders
 * through Statistics.Add and starts a session. It then records the current town hall level and
 * subscribes to level-change and new-player events, and OnDestroy removes those subscriptions on
 * the same instance. The statistics field is read from Statistics.Instance when the component is
 * constructed, before Awake runs.
 */
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class StatisticsComponent : MonoSingleton<StatisticsComponent>
	{
		private readonly IStatistics statistics = Statistics.Instance;

		[SerializeField]
		private float sessionTimeout;

		[SerializeField]
		private string appleID; 

		[SerializeField]
		private string flurryAPIKey_Test;

		[SerializeField]
		private string flurryAPIKey_Release;

		[SerializeField]
		private string flurryAPIKey_Android = "YOUR_FLURRY_ANDROID_API_KEY";

		[SerializeField]
		private string appsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";

		private float pauseTime;
		private int townhallLevel;

        protected override void Awake()
        {
            base.Awake();

            if(IsInstance)
            {
				Statistics.Add(new GAStatistics());
				Statistics.Add(new FbStatistics());

				var flurryKey = this.flurryAPIKey_Release;
				// The release key goes in as the iOS key, alongside the Android key.
				Statistics.Add(new FlurryStatistics(flurryKey, this.flurryAPIKey_Android));

				Statistics.Add(new AppsFlyerStatistics(appsFlyerKey, appleID));

				// The senders are all added before this first StartSession call.
				if (this.statistics != null)
					this.statistics.StartSession();

				this.townhallLevel = BuildingProcessScenario.Instance.TownHallLevel;
				BuildingProcessScenario.Instance.TownHallLevelChanged += this.OnTownhallLevelChanged;

				PlayerIdentityScenario.Instance.NewPlayer += this.OnNewPlayer;
            }
        }

		private void OnApplicationPause(bool paused)
		{
			// A pause recorded at 100 and a resume read at 160, with a 30 second timeout, gives 60
			// ≥ 30 and starts a new session; a shorter pause starts none.
			var time = Time.realtimeSinceStartup;
			if (paused)
				this.pauseTime = time;
			else if (time - this.pauseTime >= this.sessionTimeout)
				if (this.statistics != null)
					this.statistics.StartSession();
		}

		protected override void OnDestroy()
		{
            if(IsInstance)
            {
				BuildingProcessScenario.Instance.TownHallLevelChanged -= this.OnTownhallLevelChanged;

				PlayerIdentityScenario.Instance.NewPlayer -= this.OnNewPlayer;
			}

            base.OnDestroy();
		}

		private void OnTownhallLevelChanged()
		{
			var newLevel = BuildingProcessScenario.Instance.TownHallLevel;
			// A stored level of zero or less counts as not yet known and is only recorded. After
			// that, each real change is sent: 3 to 4 sends 4, while another report of 4 sends
			// nothing.
			if (this.townhallLevel <= 0)
				this.townhallLevel = newLevel;
			else if (this.townhallLevel != newLevel)
			{
				this.townhallLevel = newLevel;
				if (this.statistics != null)
					this.statistics.SendMainHallLevelEvent(this.townhallLevel);
			}
		}

		private void OnNewPlayer()
		{
			// A new player is reported as main hall level 1.
			if (this.statistics != null)
				this.statistics.SendMainHallLevelEvent(1);
		}
	}
}
