/*
 * When a raid resource is collected, spawns a timed effect at this object and plays a sound
 * matched to what was collected. Start subscribes to the resource component's Collected event, and
 * the handler does all the work.
 */
using SollaRix.Client.Mechanics.Raid.ResourceGathering;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using UnityEngine;

public class RaidResourceFXComponent : MonoBehaviour
{
    public GameObject FxGameObject;

    /// <summary>
    /// Seconds the spawned effect lives before it is destroyed.
    /// </summary>
    public float LifeTime;

    private RaidResourceComponent _raidResourceComponent;

    private void Start()
    {
        _raidResourceComponent = GetComponent<RaidResourceComponent>();
        if (_raidResourceComponent == null)
        {
            Debug.LogError("RaidResourceComponent missing", this);
            return;
        }

        _raidResourceComponent.Collected += RaidResourceComponentOnCollected;
    }

    private void RaidResourceComponentOnCollected()
    {
        if (FxGameObject == null)
        {
            Debug.LogWarning("Death FX is missing!", this);
        }
        else
        {
            // Spawned at this object's world position and parented to its parent, so the effect
            // does not depend on this object staying alive.
            var effectObject = Instantiate(FxGameObject, transform.position, Quaternion.identity) as GameObject;
            if (effectObject == null)
            {
                Debug.LogError("Death FX is not instantiated!", this);
            }
            else
            {
                effectObject.transform.SetParent(transform.parent);
                Destroy(effectObject, LifeTime);
            }
        }

        // The branches are checked in order, and the first match wins. A storage holding exactly
        // two resource types plays the star sound. Otherwise gold beats mana: a non-storage drop
        // with Gold and Mana plays the gold sound. Storage status only picks between the storage
        // and plain variants.
        if(_raidResourceComponent.Resources.Count == 2 && _raidResourceComponent.IsStorageResource)
        {
            MusicManager.PlayCharacterStarAchievedSound();
        }
        else if (_raidResourceComponent.Resources.ContainsKey(ResourceTypes.Gold))
        {
            if (_raidResourceComponent.IsStorageResource)
            {
                MusicManager.PlayCharacterStorageGoldCollectSound();
            }
            else
            {
                MusicManager.PlayCharacterGoldCollectSound();
            }
        }
        else if (_raidResourceComponent.Resources.ContainsKey(ResourceTypes.Mana))
        {
            if (_raidResourceComponent.IsStorageResource)
            {
                MusicManager.PlayCharacterStorageElixirCollectSound();
            }
            else
            {
                MusicManager.PlayCharacterElexirCollectSound();
            }
        }
        else if (_raidResourceComponent.Resources.ContainsKey(ResourceTypes.Gems))
        {
            Debug.LogWarning("No sound for gem collecting!", this);
        }
        else
        {
            Debug.Log("Unkown resource collected");
        }
    }
}
