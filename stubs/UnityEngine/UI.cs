// Stand-in for UnityEngine.UI and UnityEngine.Events: images, sliders, buttons and layout. A
// listener is a (target, method) pair, so a copied button calls its copied target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        class Listener
        {
            public Object target;
            public string method;
        }

        List<Listener> listeners = new List<Listener>();

        /// <summary>
        /// Unity's AddListener takes a delegate, but this one takes a target and a method name,
        /// looked up with GetMethod at each Invoke, so only a public method without parameters
        /// fits.
        /// </summary>
        public void AddListener(Object target, string method) => listeners.Add(new Listener { target = target, method = method });

        public void Invoke()
        {
            foreach (Listener l in listeners.ToArray())
                Engine.Call(() => l.target.GetType().GetMethod(l.method).Invoke(l.target, null));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent onValueChanged = new UnityEvent();

        public float value
        {
            get => current;
            set
            {
                // The range is fixed at 0 to 1 here, while Unity clamps to the slider's minValue
                // and maxValue.
                float v = Math.Clamp(value, 0f, 1f);
                if (v == current)
                    return;
                current = v;
                onValueChanged.Invoke();
            }
        }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    public class LayoutElement : Component
    {
        public float preferredWidth, preferredHeight, flexibleWidth, flexibleHeight;
    }

    // Places the children of each active grid in rows of constraintCount cells, at the end of a frame.
    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount = 1;
        public Vector2 cellSize;

        internal static void Arrange()
        {
            foreach (GridLayoutGroup grid in Engine.Active()
                .Select(g => g.GetComponent<GridLayoutGroup>()).Where(g => g != null).ToArray())
                for (int i = 0; i < grid.transform.childCount; i++)
                    grid.transform.GetChild(i).localPosition = new Vector3(i % grid.constraintCount * grid.cellSize.x, -(i / grid.constraintCount) * grid.cellSize.y, 0);
        }
    }
}
