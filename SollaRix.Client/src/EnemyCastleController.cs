/*
 * Drives one castle card on the map: each property setter stores a player or castle statistic and
 * writes it into the matching label or widget. Awake first fills any label fields left unassigned
 * by searching child objects by name. It then seeds every property through its setter, so the
 * labels show values as soon as the card appears. CastleType chooses which parts of the card are
 * visible, and AchievedRating and LostRating turn an input rating into a derived score. IsSelected
 * and OnClick link the card to the map controller's current selection.
 */
using SollaRix.Client.UI;
using UnityEngine;

public class EnemyCastleController : MonoBehaviour
{
    /// <summary>
    /// Scale and weights for the rating formulas. A rating gap of M1 multiplies the odds term
    /// tenfold, K1 bounds the loss, and K2 bounds the gain before the star share is applied.
    /// </summary>
    private const int RatingFactorM1 = 400;
    private const int RatingFactorK1 = 30;
    private const int RatingFactorK2 = 60;

    /// <summary>
    /// Own, PvP and PvE switch the info labels. The three PvE map states switch the locked,
    /// selected and current icons instead.
    /// </summary>
    public enum CastleTypes
    {
        Own,
        PvP,
        PvE,
        PvEVisited,
        PvECurrent,
        PvEUnvisited
    }

    private const string LevelLabelName = "Level";
    private const string RatingLabelName = "Rating";
    private const string NicknameLabelName = "Nickname";
    private const string ClanLabelName = "Clan";
    private const string StarsWidgetName = "Stars";
    private const string ShieldIconName = "Shield";
    private const string GoldAvailableLabelName = "Gold";
    private const string ElexirAvailableLabelName = "Elexir";
    private const string AchievedRatingLabelName = "AchievedRating";
    private const string LostRatingLabelName = "LostRating";
    private const string AveragePlayTimeLabelName = "AveragePlayTime";
    private const string TrapsNumberLabelName = "TrapsNumber";
    private const string ChampionsDiedLabelName = "ChampionsDied";

    public UILabel LevelLabel;
    public UILabel RatingLabel;
    public UILabel NicknameLabel;
    public UILabel ClanLabel;
    public UIWidget StarsWidget;
    public UISprite ShieldIcon;
    public UILabel GoldAvailableLabel;
    public UILabel ElexirAvailableLabel;
    public UILabel AchievedRatingLabel;
    public UILabel LostRatingLabel;
    public UILabel AveragePlayTimeLabel;
    public UILabel TrapsNumberLabel;
    public UILabel ChampionsDiedLabel;
    public UIWidget CastleSelectedContainer;
    public UISprite CastleLockedIcon;
    public UISprite CastleSelectedIcon;
    public UISprite CastleCurrentIcon;

    private CastleTypes _castleType = CastleTypes.Own;
    private int _playerLevel;
    private int _playerRating;
    private string _playerNickname;
    private string _playerClan;
    private int _starsAmount;
    private bool _shield;
    // gold
    private int _totalGoldInMines;
    private int _totalGoldInStorehouse;
    // elexir
    private int _totalElexirInMines;
    private int _totalElexirInStorehouse;
    // battle results statistics
    private int _achievedRating;
    private int _lostRating;
    // visited castle statistics
    private float _averagePlayTime;
    private int _trapsNumber;
    private int _championsDied;

    private bool _isSelected;

    public int PlayerLevel
    {
        get { return _playerLevel; }
        set
        {
            _playerLevel = value;

            // A label can be missing when neither the Inspector nor Awake's search supplied it;
            // the value is still stored.
            if (null != LevelLabel)
            {
                LevelLabel.text = _playerLevel.ToString();
            }
        }
    }

    public int PlayerRating
    {
        get { return _playerRating; }
        set
        {
            _playerRating = value;

            if (null != RatingLabel)
            {
                RatingLabel.text = _playerRating.ToString();
            }
        }
    }

    public string PlayerNickname
    {
        get { return _playerNickname; }
        set
        {
            _playerNickname = value;

            if (null != NicknameLabel)
            {
                NicknameLabel.text = _playerNickname;
            }
        }
    }

    public string PlayerClan
    {
        get { return _playerClan; }
        set
        {
            _playerClan = value;

            if (null != ClanLabel)
            {
                ClanLabel.text = _playerClan;
            }
        }
    }

    public int StarsAmount
    {
        get { return _starsAmount; }
        set
        {
            // Clamped to the range 0 to 3 to match the three star children, so 5 stores 3 and -1
            // stores 0.
            _starsAmount = value >= 3 ? 3 : (value <= 0 ? 0 : value);

            if (null == StarsWidget)
            {
                return;
            }

            // Turns on the first _starsAmount children of StarsWidget and turns off the rest of
            // the first three. For example, 2 shows children 0 and 1 and hides child 2.
            // StarsWidget needs at least three children.
            for (var i = 0; i < _starsAmount; i++)
            {
                StarsWidget.transform.GetChild(i).gameObject.SetActive(true);
            }
            for (var i = _starsAmount; i < 3; i++)
            {
                StarsWidget.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    public bool Shield
    {
        protected get { return _shield; }
        set
        {
            _shield = value;

            if (null != ShieldIcon)
            {
                ShieldIcon.gameObject.SetActive(_shield);
            }
        }
    }

    public int TotalGoldInMines
    {
        protected get { return _totalGoldInMines; }
        set
        {
            _totalGoldInMines = value;

            if (null != GoldAvailableLabel)
            {
                // The label shows the sum of mines and storehouses, so either setter refreshes it.
                // With 0 in mines and 5656566 in storehouses it reads 5656566.
                GoldAvailableLabel.text = GoldAvailable.ToString();
            }
        }
    }
    public int TotalGoldInStorehouses
    {
        protected get { return _totalGoldInStorehouse; }
        set
        {
            _totalGoldInStorehouse = value;

            if (null != GoldAvailableLabel)
            {
                GoldAvailableLabel.text = GoldAvailable.ToString();
            }
        }
    }
    public int GoldAvailable
    {
        get { return TotalGoldInMines + TotalGoldInStorehouses; }
    }

    public int TotalElexirInMines
    {
        protected get { return _totalElexirInMines; }
        set
        {
            _totalElexirInMines = value;

            if (null != ElexirAvailableLabel)
            {
                ElexirAvailableLabel.text = ElexirAvailable.ToString();
            }
        }
    }
    public int TotalElexirInStorehouses
    {
        protected get { return _totalElexirInStorehouse; }
        set
        {
            _totalElexirInStorehouse = value;

            if (null != ElexirAvailableLabel)
            {
                ElexirAvailableLabel.text = ElexirAvailable.ToString();
            }
        }
    }
    public int ElexirAvailable
    {
        get { return TotalElexirInMines + TotalElexirInStorehouses; }
    }

    public int AchievedRating
    {
        get { return _achievedRating; }
        set
        {
            // The given value is not kept. It is treated as the rating r1 against _playerRating as
            // r2, and the derived gain is stored. _playerRating and _starsAmount are read at
            // assignment, so they must be set first; changing them later does not recompute the
            // gain.
            var r1 = value;
            var r2 = _playerRating;
            // Gain is round(K2 * (1 - 1 / (1 + 10^((r1 - r2) / M1))) / 3 * stars). With r1 90 and
            // r2 100, 10^-0.025 is about 0.944 and 1 - 1/1.944 is about 0.486. Times 60 gives
            // 29.1, divided by 3 gives 9.7, and times 2 stars gives 19.4, stored as 19.
            _achievedRating = Mathf.RoundToInt(RatingFactorK2 * (1 - 1 / (1 + Mathf.Pow(10, (r1 - r2) / (float)RatingFactorM1))) / 3 * _starsAmount);
            // From here on, setters write their labels without a null check, so those labels must
            // exist.
            AchievedRatingLabel.text = _achievedRating.ToString();
        }
    }
    public int LostRating
    {
        get { return _lostRating; }
        set
        {
            var r1 = value;
            var r2 = _playerRating;
            // Loss is round(-K1 / (1 + 10^((r1 - r2) / M1))), which lies from -30 to 0 and ignores
            // stars. With r1 90 and r2 100 it is -30 / 1.944, about -15.4, stored as -15. As with
            // AchievedRating, the derived value is kept, not the given one.
            _lostRating = Mathf.RoundToInt(RatingFactorK1 * (-1 / (1 + Mathf.Pow(10, (r1 - r2) / (float)RatingFactorM1))));
            LostRatingLabel.text = _lostRating.ToString();
        }
    }

    public float AveragePlayTime
    {
        protected get { return _averagePlayTime; }
        set
        {
            _averagePlayTime = value;

            AveragePlayTimeLabel.text = _averagePlayTime.ToString();
        }
    }
    public int TrapsNumber
    {
        protected get { return _trapsNumber; }
        set
        {
            _trapsNumber = value;

            TrapsNumberLabel.text = _trapsNumber.ToString();
        }
    }
    public int ChampionsDied
    {
        protected get { return _championsDied; }
        set
        {
            _championsDied = value;

            ChampionsDiedLabel.text = _championsDied.ToString();
        }
    }

    public CastleTypes CastleType
    {
        protected get { return _castleType; }
        set
        {
            _castleType = value;

            // Own shows only the rating label among the info widgets, PvE only the stars, and PvP
            // all five. The PvE map states leave those labels alone and set the stars plus the
            // locked, selected and current icons.
            switch (_castleType)
            {
                case CastleTypes.Own:
                    StarsWidget.gameObject.SetActive(false);
                    RatingLabel.gameObject.SetActive(true);
                    LevelLabel.gameObject.SetActive(false);
                    ShieldIcon.gameObject.SetActive(false);
                    ClanLabel.gameObject.SetActive(false);
                    break;
                case CastleTypes.PvE:
                    StarsWidget.gameObject.SetActive(true);
                    RatingLabel.gameObject.SetActive(false);
                    LevelLabel.gameObject.SetActive(false);
                    ShieldIcon.gameObject.SetActive(false);
                    ClanLabel.gameObject.SetActive(false);
                    break;
                case CastleTypes.PvP:
                    StarsWidget.gameObject.SetActive(true);
                    RatingLabel.gameObject.SetActive(true);
                    LevelLabel.gameObject.SetActive(true);
                    ShieldIcon.gameObject.SetActive(true);
                    ClanLabel.gameObject.SetActive(true);
                    break;
                case CastleTypes.PvEVisited:
                    StarsWidget.gameObject.SetActive(true);
                    CastleLockedIcon.gameObject.SetActive(false);
                    // The container's children are switched one by one; the container object
                    // itself keeps the state that IsSelected gives it.
                    for (var i = 0; i < CastleSelectedContainer.transform.childCount; i++)
                    {
                        CastleSelectedContainer.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    CastleCurrentIcon.gameObject.SetActive(false);
                    break;
                case CastleTypes.PvECurrent:
                    StarsWidget.gameObject.SetActive(false);
                    CastleLockedIcon.gameObject.SetActive(false);
                    for (var i = 0; i < CastleSelectedContainer.transform.childCount; i++)
                    {
                        CastleSelectedContainer.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    CastleCurrentIcon.gameObject.SetActive(true);
                    break;
                case CastleTypes.PvEUnvisited:
                    StarsWidget.gameObject.SetActive(false);
                    for (var i = 0; i < CastleSelectedContainer.transform.childCount; i++)
                    {
                        CastleSelectedContainer.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    CastleCurrentIcon.gameObject.SetActive(false);
                    break;
            }
        }
    }
    public bool IsSelected
    {
        protected get { return _isSelected; }
        set
        {
            // The check reads the old value before it is replaced. So the UIPlayTween on this
            // object plays forward on any assignment made while the card was unselected and active
            // in the hierarchy, and a repeated true does not replay it.
            if (!_isSelected && gameObject.activeInHierarchy)
            {
                GetComponent<UIPlayTween>().Play(true);
            }

            _isSelected = value;

            CastleSelectedContainer.gameObject.SetActive(_isSelected);
            CastleSelectedIcon.gameObject.SetActive(_isSelected);
        }
    }

    private void Awake()
    {
        // Fills only label fields left empty in the Inspector, and must come before the seeding
        // below, which writes to these labels. CastleSelectedContainer and the castle icons are
        // not searched, so they must be assigned in the Inspector.
        SearchVisual(ref AchievedRatingLabel, AchievedRatingLabelName);
        SearchVisual(ref AveragePlayTimeLabel, AveragePlayTimeLabelName);
        SearchVisual(ref ChampionsDiedLabel, ChampionsDiedLabelName);
        SearchVisual(ref ClanLabel, ClanLabelName);
        SearchVisual(ref ElexirAvailableLabel, ElexirAvailableLabelName);
        SearchVisual(ref GoldAvailableLabel, GoldAvailableLabelName);
        SearchVisual(ref LevelLabel, LevelLabelName);
        SearchVisual(ref LostRatingLabel, LostRatingLabelName);
        SearchVisual(ref NicknameLabel, NicknameLabelName);
        SearchVisual(ref RatingLabel, RatingLabelName);
        SearchVisual(ref ShieldIcon, ShieldIconName);
        SearchVisual(ref StarsWidget, StarsWidgetName);
        SearchVisual(ref TrapsNumberLabel, TrapsNumberLabelName);

        // PlayerRating and StarsAmount are set before AchievedRating and LostRating because those
        // setters read them. CastleType comes last, so its visibility choice overrides the shield
        // icon that Shield turned on.
        PlayerLevel = 10;
        PlayerRating = 100;
        PlayerNickname = "Some Nickname";
        PlayerClan = "Some Clan";
        StarsAmount = 2;
        Shield = true;
        TotalGoldInMines = 0;
        TotalGoldInStorehouses = 5656566;
        TotalElexirInMines = 0;
        TotalElexirInStorehouses = 456900;
        AchievedRating = 90;
        LostRating = 90;
        AveragePlayTime = 50f;
        TrapsNumber = 20;
        ChampionsDied = 30;
        CastleType = CastleTypes.PvE;
    }

    /// <summary>
    /// Clicking the card makes it the UI camera's selected object and the map controller's current
    /// selection.
    /// </summary>
    private void OnClick()
    {
        UICamera.selectedObject = gameObject;
        GameUI.MapController.CurrentSelected = this;
    }

    /// <summary>
    /// Rewrites both resource labels from the current totals without changing the stored values.
    /// </summary>
    public void TweenPlayed()
    {
        GoldAvailableLabel.text = GoldAvailable.ToString();
        ElexirAvailableLabel.text = ElexirAvailable.ToString();
    }

    /// <summary>
    /// Leaves an already assigned reference alone. Otherwise it takes component T from the first
    /// matching descendant, or null when nothing matches or the match lacks T.
    /// </summary>
    private void SearchVisual<T>(ref T visual, string visualName) where T : UIRect
    {
        if (null != visual)
        {
            return;
        }
        var visualGameObject = FindChildByPartOfName(gameObject, visualName);
        visual = visualGameObject != null ? visualGameObject.GetComponent<T>() : null;
    }
    /// <summary>
    /// Depth-first search: each child's name is tested, then that child's subtree is searched
    /// before the next sibling. The first hit is returned, or null when nothing matches.
    /// </summary>
    private static GameObject FindChildByPartOfName(GameObject searchSubject, string childName)
    {
        GameObject result = null;

        for (var i = 0; i < searchSubject.transform.childCount; i++)
        {
            var child = searchSubject.transform.GetChild(i).gameObject;

            // This is a substring test, so a search for Rating also matches a child named
            // AchievedRating or LostRating if that child is reached first.
            if (child.name.Contains(childName))
            {
                result = child;
            }

            if (result != null)
            {
                break;
            }

            result = FindChildByPartOfName(child, childName);

            if (result != null)
            {
                break;
            }
        }

        return result;
    }
}
