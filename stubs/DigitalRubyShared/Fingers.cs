// Stand-in for the touch-gesture package (namespace DigitalRubyShared): gestures kept by
// FingersScript, which the host hands taps and long-press drags at screen points (pixels from the
// bottom left). A scene's gestures go with it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState { Possible, Began, Executing, Ended, Failed }

    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);

    public class GestureRecognizer
    {
        public GestureRecognizerState State { get; private set; } = GestureRecognizerState.Possible;
        public float FocusX { get; private set; }
        public float FocusY { get; private set; }
        public float VelocityX { get; private set; }
        public float VelocityY { get; private set; }

        public event GestureRecognizerStateUpdatedDelegate StateUpdated;

        public void Reset() => State = GestureRecognizerState.Failed;

        internal void Move(GestureRecognizerState state, float x, float y, float velocityX = 0, float velocityY = 0)
        {
            State = state;
            FocusX = x;
            FocusY = y;
            VelocityX = velocityX;
            VelocityY = velocityY;
            StateUpdated?.Invoke(this);
        }
    }

    public class TapGestureRecognizer : GestureRecognizer { }

    public class LongPressGestureRecognizer : GestureRecognizer { }

    public class FingersScript
    {
        private readonly List<GestureRecognizer> gestures = new List<GestureRecognizer>();

        public static FingersScript Instance { get; } = new FingersScript();

        private FingersScript()
        {
            SceneManager.sceneUnloading += () => gestures.Clear();
        }

        public void AddGesture(GestureRecognizer gesture) => gestures.Add(gesture);

        /// <summary>Host entry point: a tap at a screen point.</summary>
        public void Tap(float x, float y)
        {
            foreach (var tap in gestures.OfType<TapGestureRecognizer>().ToList())
            {
                tap.Move(GestureRecognizerState.Possible, x, y);
                tap.Move(GestureRecognizerState.Ended, x, y);
            }
        }

        /// <summary>Host entry point: a long press at the first point, dragged to the second and let go.</summary>
        public void Drag(float x0, float y0, float x1, float y1)
        {
            foreach (var press in gestures.OfType<LongPressGestureRecognizer>().ToList())
            {
                press.Move(GestureRecognizerState.Began, x0, y0);
                // A press that was reset (nothing under it) goes no further.
                if (press.State == GestureRecognizerState.Failed)
                    continue;
                press.Move(GestureRecognizerState.Executing, x1, y1);
                press.Move(GestureRecognizerState.Ended, x1, y1, x1 - x0, y1 - y0);
            }
        }
    }
}
