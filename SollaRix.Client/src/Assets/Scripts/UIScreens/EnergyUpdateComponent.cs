/*
 * Keeps the energy bar, its labels and the restore button in step with the player's energy and the
 * town hall's catalog limits. Every frame, Update reads the player from PlayerIdentityScenario and
 * the town-hall item from BuildingProcessScenario, then derives the missing energy. From that it
 * sets the label to either the full text or a time-until-full string, sets the bar's fill ratio,
 * and enables the restore button. OnPlayerUpdate repeats the label and bar work for a player
 * passed in and also fills the max-energy label. The button's click handler is attached in
 * OnEnable and detached in OnDisable, and it starts the restore scenario.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.UIControllers.Scenarios;
using UnityEngine;

namespace Assets.Scripts.UIScreens
{
	public class EnergyUpdateComponent : MonoBehaviour
	{
		/// <summary>Текст над баром с энергией.</summary>
		[Tooltip("Текст над баром с энергией.")]
		public UILabel MaxEnergyLabel;
		/// <summary>Форматирование для текста MaxEnergyFormat. Текст обязательно должен содержать "{0}". Вместо {0} будет подставлено значение</summary>
		[Tooltip(@"Форматирование для текста MaxEnergyFormat. Текст обязательно должен содержать ""{0}"". Вместо {0} будет подставлено значение")]
		public string MaxEnergyFormat;

		/// <summary>Текст на баре с энергией</summary>
		[Tooltip("Текст на баре с энергией")]
		public UILabel EnergyLabel;
		/// <summary>Форматирование для текста EnergyLabel. Текст обязательно должен содержать "{0}". Вместо {0} будет подставлено значение</summary>
		[Tooltip(@"Форматирование для текста EnergyLabel. Текст обязательно должен содержать ""{0}"". Вместо {0} будет подставлено значение")]
		public string EnergyRestoringFormat;
		/// <summary>Текст, отображаемый EnergyLabel когда энергия полностью восстановлена.</summary>
		[Tooltip("Текст, отображаемый EnergyLabel когда энергия полностью восстановлена.")]
		public string EnergyFullText;
		/// <summary>Бар количества энергии</summary>
		[Tooltip("Бар количества энергии")]
		public UISlider EnergyBar;

		public UIButtonController RestoreEnergyButton;
		public UIRestoreEnergyScenario RestoreEnergyScenario;

		/// <summary>
		/// Switches only the bar's GameObject on or off. The labels and the restore button keep
		/// their current state.
		/// </summary>
		public void Show(bool flag)
		{
			EnergyBar.gameObject.SetActive(flag);
		}

		/// <summary>
		/// Pairs with OnDisable, so the handler is attached once per enable cycle. Without the
		/// removal there, each re-enable would add another handler, and one click would start the
		/// scenario several times.
		/// </summary>
		private void OnEnable()
		{
			if (RestoreEnergyButton != null)
			{
				RestoreEnergyButton.Click += RestoreEnergyButtonOnClick;
			}
		}
		private void Update()
		{
			// When the player or the town-hall item is missing, the method returns early and the
			// label and bar keep whatever they showed last.
			PlayerContainer playerContainer = PlayerIdentityScenario.Instance.Player;
			if (playerContainer == null) { return; }

			TbCatalogItemContainer tbCatalogItemContainer = BuildingProcessScenario.Instance.GetTownHallCatalogItemContainer();
			if (tbCatalogItemContainer == null) { return; }

			if (EnergyLabel != null)
			{
				// Worked example: MaxEnergy 100 and Energy 40 give 60 missing. With
				// EnergyRestoreSpeed 0.5, that is 60 / 0.5 = 120, which is passed on as seconds.
				float missingFillerValue = tbCatalogItemContainer.MaxEnergy - playerContainer.Energy;
				// The restore button is clickable only while energy is below the maximum.
				if (RestoreEnergyButton != null) { RestoreEnergyButton.Enabled = missingFillerValue > 0; }
				if (missingFillerValue <= 0)
				{
					// A null EnergyFullText shows as an empty label rather than null.
					EnergyLabel.text = EnergyFullText ?? string.Empty;
				}
				else if (tbCatalogItemContainer.EnergyRestoreSpeed > 0)
				{
					float missingValueTime = missingFillerValue / tbCatalogItemContainer.EnergyRestoreSpeed;
					string text = NumberExtentions.ToTimeStringFromSeconds(missingValueTime);
					// An empty format shows the bare time string. Otherwise the format's {0}
					// receives it.
					EnergyLabel.text = string.IsNullOrEmpty(EnergyRestoringFormat)
						? text
						: string.Format(EnergyRestoringFormat, text);
				}
				else { Debug.LogError(@"EnergyRestoreSpeed == 0"); }
			}
			if (EnergyBar != null)
			{
				// Fill ratio of current to maximum energy, for example 40 / 100 = 0.4.
				EnergyBar.value = playerContainer.Energy / tbCatalogItemContainer.MaxEnergy;
			}
		}
		/// <summary>
		/// Does the same label and bar calculation as Update but uses the given player, so player
		/// must be non-null. It leaves the restore button alone and also sets MaxEnergyLabel.
		/// </summary>
		public void OnPlayerUpdate(PlayerContainer player)
		{
			TbCatalogItemContainer tbCatalogItemContainer = BuildingProcessScenario.Instance.GetTownHallCatalogItemContainer();
			if (tbCatalogItemContainer != null)
			{
				if (EnergyLabel != null)
				{
					float missingFillerValue = tbCatalogItemContainer.MaxEnergy - player.Energy;
					if (missingFillerValue <= 0)
					{
						EnergyLabel.text = EnergyFullText ?? string.Empty;
					}
					else if (tbCatalogItemContainer.EnergyRestoreSpeed > 0)
					{
						float missingValueTime = missingFillerValue / tbCatalogItemContainer.EnergyRestoreSpeed;
						string text = NumberExtentions.ToTimeStringFromSeconds(missingValueTime);
						EnergyLabel.text = string.IsNullOrEmpty(EnergyRestoringFormat)
							? text
							: string.Format(EnergyRestoringFormat, text);
					}
					else
					{
						Debug.LogError(@"EnergyRestoreSpeed == 0");
					}
				}
				if (EnergyBar != null)
				{
					EnergyBar.value = player.Energy / tbCatalogItemContainer.MaxEnergy;
				}
				if (MaxEnergyLabel != null)
				{
					// The maximum is formatted through ToUIString before being inserted into
					// MaxEnergyFormat.
					string text = tbCatalogItemContainer.MaxEnergy.ToUIString();
					MaxEnergyLabel.text = string.IsNullOrEmpty(MaxEnergyFormat) ? text : string.Format(MaxEnergyFormat, text);
				}
			}
		}

		private void RestoreEnergyButtonOnClick(UIButtonController uiButtonController)
		{
			if (RestoreEnergyScenario != null)
			{
				RestoreEnergyScenario.StartSceanrio();

			}
			else
			{
				Debug.LogError(@"RestoreEnergyScenario refernce missing!", this);
			}
		}
		void OnDisable()
		{
			if (RestoreEnergyButton != null)
			{
				RestoreEnergyButton.Click -= RestoreEnergyButtonOnClick;
			}
		}
	}
}
