/*
 * Turns EasyTouch touches and the mouse wheel into city builder input. While enabled, it swaps
 * EasyTouch's long-tap time for LongTapTime and puts the old value back when disabled. Each touch
 * event first records its gesture in a per-frame list deduplicated by position. One-finger events
 * go straight to CityBuilderController, and two-finger events go only once two distinct positions
 * are known. A touch that begins while any UI is open sets _ignoreTouches, which mutes the
 * following down events until the up event clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.UI;

using UnityEngine;
using static SollaRix.Client.UI.GameUI;

// ReSharper disable once CheckNamespace
namespace SollaRix.Client.UIInput
{
    public class TouchController : MonoBehaviour
    {
        //------------------------------------------------------------------------------------------------------------------------------------------
        public static TouchController Instance { get; private set; }
        //------------------------------------------------------------------------------------------------------------------------------------------
        private int _gesturesframeCount;
        /// <summary>
        /// Gestures seen in the frame numbered _gesturesframeCount, at most one per screen
        /// position.
        /// </summary>
        private readonly List<Gesture> _frameGestures = new List<Gesture>();
        
        private bool _ignoreTouches;

        private float _longTapTimeBackup; 
        private bool _longTapTimeBackedUp;

        /// <summary>
        /// Long-tap time applied to EasyTouch while this component is enabled.
        /// </summary>
        public float LongTapTime = 0.25f;
        //------------------------------------------------------------------------------------------------------------------------------------------
        public static IEnumerator ActivateAfterFrames(int frames)
        {
            int frame = 0;
            // With frames at 0, the component is enabled on the first step without yielding; with
            // 2, it waits two frames.
            while (frame < frames)
            {
                yield return null;
                frame++;
            }
            Instance.enabled = true;
        }

        private void Awake()
        {
            if(Instance == null)
            {
                Instance = this;
            }
            else
            {
                Debug.LogError("Duplicate CityBuilderPreviewTouchController in scene", gameObject);
            }
        }



        // Wait for EasyTouch initialization
        private IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            
            if(!EasyTouch.GetEnabled())
            {
                EasyTouch.SetEnabled(true);
            }
            // OnEnable runs before Start, so if OnEnable already saved the long-tap time, the flag
            // stops Start from overwriting that backup with LongTapTime.
            if(!_longTapTimeBackedUp)
            {
                _longTapTimeBackup = EasyTouch.instance.longTapTime;
                _longTapTimeBackedUp = true;
            }
            EasyTouch.instance.longTapTime = LongTapTime;

        }

        private void OnEnable()
        {
            var easyTouch = EasyTouch.instance;
            if(easyTouch != null)
            {
                // The backup is taken here only when EasyTouch already exists; otherwise Start
                // takes it after the first frame.
                _longTapTimeBackup = easyTouch.longTapTime;
                _longTapTimeBackedUp = true;
                easyTouch.longTapTime = LongTapTime;
            }

            EasyTouch.On_SimpleTap += OnSimpleTap;
            
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchDown += OnTouchDown;
            EasyTouch.On_TouchUp += OnTouchUp;
        }

        private void Update()
        {
            float mouseScroll = Input.GetAxis("Mouse ScrollWheel");
            CityBuilderPreset activePreset = CameraController.Instance.CityBuilder.ActivePreset;

            var camera = CameraController.Camera;

            if (Mathf.Abs(mouseScroll) > 0)
            {
                // The size changes by exactly 1 per scrolling frame, whatever the wheel amount.
                // With size 10, MaxHeight 10 and scroll -0.1, step is +1, which gives 11, and that
                // is clamped back to 10.
                if (activePreset.IsOrthographic)
                {
                    var step = -Mathf.Sign(mouseScroll);

                    camera.orthographicSize += step;

                    if (camera.orthographicSize > activePreset.MaxHeight)
                    {
                        camera.orthographicSize = activePreset.MaxHeight;
                    }
                    else if (camera.orthographicSize < activePreset.MinHeight)
                    {
                        camera.orthographicSize = activePreset.MinHeight;
                    }
                }

                // Runs for any wheel movement, including when the preset is not orthographic and
                // the size was left alone.
                CityBuilderController.Instance.UpdateCameraCell();
            }
        }

        private void OnDisable()
        {
            if(EasyTouch.instance != null)
            {
                // Restores the saved value and clears the flag so the next enable takes a new
                // backup.
                EasyTouch.instance.longTapTime = _longTapTimeBackup;
            }
            _longTapTimeBackedUp = false;

            EasyTouch.On_SimpleTap -= OnSimpleTap;


            EasyTouch.On_TouchStart -= OnTouchStart;
            EasyTouch.On_TouchDown -= OnTouchDown;
            EasyTouch.On_TouchUp -= OnTouchUp;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        private bool FrameTouchesUpdated { get { return _gesturesframeCount == Time.frameCount; } }
        //------------------------------------------------------------------------------------------------------------------------------------------

        private void OnSimpleTap(Gesture gesture)
        {
            CityBuilderController cityBuilderController = CityBuilderController.Instance;

            if(!GameUI.AnyUIActivated)
            {
                cityBuilderController.OnSimpleTap(gesture.position);
            }
        }
        private void OnTouchStart(Gesture gesture)
        {
            UpdateFrameTouches(gesture);

            if (GameUI.AnyUIActivated)
            {
                // The whole touch is skipped until OnTouchUp clears this flag, even if the UI
                // closes in the meantime.
                _ignoreTouches = true;
                return;
            }
            // Zero or one finger goes through as a single touch; three or more fingers are
            // ignored.
            if (gesture.touchCount <= 1)
            {
                CityBuilderController.Instance.OnTouchStartSingle(gesture.position);
            }
            else if (gesture.touchCount == 2)
            {
                // The UpdateFrameTouches call above has just stamped the list with this frame's
                // number.
                if (!FrameTouchesUpdated)
                {
                    return;
                }
                // Two fingers count only after both have reported distinct positions in this
                // frame.
                if (_frameGestures.Count < 2)
                {
                    return;
                }
                
                CityBuilderController.Instance.OnTouchStartMulti(GetFilteredPositions(_frameGestures));
            }
        }
        private void OnTouchDown(Gesture gesture)
        {
            UpdateFrameTouches(gesture);

            if (GameUI.AnyUIActivated || _ignoreTouches)
            {
                return;
            }

            if (gesture.touchCount <= 1)
            {
                CityBuilderController.Instance.OnTouchDownSingle(gesture.position);
            }
            else if (gesture.touchCount == 2)
            {
                if (!FrameTouchesUpdated)
                {
                    return;
                }
                // Skips the move unless two gestures with different positions are recorded for
                // this frame.
                if(IsTouchesEqual(_frameGestures))
                {
                    return;
                }
                
                CityBuilderController.Instance.OnTouchDownMulti(GetFilteredPositions(_frameGestures));
            }
        }
        private void OnTouchUp(Gesture gesture)
        {
            UpdateFrameTouches(gesture);

            if (GameUI.AnyUIActivated || _ignoreTouches)
            {
                // Ending the touch releases the mute set in OnTouchStart, and on this path the
                // gesture list is not cleared.
                _ignoreTouches = false;
                return;
            }

            // Unlike the start and down handlers, a release that reports zero fingers is not sent
            // as a single touch.
            if (gesture.touchCount == 1)
            {
                CityBuilderController.Instance.OnTouchUpSingle(gesture.position);
            }
            else if (gesture.touchCount == 2)
            {
                if(!FrameTouchesUpdated)
                {
                    return;
                }
                if (IsTouchesEqual(_frameGestures))
                {
                    return;
                }
                
                CityBuilderController.Instance.OnTouchUpMulti(GetFilteredPositions(_frameGestures));
            }

            // Clears the frame list after a handled release so later events start a new
            // collection.
            _frameGestures.Clear();
        }

        //------------------------------------------------------------------------------------------------------------------------------------------
        private static bool IsTouchesEqual(IList<Gesture> gestures)
        {
            if(gestures.Count < 2)
            {
                return true;
            }
            return gestures[0].position == gestures[1].position;
        }
        private void UpdateFrameTouches(Gesture gesture)
        {
            int frameCount = Time.frameCount;
            // A new frame discards the previous frame's gestures before recording.
            if(frameCount != _gesturesframeCount)
            {
                _frameGestures.Clear();
                _gesturesframeCount = frameCount;
            }
            for (int i = 0, len = _frameGestures.Count; i < len; i++)
            {
                Gesture frameGesture = _frameGestures[i];
                // A gesture at an already recorded position is dropped, so two fingers at one spot
                // count once.
                if(gesture.position == frameGesture.position)
                {
                    return;
                }
            }
            _frameGestures.Add(gesture);
        }
        private Vector2[] GetFilteredPositions(IList<Gesture> gestures)
        {
            // Needs at least one gesture. The second slot gets the first position that differs
            // from the first gesture's, and stays Vector2.zero if none does.
            var result = new Vector2[2];

            var firstGesturePosition = gestures[0].position;

            result[0] = firstGesturePosition;

            for(int i = 1, len = gestures.Count; i < len; ++i)
            {
                var gesturePosition = gestures[i].position;
                if(firstGesturePosition == gesturePosition)
                {
                    continue;
                }

                result[1] = gesturePosition;
                break;
            }

            return result;
        }
    }
}
