// Stand-in for the Unity engine's UI, events, event system, scene manager and Unity Ads
// (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement,
// UnityEngine.Advertisements). Only the members that the project calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            mListeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in mListeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }

        private Image mImage;

        public bool interactable { get; set; } = true;
        public Image image { get { return mImage != null ? mImage : GetComponent<Image>(); } set { mImage = value; } }

        // Listeners added at run time are not copied to clones, as in Unity.
        [NonSerialized] private ButtonClickedEvent mOnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return mOnClick; } set { mOnClick = value; } }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        // Screen pixels from the bottom left.
        public Vector2 position { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.sPendingScene = sceneName;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // No ad network here: an ad is ready, is reported as shown and ends as watched to the end.
    public static class Advertisement
    {
        // Not Unity: a test sets false to have no ad ready.
        public static bool isReadyForTest = true;

        public static bool IsReady()
        {
            return isReadyForTest;
        }

        public static void Show(ShowOptions options)
        {
            Engine.Report("[ad] video shown");
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
