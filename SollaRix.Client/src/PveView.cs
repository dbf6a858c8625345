/*
 * Displays a previewed map's name and loot along with the player's gold, mana and gems, and turns
 * Raid and Back button clicks into RaidClick and BackClick events that carry the view. Each
 * numeric property stores its value and writes it to its label. Gold and mana push amount and
 * capacity together through UpdateSlider, so setting either one refreshes both the label and the
 * fill. Awake only logs missing inspector references and wires the buttons, so a missing button
 * leaves its event never raised.
 */
using System;
using System.Globalization;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.GameMap;
using SollaRix.Client.Camera;
using SollaRix.Client.Mechanics;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.UI;
using SollaRix.Services.Algorithms.Rating;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Raid.Maps;
using UnityEngine;

public class PveView : MonoBehaviour
{
    public UILabel MapNameLabel;
    
    public UILabel MapGoldLabel;

    public UILabel MapManaLabel;
    
    public UILabel PlayerGoldLabel;

    public UISlider PlayerGoldSlider;
    
    public UILabel PlayerManaLabel;
    
    public UISlider PlayerManaSlider;
    
    public UILabel PlayerGemsLabel;

    public UIButtonController RaidButtonController;
    
    public UIButtonController BackButtonController;

    /// <summary>
    /// One slot per champion; MapPreviewScreen fills them by index and skips null slots.
    /// </summary>
    public ChampionIconController[] ChampionIconControllers;

    public event Action<PveView> RaidClick;
    public event Action<PveView> BackClick;

    private int _mapGold;
    private int _mapMana;
    private int _playerGoldAmount;
    private int _playerGoldCapacity;
    private int _playerManaAmount;
    private int _playerManaCapacity;
    private int _playerGemsAmount;

    /// <summary>
    /// No backing field: the value lives only in the label, so MapNameLabel must be assigned before
    /// either accessor is used.
    /// </summary>
    public string MapName
    {
        get { return MapNameLabel.text; }
        set { MapNameLabel.text = value; }
    }

    public int MapGold
    {
        get { return _mapGold; }
        set
        {
            _mapGold = value;
            if (MapGoldLabel != null)
            {
                MapGoldLabel.text = _mapGold.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    public int MapMana
    {
        get { return _mapMana; }
        set
        {
            _mapMana = value;
            if (MapManaLabel != null)
            {
                MapManaLabel.text = _mapMana.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// The amount and capacity setters both call UpdateSlider with the current pair. The final
    /// display is therefore the same whichever is set first, although the intermediate ratio may
    /// use a stale partner.
    /// </summary>
    public int PlayerGoldAmount
    {
        get { return _playerGoldAmount; }
        set
        {
            _playerGoldAmount = value;
            UpdateSlider(PlayerGoldSlider, PlayerGoldLabel, _playerGoldAmount, _playerGoldCapacity);
        }
    }

    public int PlayerGoldCapacity
    {
        get { return _playerGoldCapacity; }
        set
        {
            _playerGoldCapacity = value;
            UpdateSlider(PlayerGoldSlider, PlayerGoldLabel, _playerGoldAmount, _playerGoldCapacity);
        }
    }

    public int PlayerManaAmount
    {
        get { return _playerManaAmount; }
        set
        {
            _playerManaAmount = value;
            UpdateSlider(PlayerManaSlider, PlayerManaLabel, _playerManaAmount, _playerManaCapacity);
        }
    }

    public int PlayerManaCapacity
    {
        get { return _playerManaCapacity; }
        set
        {
            _playerManaCapacity = value;
            UpdateSlider(PlayerManaSlider, PlayerManaLabel, _playerManaAmount, _playerManaCapacity);
        }
    }

    public int PlayerGemsAmount
    {
        get { return _playerGemsAmount; }
        set
        {
            _playerGemsAmount = value;
            if (PlayerGemsLabel != null)
            {
                PlayerGemsLabel.text = _playerGemsAmount.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// Virtual so PvpView can add its own checks after calling this.
    /// </summary>
    protected virtual void Awake()
    {
        if (MapNameLabel == null)
        {
            Debug.LogError("MapNameLabel reference missing", this);
        }
        
        if (MapGoldLabel == null)
        {
            Debug.LogError("MapGoldLabel reference missing", this);
        }

        if (MapManaLabel == null)
        {
            Debug.LogError("MapManaLabel reference missing", this);
        }
        
        if (PlayerGoldLabel == null)
        {
            Debug.LogError("PlayerGoldLabel reference missing", this);
        }

        if (PlayerGoldSlider == null)
        {
            Debug.LogError("PlayerGoldSlider reference missing", this);
        }
        
        if (PlayerManaLabel == null)
        {
            Debug.LogError("PlayerManaLabel reference missing", this);
        }

        if (PlayerManaSlider == null)
        {
            Debug.LogError("PlayerManaSlider reference missing", this);
        }
        
        if (PlayerGemsLabel == null)
        {
            Debug.LogError("PlayerGemsLabel reference missing", this);
        }

        if (RaidButtonController == null)
        {
            Debug.LogError("RaidButtonController reference missing", this);
        }
        else
        {
            // The button is wired once in Awake; the click reaches listeners only through
            // RaidClick.
            RaidButtonController.Click += RaidButtonControllerOnClick;
        }

        if (BackButtonController == null)
        {
            Debug.LogError("BackButtonController reference missing", this);
        }
        else
        {
            BackButtonController.Click += BackButtonControllerOnClick;
        }

        // A null array is skipped entirely; null elements are only logged and stay in the array.
        if (ChampionIconControllers != null)
        {
            for (int i = 0; i < ChampionIconControllers.Length; i++)
            {
                ChampionIconController item = ChampionIconControllers[i];
                if (item == null)
                {
                    Debug.LogError(string.Format("ChampionIconController at index {0} is null", i));
                }
            }
        }
    }

    private void BackButtonControllerOnClick(UIButtonController uiButtonController)
    {
        if (BackClick != null)
        {
            BackClick(this);
        }
    }

    private void RaidButtonControllerOnClick(UIButtonController uiButtonController)
    {
        if (RaidClick != null)
        {
            RaidClick(this);
        }
    }

    /// <summary>
    /// The label shows the amount, and the slider fill is amount divided by capacity as floats. For
    /// example, 300 of 1200 gives 0.25. Because the division is in floats, a zero capacity yields
    /// infinity or NaN instead of throwing.
    /// </summary>
    private static void UpdateSlider(UISlider slider, UILabel label, float amount, float capactiy)
    {
        if (label != null)
        {
            label.text = amount.ToString(CultureInfo.CurrentCulture);
        }

        if (slider != null)
        {
            slider.value = amount / capactiy;
        }
    }
}
