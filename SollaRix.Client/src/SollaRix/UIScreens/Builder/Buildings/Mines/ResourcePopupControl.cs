/*
 * A floating label, anchored over a building tile, that shows text in a colour and removes itself
 * after _destroyTime seconds. Text and Color write through to the label when one exists. Start
 * reapplies both before the wait, so values set before the first frame still appear. When the wait
 * ends, the label destroys its own object and every non-null entry of ObjectsToDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.UIScreens.Builder.Buildings.StatusIcons;

using UnityEngine;

namespace SollaRix.UIScreens.Builder.Buildings.Mines
{
    public sealed class ResourcePopupControl : MonoBehaviour
    {
        #region Constants and Fields

        [SerializeField]
        private UIWidget _widget;

        [SerializeField]
        private UILabel _label;

        /// <summary>
        /// Seconds the popup stays before it and ObjectsToDestroy are destroyed.
        /// </summary>
        [SerializeField]
        private float _destroyTime;

        private string _text = string.Empty;
        [SerializeField]
        private Color _color = Color.white;

        /// <summary>
        /// Extra objects removed together with the popup; NonSerialized keeps Unity from
        /// serializing the list.
        /// </summary>
        [NonSerialized]
        public readonly IList<GameObject> ObjectsToDestroy = new List<GameObject>();

        #endregion

        #region Properties

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_label != null) _label.text = value;
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                if (_label != null) _label.color = this.Color;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the top anchor that UIAnchorsController finds or attaches for the tile. Does
        /// nothing when no label is assigned.
        /// </summary>
        public void AnchorTo(TileComponent tileComponent)
        {
            if (_label == null) return;
            var item = UIAnchorsController.GetOrAttach(tileComponent);
            AnchorTo(item.TopAnchor);
        }

        public void AnchorTo(Transform anchorTransform)
        {
            _widget.SetAnchor(anchorTransform);
        }

        #endregion

        #region Message Handlers

        private void Awake()
        {
            // Falls back to a UIWidget on the same object when none is assigned.
            if (_widget == null)
            {
                _widget = GetComponent<UIWidget>();
                if (_widget == null)
                    Debug.LogError("Widget reference missing!", this);
            }
            if (_label == null) Debug.LogError("Label reference missing!", this);
        }

        private void Start()
        {
            StartCoroutine(Coroutine());
        }

        #endregion

        private IEnumerator Coroutine()
        {
            if (_label != null)
            {
                _label.text = _text;
                _label.color = _color;
            }
            yield return new WaitForSeconds(_destroyTime);
            gameObject.Destroy();

            foreach (var go in ObjectsToDestroy)
            {
                if (go != null) go.Destroy();
            }

            ObjectsToDestroy.Clear();
        }

        /// <summary>
        /// Inspector context-menu action that activates the object, which starts the timer if Start
        /// has not yet run.
        /// </summary>
        [ContextMenu("Play!")]
        private void Play()
        {
            gameObject.SetActive(true);
        }
    }
}
