// Stand-in for DOTween's value tweeners: reads the start through a getter, writes through a setter.
using System;
using DG.Tweening.Core;

namespace DG.Tweening {
    internal class ValueTweener<T> : Tweener {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private T _start;
        private T _end;
        private bool _startSet;

        /// <summary>lerp gives the value at eased progress t (t may leave 0..1 for overshooting eases).</summary>
        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) {
            _getter = getter;
            _setter = setter;
            _end = endValue;
            _lerp = lerp;
            this.duration = duration;
        }

        /// <summary>
        /// DOTween also rewinds the tween when its start value changes. This stub only stores the
        /// new start and duration, so a running tween keeps its position.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1) {
            _start = (T)newStartValue;
            _startSet = true;
            if (newDuration > 0f) {
                duration = newDuration;
            }
            return this;
        }

        internal override void SetFrom() {
            T current = _getter();
            _start = _end;
            _end = current;
            _startSet = true;
            _setter(_start);
        }

        internal override void Startup() {
            if (!_startSet) {
                _start = _getter();
                _startSet = true;
            }
        }

        internal override void ApplyAt(float t) {
            _setter(_lerp(_start, _end, EaseManager.Evaluate(easeType, easeCurve, t)));
        }
    }
}
