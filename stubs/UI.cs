// Stand-in for Unity UI (UnityEngine.UI) and its events (UnityEngine.Events): graphics, images,
// buttons, sliders and toggles that hold their state; the host presses them through Engine.Press.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> _listeners = new List<Delegate>();

        // A copy whose listeners call the mapped targets (Instantiate points them at the copies).
        internal UnityEventBase Copy(Func<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate listener in _listeners)
            {
                object target = listener.Target == null ? null : map(listener.Target);
                copy._listeners.Add(target == listener.Target ? listener : Delegate.CreateDelegate(listener.GetType(), target, listener.Method));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke() => _listeners.Cast<UnityAction>().ToList().ForEach(listener => listener());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void Invoke(T0 arg0) => _listeners.Cast<UnityAction<T0>>().ToList().ForEach(listener => listener(arg0));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    /// <summary>Setting value calls onValueChanged when it changes.</summary>
    public class Slider : Selectable
    {
        private float _value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return _value; }
            set
            {
                // Stores any number as given. Unity's Slider first clamps the value to
                // minValue..maxValue (0 to 1 by default), and only then compares it and notifies
                // listeners.
                if (_value != value)
                {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    /// <summary>Setting isOn calls onValueChanged when it changes.</summary>
    public class Toggle : Selectable
    {
        private bool _isOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class ScrollRect : Behaviour
    {
    }

    public class Scrollbar : Selectable
    {
    }

    public class RectMask2D : Behaviour
    {
    }
}
