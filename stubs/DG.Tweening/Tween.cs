// Stand-in for DOTween's DG.Tweening.Tween: the timing of a tween or sequence over engine time.
using UnityEngine;

namespace DG.Tweening {
    public abstract class Tween {
        /// <summary>Multiplies the time this tween advances by each frame.</summary>
        public float timeScale = 1f;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal object target;

        internal bool isSequenced;
        internal bool isActive = true;
        internal bool isPlaying = true;
        internal bool isComplete;

        private bool _started;
        private float _elapsedDelay;
        private float _position;

        internal float FullDuration {
            get { return duration * loops; }
        }

        /// <summary>Advances a playing tween that no sequence owns; called once a frame.</summary>
        internal void Update(float deltaTime) {
            if (!isActive || !isPlaying) {
                return;
            }
            float dt = deltaTime * timeScale;
            if (_elapsedDelay < delay) {
                _elapsedDelay += dt;
                if (_elapsedDelay < delay) {
                    return;
                }
                dt = _elapsedDelay - delay;
            }
            Goto(_position + dt);
        }

        /// <summary>
        /// Moves to position (seconds after the delay, over all loops): starts the tween when first
        /// reached, applies its value and completes it at its end. A completed tween that no sequence
        /// owns is killed, as DOTween's auto-kill does.
        /// </summary>
        internal void Goto(float position) {
            if (isComplete) {
                return;
            }
            _position = Mathf.Min(position, FullDuration);
            if (!_started) {
                _started = true;
                Startup();
                if (onStart != null) {
                    onStart();
                }
            }
            bool ended = _position >= FullDuration;
            int loop = ended ? loops - 1 : (duration > 0f ? Mathf.FloorToInt(_position / duration) : 0);
            float local = ended ? duration : _position - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) {
                local = duration - local;
            }
            ApplyAt(duration > 0f ? local / duration : 1f);
            if (ended) {
                isComplete = true;
                isPlaying = false;
                if (onComplete != null) {
                    onComplete();
                }
                if (!isSequenced) {
                    Kill();
                }
            }
        }

        internal void Kill() {
            isActive = false;
            isPlaying = false;
        }

        /// <summary>Runs when the tween is first reached.</summary>
        internal virtual void Startup() {
        }

        /// <summary>Applies the tween at progress t (0..1, before the ease) of the current loop.</summary>
        internal abstract void ApplyAt(float t);
    }
}
