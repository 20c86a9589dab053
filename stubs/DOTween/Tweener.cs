// Stand-in for DOTween: the tween that the scripts start on a transform's y, run by the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Moves its object's y from where it was to the end value over the duration, then calls back.</summary>
    public class Tweener : MonoBehaviour
    {
        private float from;
        private float to;
        private float duration;
        private float elapsed;
        private Action onComplete;

        internal void Set(float endValue, float seconds)
        {
            from = transform.position.y;
            to = endValue;
            duration = seconds;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            float k = elapsed >= duration ? 1 : elapsed / duration;
            Vector3 p = transform.position;
            p.y = from + (to - from) * k;
            transform.position = p;
            if (k >= 1)
            {
                Kill();
                onComplete?.Invoke();
            }
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Stops where it is and calls nothing.</summary>
        public void Kill()
        {
            enabled = false;
            Destroy(this);
        }
    }

    public static class TweenExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            Tweener t = target.gameObject.AddComponent<Tweener>();
            t.Set(endValue, duration);
            return t;
        }
    }
}
