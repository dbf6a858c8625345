/*
 * Shows a rotatable preview of one character for selection. Enabling it subscribes to EasyTouch
 * swipes and, the first time, shows the first character of the synced characters collection; later
 * enables only reactivate the pivot that holds the model. ShowCharacter replaces the model with a
 * fresh copy of the named character's runner prefab, removes its UnitController, and places it
 * under a pivot 5 units along the camera ray through a point low in the middle of the screen. The
 * copy is turned to face the camera. Horizontal swipes spin the model, and disabling hides the
 * pivot and drops the swipe handler.
 */
using System.Collections;
using SollaRix.Client;
using SollaRix.Client.Camera;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.Collections.Syncronized;

using UnityEngine;

public class CharacterSelectionInputController : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------------------------------------------------------
    public static CharacterSelectionInputController Instance { get; private set; }
    //----------------------------------------------------------------------------------------------------------------------------------------------
    private bool _characterInstanced;
    //----------------------------------------------------------------------------------------------------------------------------------------------
    private GameObject _characterPivotGameObject;
    private GameObject _characterGameObject;
    //----------------------------------------------------------------------------------------------------------------------------------------------
    private string _characterName;

    private UnityEngine.Camera _camera;
    private Transform _cameraTransform;
    //----------------------------------------------------------------------------------------------------------------------------------------------
    private void Awake()
    {
        // Only the first instance becomes Instance; a duplicate is logged but stays alive.
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Duplicate CharacterSelectionInputController in scene", gameObject);
        }
    }
    private IEnumerator Start()
    {
        // The camera fields are filled after the first frame ends, and ShowCharacter reads them
        // itself while they are still null, since OnEnable runs before Start.
        yield return new WaitForEndOfFrame();
        _camera = CameraController.Camera;
        _cameraTransform = _camera.transform;
    }

    private void OnEnable()
    {
        EasyTouch.On_Swipe += OnSwipe;

        if(!_characterInstanced)
        {
            SyncAssetCollection characters = SyncAssetCollections.Characters;
            var characterSyncAsset = characters.First;
            
            ShowCharacter(characterSyncAsset.Type);
            _characterInstanced = true;
        }
        else
        {
            _characterPivotGameObject.SetActive(true);
        }
    }

    private void OnSwipe(Gesture gesture)
    {
        var swipeVector = gesture.swipeVector;
        
        // Turns the model about this component's up axis by minus half the horizontal swipe, so a
        // swipe vector x of 40 turns it by -20 degrees.
        _characterGameObject.transform.Rotate(transform.up, -swipeVector.x/2);
    }

    private void OnDisable()
    {
        EasyTouch.On_Swipe -= OnSwipe;
        if (_characterPivotGameObject != null)
        {
            _characterPivotGameObject.SetActive(false);
        }
    }

    //----------------------------------------------------------------------------------------------------------------------------------------------
    public string CharacterName
    {
        get
        {
            return _characterName;
        }
    }

    public void ShowCharacter(string characterName)
    {
        if(!SyncAssetCollections.Characters.Contains(characterName))
        {
            Debug.LogError("Character prefab not found: " + characterName);
            return;
        }
        SyncAsset characterSyncAsset = SyncAssetCollections.Characters.GetItem(characterName);
        GameObject characterPrefab = characterSyncAsset.RunnerPrefab;
        
        var characterGameObjectComponent = (GameObject)Instantiate(characterPrefab);

        UnitController unitController = characterGameObjectComponent.GetComponent<UnitController>();
        if(unitController != null)
        {
            // The preview copy is left without its UnitController component.
            Destroy(unitController);
        }

        if (_characterPivotGameObject == null)
        {
            _characterPivotGameObject = new GameObject("Character pivot");
        }
        if (_camera == null)
        {
            _camera = CameraController.Camera;
        }
        if (_cameraTransform == null)
        {
            _cameraTransform = CameraController.CamTransform;
        }

        if (_characterGameObject != null)
        {
            // Deactivating first hides the old model at once, because Destroy only takes effect at
            // the end of the frame.
            _characterGameObject.SetActive(false);
            Destroy(_characterGameObject);
        }

        const float depthOffset = 5;// Units from camera

        int screenHeight = Screen.height;
        int screenWidth = Screen.width;
        // Screen coordinates start at the bottom left, so on a 1080 by 1920 screen this point is
        // (540, 480): centered, and a quarter of the way up from the bottom.
        var screenPoint = new Vector2
        {
            x = screenWidth / 2f,
            y = screenHeight / 4f
        };
        
        
        var cameraLookDir = _cameraTransform.forward;
        
        var cameraRay = _camera.ScreenPointToRay(screenPoint);
        const float distance = depthOffset;
        var pivotPosition = cameraRay.GetPoint(distance);


        _characterPivotGameObject.transform.position = pivotPosition;

        characterGameObjectComponent.transform.parent = _characterPivotGameObject.transform;
        characterGameObjectComponent.transform.localPosition = Vector3.zero;
        // Faces the model back toward the camera, using the camera's up as its up.
        characterGameObjectComponent.transform.rotation = Quaternion.LookRotation(-cameraLookDir, _cameraTransform.up);

        _characterGameObject = characterGameObjectComponent;

        _characterName = characterName;
        _characterInstanced = true;
    }
}
