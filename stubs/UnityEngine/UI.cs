// A stand-in for the Unity engine, not Unity: the UI, events and event system that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        UnityAction<T> calls;
        public void AddListener(UnityAction<T> call) => calls += call;
        public void Invoke(T arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Setting this field fires nothing; Unity's Slider.value setter clamps it and invokes
        /// onValueChanged.
        /// </summary>
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class Dropdown : Behaviour
    {
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// Likewise a field; Unity's Dropdown.value setter invokes onValueChanged.
        /// </summary>
        public int value;
        public bool interactable = true;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public void AddOptions(List<OptionData> options) => this.options.AddRange(options);

        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class BaseEventData { }

    public enum EventTriggerType { PointerEnter }

    public class EventTrigger : Behaviour
    {
        public List<Entry> triggers = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent<BaseEventData> callback = new UnityEvent<BaseEventData>();
        }
    }
}
