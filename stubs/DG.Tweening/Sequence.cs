// Stand-in for DOTween's DG.Tweening.Sequence: a timeline of tweens and callbacks played as one tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public sealed class Sequence : Tween {
        private class Item {
            public float Start;
            public Tween Tween;
            public TweenCallback Callback;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _lastInsert;
        private float _lastPosition = -1f;

        internal Sequence() {
            easeType = Ease.Linear;
        }

        /// <summary>Adds the tween at the end of the timeline (after its own delay).</summary>
        public Sequence Append(Tween t) {
            return Insert(duration, t);
        }

        /// <summary>Adds the tween at the start of the last tween added (after its own delay).</summary>
        public Sequence Join(Tween t) {
            return Insert(_lastInsert, t);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback) {
            _items.Add(new Item { Start = atPosition, Callback = callback });
            duration = Mathf.Max(duration, atPosition);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            return InsertCallback(duration, callback);
        }

        /// <summary>Adds a callback at time 0, before everything added so far.</summary>
        public Sequence PrependCallback(TweenCallback callback) {
            _items.Insert(0, new Item { Start = 0f, Callback = callback });
            return this;
        }

        private Sequence Insert(float atPosition, Tween t) {
            DOTween.RemoveActive(t);
            t.isSequenced = true;
            atPosition += t.delay;
            t.delay = 0f;
            _lastInsert = atPosition;
            _items.Add(new Item { Start = atPosition, Tween = t });
            duration = Mathf.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        /// <summary>
        /// Runs the callbacks passed since the last position and moves every tween that has been
        /// reached to its own time.
        /// </summary>
        internal override void ApplyAt(float t) {
            float position = EaseManager.Evaluate(easeType, easeCurve, t) * duration;
            float last = _lastPosition;
            _lastPosition = position;
            foreach (Item item in _items) {
                if (item.Callback != null) {
                    if (item.Start > last && item.Start <= position || item.Start == 0f && last < 0f) {
                        item.Callback();
                    }
                } else if (position >= item.Start) {
                    item.Tween.Goto(position - item.Start);
                }
            }
        }
    }
}
