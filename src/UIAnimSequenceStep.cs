/*
 * Describes one configurable step of a DOTween UI animation and writes it into a shared Sequence.
 * CacheStart records the target's starting position, rotation, scale and alphas. PrepSequence uses
 * those values to prepend callbacks that put objects in their initial state. DoSequence adds the
 * timed tweens, and DoCallbacks inserts instant actions at a given time. Reset restores the cached
 * values. A TransformHelper wraps each Transform so that UI objects move by anchored position and
 * other objects by local position.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Its serialized fields are set per step; SequenceType picks which effects run, and the other
/// fields feed only the effects that read them.
/// </summary>
[Serializable]
public class UIAnimSequenceStep
{
    #region Nested type: ControlTypes

    public enum ControlTypes
    {
        Position,
        Scale,
        Rotation
    }

    #endregion

    #region Nested type: FlowTypes

    public enum FlowTypes
    {
        StartAfterPrevious,
        StartWithPrevious
    }

    #endregion

    #region Nested type: FlyDirections

    public enum FlyDirections
    {
        Left,
        Right,
        Top,
        Bottom
    }

    #endregion

    #region Nested type: MotionTypes

    public enum MotionTypes
    {
        InOrFrom,
        OutOrTo
    }

    #endregion

    #region Nested type: SequenceTypes

    /// <summary>
    /// Each member is a distinct bit, so one step can combine several effects, such as Fade |
    /// Scale. Each one is tested on its own with HasFlag.
    /// </summary>
    [Flags]
    public enum SequenceTypes
    {
        Fade = 1 << 0,
        Fly = 1 << 1,
        Move = 1 << 2,
        Scale = 1 << 3,
        Rotate = 1 << 4,
        Appear = 1 << 5,
        Disappear = 1 << 6,
        Animation = 1 << 7,
        Sequence = 1 << 8,
        Particle = 1 << 9,
        Wait = 1 << 10,
        Event = 1 << 11,
        Shake = 1 << 12,
        Punch = 1 << 13,
        ResetPosition = 1 << 14,
        ResetRotation = 1 << 15,
        ResetScale = 1 << 16,
        Audio = 1 << 17
    }

    #endregion

    [Serializable]
    public class EventData
    {
        #region Fields

        public UnityEvent Event;

        #endregion
    }

    /// <summary>
    /// LoopCount is only applied when Loop is set and the count is above 1. A count of 1, 0 or a
    /// negative value leaves the tween unlooped.
    /// </summary>
    [Serializable]
    public class LoopSetting
    {
        #region Fields

        public int LoopCount = 1;
        public LoopType LoopType;

        #endregion
    }

    #region Fields

    /// <summary>
    /// Fade, Fly, Move and the other target effects are skipped for the whole step when this is
    /// null. Only Event, Wait and Audio can run without it.
    /// </summary>
    [ValueContext("SequenceType", typeof(SequenceTypes), ~(SequenceTypes.Wait | SequenceTypes.Event))]
    public GameObject TargetObject;

    [EnumFlag("Sequence Type")] public SequenceTypes SequenceType;

    [ValueContext("SequenceType", typeof(SequenceTypes),
        SequenceTypes.Fly | SequenceTypes.Fade | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate
    )] public MotionTypes MotionType;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Fly)] public FlyDirections FlyTarget;

    //--- values

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Move)] public GameObject MoveTarget;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Fade)] public float Alpha;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Rotate)] public Vector3 Rotation;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Scale)] public Vector3 Scale;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake | SequenceTypes.Punch)] public ControlTypes ControlType;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Punch)] public Vector3 Punch;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Audio)] public string Sound;

    /// <summary>
    /// Used in two ways: as the time offset for inserted callbacks, and as the delay of the first
    /// tween the step adds.
    /// </summary>
    [ValueContext("SequenceType", typeof(SequenceTypes), ~SequenceTypes.Wait)] public float Delay;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Sequence)] public string SequenceTag = string.Empty;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Event)] public EventData Event;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake)] public float Strength = 1;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake | SequenceTypes.Punch)] public int Vibrato = 10;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Punch)] public int Elasticity = 1;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Shake)] public float Randomness = 90;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Fly)] public float TravelDistance = 2000;

    [ValueContext("SequenceType", typeof(SequenceTypes), SequenceTypes.Particle | SequenceTypes.Fade)] public bool IncludeChildren = true;

    [ValueContext("SequenceType", typeof(SequenceTypes),
        SequenceTypes.Shake | SequenceTypes.Punch | SequenceTypes.Animation | SequenceTypes.Wait | SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale |
        SequenceTypes.Rotate
    )] public float Duration = 1;

    [ValueContext("SequenceType", typeof(SequenceTypes),
        SequenceTypes.Shake | SequenceTypes.Punch | SequenceTypes.Fade | SequenceTypes.Fly | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate
    )] public Ease Ease = Ease.InOutQuad;

    [ValueContext("Ease", typeof(Ease), Ease.INTERNAL_Custom)] public AnimationCurve EaseCurve;

    /// <summary>
    /// Decides only where the step's first tween goes. StartAfterPrevious appends it after
    /// everything already in the sequence, while StartWithPrevious joins it to the last added
    /// tween.
    /// </summary>
    [ValueContext("SequenceType", typeof(SequenceTypes), ~SequenceTypes.Wait)] public FlowTypes ContinueType;

    [ValueContext("SequenceType", typeof(SequenceTypes),
        SequenceTypes.Fly | SequenceTypes.Fade | SequenceTypes.Move | SequenceTypes.Scale | SequenceTypes.Rotate | SequenceTypes.Shake | SequenceTypes.Punch
    )] public bool Loop;

    [ValueContext("Loop", true)] public LoopSetting LoopSettings;
    
    /// <summary>
    /// Counts the tweens this step has added since the last reset. AddTween uses it to tell the
    /// step's first tween from the ones joined after it.
    /// </summary>
    private int TweenSubcount;
    /// <summary>
    /// The delay still waiting to be applied. AddTween gives it to the next tween and then sets it
    /// to zero.
    /// </summary>
    private float ActiveDelay;

    /// <summary>
    /// Filled by CacheStart. These are the resting values that InOrFrom tweens return to, OutOrTo
    /// tweens leave from and the Reset effects restore.
    /// </summary>
    private Vector3 StartPosition;
    private Vector3 StartRotation;
    private Vector3 StartScale;
    /// <summary>
    /// Maps each CanvasGroup or Graphic to the alpha it had when CacheStart ran. Keys are component
    /// objects, and this map is the only way DoFade and Reset find their start alphas.
    /// </summary>
    private readonly Dictionary<object, float> StartAlphas = new Dictionary<object, float>();

    /// <summary>
    /// Indexed by the FlyDirections ordinal, so its order must match that enum: Left, Right, Top,
    /// Bottom. The Vector2 entries widen to Vector3 with z set to 0.
    /// </summary>
    public static readonly Vector3[] TravelDirections = {
        new Vector2(-1, 0),
        new Vector2(1, 0),
        new Vector2(0, 1),
        new Vector2(0, -1)
    };
    #endregion

    #region Properties

    /// <summary>
    /// Set by CacheStart. It is null until CacheStart first runs with a non-null TargetObject, and
    /// PrepSequence and the tween methods read it without a check.
    /// </summary>
    public TransformHelper TargetTransform
    {
        get; private set;
    }

    public TransformHelper MoveTransform
    {
        get; private set;
    }

    #endregion
    #region Methods

    /// <summary>
    /// Schedules the instant effects at currentPosition + Delay with InsertCallback, so their
    /// timing does not depend on where the sequence's last tween ends. Animation is the exception:
    /// it goes through AddTween. TweenSubcount is not reset here, so whether that tween appends or
    /// joins depends on how many tweens this step added before.
    /// </summary>
    public void DoCallbacks(Sequence sequence, float currentPosition)
    {
        // Masks out Event, Wait and Audio. Example: Event | Fade with no target returns here and
        // schedules nothing, while Event alone goes on.
        if ((SequenceType & ~(SequenceTypes.Event | SequenceTypes.Wait | SequenceTypes.Audio)) != 0 && TargetObject == null)
        {
            return;
        }

        // Lets a tween added in this pass, such as the Animation one, pick up the step's Delay.
        ActiveDelay = Delay;

        if (HasFlag(SequenceTypes.Appear))
        {
            DoAppear(sequence,currentPosition);
        }

        if (HasFlag(SequenceTypes.Disappear))
        {
            DoDisappear(sequence, currentPosition);
        }
        if (HasFlag(SequenceTypes.ResetPosition))
        {
            DoReset( sequence, currentPosition, ControlTypes.Position);
        }
        if (HasFlag(SequenceTypes.ResetRotation))
        {
            DoReset( sequence, currentPosition, ControlTypes.Rotation);
        }
        if (HasFlag(SequenceTypes.ResetScale))
        {
            DoReset( sequence, currentPosition, ControlTypes.Scale);
        }

        if (HasFlag(SequenceTypes.Sequence))
        {
            DoTriggerSequence( sequence, currentPosition);
        }
        if (HasFlag(SequenceTypes.Event))
        {
            DoEvent( sequence, currentPosition);
        }
        if (HasFlag(SequenceTypes.Animation))
        {
            DoAnimation( sequence, currentPosition);
        }
        if (HasFlag(SequenceTypes.Particle))
        {
            DoParticle( sequence, currentPosition);
        }

        if (HasFlag(SequenceTypes.Audio))
        {
            DoAudio(sequence, currentPosition);
        }
    }


    /// <summary>
    /// Adds the duration-based effects in a fixed order: fade, fly, move, scale, rotate, shake,
    /// punch, wait. Only the first tween added follows ContinueType. The rest join it, so all
    /// effects of one step run together.
    /// </summary>
    public void DoSequence( Sequence sequence)
    {
        if ((SequenceType & ~(SequenceTypes.Event | SequenceTypes.Wait | SequenceTypes.Audio)) != 0 && TargetObject == null)
        {
            return;
        }

        // Clearing the counter makes the next tween the step's first one, and restoring
        // ActiveDelay gives that tween the Delay.
        TweenSubcount = 0;
        ActiveDelay = Delay;

        if (HasFlag(SequenceTypes.Fade))
        {
            DoFade( sequence);
        }
        if (HasFlag(SequenceTypes.Fly))
        {
            DoFly( sequence);
        }
        if (HasFlag(SequenceTypes.Move))
        {
            DoMove( sequence);
        }
        if (HasFlag(SequenceTypes.Scale))
        {
            DoScale( sequence);
        }
        if (HasFlag(SequenceTypes.Rotate))
        {
            DoRotate( sequence);
        }
        if (HasFlag(SequenceTypes.Shake))
        {
            DoShake( sequence);
        }
        if (HasFlag(SequenceTypes.Punch))
        {
            DoPunch( sequence);
        }
        if (HasFlag(SequenceTypes.Wait))
        {
            DoWait( sequence);
        }
    }

    /// <summary>
    /// The null checks run when the callback fires, so a missing App instance or sound service
    /// skips the sound without failing.
    /// </summary>
    private void DoAudio(Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () =>
        {
            if (App.Instance != null && App.Instance.Sound != null)
            {
                App.Instance.Sound.Play(Sound);
            }
        });
    }

    /// <summary>
    /// Requires every bit of type to be set. Callers pass a single flag, so this works as a
    /// membership test.
    /// </summary>
    private bool HasFlag(SequenceTypes type)
    {
        return (SequenceType & type) == type;
    }

    private void DoEvent( Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () =>
        {
            Event.Event.Invoke();
        });
    }

    /// <summary>
    /// Each callback reads the Start field when it fires, not when it is inserted. It therefore
    /// restores whatever the latest CacheStart recorded.
    /// </summary>
    private void DoReset( Sequence sequence, float currentPosition, ControlTypes resetType)
    {
        switch (resetType)
        {
            case ControlTypes.Position:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalPosition = StartPosition;
                });
                break;
            case ControlTypes.Scale:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalScale = StartScale;
                });
                break;
            case ControlTypes.Rotation:
                sequence.InsertCallback(currentPosition + Delay, () =>
                {
                    TargetTransform.LocalRotation = StartRotation;
                });
                break;
        }
    }

    /// <summary>
    /// Works on TargetObject.transform directly rather than through TargetTransform. A punch on a
    /// UI element therefore changes localPosition, not the anchored position.
    /// </summary>
    private void DoPunch( Sequence sequence)
    {
        switch (ControlType)
        {
            case ControlTypes.Position:
                AddTween( sequence, TargetObject.transform.DOPunchPosition(Punch, Duration, Vibrato, Elasticity));
                break;
            case ControlTypes.Scale:
                AddTween( sequence, TargetObject.transform.DOPunchScale(Punch, Duration, Vibrato, Elasticity));
                break;
            case ControlTypes.Rotation:
                AddTween( sequence, TargetObject.transform.DOPunchRotation(Punch, Duration, Vibrato, Elasticity));
                break;
        }
    }

    private void DoShake( Sequence sequence)
    {
        switch (ControlType)
        {
            case ControlTypes.Position:
                AddTween( sequence, TargetObject.transform.DOShakePosition(Duration, Strength, Vibrato, Randomness));
                break;
            case ControlTypes.Scale:
                AddTween( sequence, TargetObject.transform.DOShakeScale(Duration, Strength, Vibrato, Randomness));
                break;
            case ControlTypes.Rotation:
                AddTween( sequence, TargetObject.transform.DOShakeRotation(Duration, Strength, Vibrato, Randomness));
                break;
        }
    }

    /// <summary>
    /// Adds one callback per particle system. With IncludeChildren, systems on descendants are
    /// included.
    /// </summary>
    private void DoParticle( Sequence sequence, float currentPosition)
    {
        ParticleSystem[] particles = IncludeChildren ? TargetObject.GetComponentsInChildren<ParticleSystem>() : TargetObject.GetComponents<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++)
        {
            // Copied to a local so that each closure captures its own system and not the shared
            // loop index.
            ParticleSystem particle = particles[i];
            sequence.InsertCallback(currentPosition + Delay, () => particle.Play());
        }
    }

    /// <summary>
    /// InOrFrom tweens from Scale back to the cached StartScale, and OutOrTo tweens from StartScale
    /// to Scale. Example: Scale (0,0,0) with InOrFrom grows the target to its cached size.
    /// ChangeStartValue pins the start, so the tween ignores the scale the object has when it
    /// begins.
    /// </summary>
    private void DoScale( Sequence sequence)
    {
        switch (MotionType)
        {
            case MotionTypes.InOrFrom:
                AddTween( sequence, TargetTransform.DoScale(StartScale, Duration).ChangeStartValue(Scale));
                break;
            case MotionTypes.OutOrTo:
                AddTween( sequence, TargetTransform.DoScale(Scale, Duration).ChangeStartValue(StartScale));
                break;
        }
    }

    private void DoRotate( Sequence sequence)
    {
        switch (MotionType)
        {
            case MotionTypes.InOrFrom:
                AddTween( sequence, TargetTransform.DoLocalRotate(StartRotation, Duration).ChangeStartValue(Rotation));
                break;
            case MotionTypes.OutOrTo:
                AddTween( sequence, TargetTransform.DoLocalRotate(Rotation, Duration).ChangeStartValue(StartRotation));
                break;
        }
    }

    private void DoMove( Sequence sequence)
    {
        // Read once, while the sequence is built. If MoveTarget was null, the helper has no
        // transform and this is Vector3.zero. The value is used as-is in the target's own local or
        // anchored space.
        Vector3 target = MoveTransform.LocalPosition;
        switch (MotionType)
        {
            case MotionTypes.InOrFrom:
                AddTween( sequence, TargetTransform.DoLocalMove(StartPosition, Duration).ChangeStartValue(target));
                break;
            case MotionTypes.OutOrTo:
                AddTween( sequence, TargetTransform.DoLocalMove(target, Duration).ChangeStartValue(StartPosition));
                break;
        }
    }

    /// <summary>
    /// Tweens a throwaway local from 0 to 1 only to take up Duration in the sequence. Steps
    /// appended after it start that much later. Ease is skipped because it has no visible effect.
    /// </summary>
    private void DoWait( Sequence sequence)
    {
        float time = 0;
        AddTween( sequence, DOTween.To(() => time, v => time = v, 1f, Duration), false, true, true);
    }

    /// <summary>
    /// Each UIAnimSequence component on the target receives SequenceTag when the callback fires.
    /// </summary>
    private void DoTriggerSequence( Sequence sequence, float currentPosition)
    {
        UIAnimSequence[] sequences = TargetObject.GetComponents<UIAnimSequence>();
        for (int i = 0; i < sequences.Length; i++)
        {
            UIAnimSequence otherSeq = sequences[i];
            sequence.InsertCallback(currentPosition + Delay, () => otherSeq.OnTriggerSequence(SequenceTag));
        }
    }

    /// <summary>
    /// Samples the target's default Animation clip by hand instead of playing it. A target without
    /// an Animation component or clip adds nothing.
    /// </summary>
    private void DoAnimation( Sequence sequence, float currentPosition)
    {
        Animation animation = TargetObject.GetComponent<Animation>();
        if (animation == null)
        {
            return;
        }

        AnimationClip clip = animation.clip;
        if (clip == null)
        {
            return;
        }
        float time = 0;
        // Drives the clip time from 0 to the clip's length over Duration, so the whole clip is
        // sampled. Example: with a one second clip and Duration 2, the clip is sampled at
        // 0.5 after one second.
        AddTween(sequence, DOTween.To(() => time, v =>
        {
            time = v;
            clip.SampleAnimation(animation.gameObject, time);
        }, clip.length, Duration));
    }

    private void DoDisappear( Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () => TargetObject.SetActive(false));
    }

    private void DoAppear( Sequence sequence, float currentPosition)
    {
        sequence.InsertCallback(currentPosition + Delay, () => TargetObject.SetActive(true));
    }

    /// <summary>
    /// Needs CacheStart to have run with Fade set. The CanvasGroup lookup below indexes StartAlphas
    /// directly and throws if the group was not cached. A CanvasGroup on the target takes over the
    /// whole fade, and the Graphic components are then ignored.
    /// </summary>
    private void DoFade( Sequence sequence)
    {
        CanvasGroup canvas = TargetObject.GetComponent<CanvasGroup>();
        if (canvas != null)
        {
            float startAlpha = StartAlphas[canvas];

            switch (MotionType)
            {
                case MotionTypes.InOrFrom:
                    AddTween( sequence, canvas.DOFade(startAlpha, Duration).ChangeStartValue(Alpha));

                    break;
                case MotionTypes.OutOrTo:
                    AddTween( sequence, canvas.DOFade(Alpha, Duration).ChangeStartValue(startAlpha));

                    break;
            }
        }
        else
        {
            Graphic[] graphics = IncludeChildren ? TargetObject.GetComponentsInChildren<Graphic>(true) : TargetObject.GetComponents<Graphic>();

            for (int i = 0; i < graphics.Length; i++)
            {
                Graphic graphic = graphics[i];
                // Graphics added after CacheStart have no cached alpha and are left out of the
                // fade.
                if (!StartAlphas.ContainsKey(graphic))
                {
                    continue;
                }
                float startAlpha = StartAlphas[graphic];
                // Copies the color as it is now, and only the alpha is changed. The tween then
                // drives the RGB values captured here as well. Example: startAlpha 1 and Alpha 0
                // with OutOrTo fades from a = 1 to a = 0.
                Color target = graphic.color;
                Color source = target;

                switch (MotionType)
                {
                    case MotionTypes.InOrFrom:
                        target.a = startAlpha;
                        source.a = Alpha;

                        break;
                    case MotionTypes.OutOrTo:
                        target.a = Alpha;
                        source.a = startAlpha;

                        break;
                }
                AddTween( sequence, graphic.DOColor(target, Duration).ChangeStartValue(source));
            }
        }
    }

    private void DoFly( Sequence sequence)
    {
        // Example: FlyTarget Right, TravelDistance 2000 and StartPosition (100, 0, 0) give a
        // target of (2100, 0, 0).
        Vector3 target = StartPosition + TravelDirections[(int) FlyTarget] * TravelDistance;
        switch (MotionType)
        {
            case MotionTypes.InOrFrom:
                // Passes setEase false, so Fly tweens do not use the step's Ease or EaseCurve.
                AddTween( sequence, TargetTransform.DoLocalMove(StartPosition, Duration).ChangeStartValue(target), false);
                break;
            case MotionTypes.OutOrTo:
                AddTween( sequence, TargetTransform.DoLocalMove(target, Duration).ChangeStartValue(StartPosition), false);
                break;
        }
    }

    /// <summary>
    /// Sets the tween's delay, ease and loops, then places it in the sequence. The optional flags
    /// let DoFly skip the ease and DoWait skip the ease as well.
    /// </summary>
    private void AddTween( Sequence sequence, Tweener tween, bool setEase = true, bool setDelay = true, bool setLoops = true)
    {
        if (setDelay)
        {
            tween.SetDelay(ActiveDelay);
            // Zeroing here means only the first delayed tween of a step waits for Delay. Tweens
            // joined after it get no delay of their own.
            ActiveDelay = 0;
        }

        if (setEase)
        {
            if (Ease == Ease.INTERNAL_Custom)
            {
                tween.SetEase(EaseCurve);
            }
            else
            {
                tween.SetEase(Ease);
            }
        }

        // Needs Loop, a non-null LoopSettings and a count above 1. Example: LoopCount 3 with
        // LoopType Yoyo plays forward, back, forward.
        if (setLoops && Loop && LoopSettings != null && LoopSettings.LoopCount > 1)
        {
            tween.SetLoops(LoopSettings.LoopCount, LoopSettings.LoopType);
        }

        // Only the step's first tween consults ContinueType.
        if (TweenSubcount == 0)
        {
            switch (ContinueType)
            {
                case FlowTypes.StartAfterPrevious:
                    sequence.Append(tween);
                    break;
                case FlowTypes.StartWithPrevious:
                    sequence.Join(tween);
                    break;
            }
        }
        else
        {
            // Later tweens of the same step always join, so the step's effects run in parallel.
            sequence.Join(tween);
        }
        TweenSubcount++;
    }

    /// <summary>
    /// Each setup callback is put at the very start of the sequence, so objects are in their
    /// initial state before any step runs. preparedMap is shared by the caller across steps; the
    /// first step to claim an object's property decides its initial value, and later steps leave it
    /// alone. Needs TargetTransform from CacheStart.
    /// </summary>
    public void PrepSequence(Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (TargetObject == null)
        {
            return;
        }
        if (HasFlag(SequenceTypes.Appear))
        {
            // Appear starts the object inactive and Disappear starts it active. With both flags
            // set, only the inactive start is applied, because the Active flag is claimed first.
            PrepareActive(TargetObject, false, sequence, preparedMap);
        }
        if (HasFlag(SequenceTypes.Disappear))
        {
            PrepareActive(TargetObject, true, sequence, preparedMap);
        }
        if (HasFlag(SequenceTypes.Fade))
        {
            PrepareFade(TargetObject, sequence, preparedMap);
        }

        if (HasFlag(SequenceTypes.Fly))
        {
            switch (MotionType)
            {
                case MotionTypes.InOrFrom:
                    // Reads the current position at prepare time rather than StartPosition, so the
                    // off-screen start matches DoFly only if the object has not moved since
                    // CacheStart.
                    PreparePosition(TargetObject, TargetTransform.LocalPosition + TravelDirections[(int) FlyTarget] * TravelDistance, sequence, preparedMap);
                    break;
                case MotionTypes.OutOrTo:
                    PreparePosition(TargetObject, TargetTransform.LocalPosition, sequence, preparedMap);
                    break;
            }
        }

        if (HasFlag(SequenceTypes.Move))
        {
            switch (MotionType)
            {
                case MotionTypes.InOrFrom:
                    PreparePosition(TargetObject, MoveTransform.LocalPosition, sequence, preparedMap);
                    break;
                case MotionTypes.OutOrTo:
                    PreparePosition(TargetObject, TargetTransform.LocalPosition, sequence, preparedMap);
                    break;
            }
        }
        
        if (HasFlag(SequenceTypes.Scale))
        {
            switch (MotionType)
            {
                case MotionTypes.InOrFrom:
                    PrepareScale(TargetObject, Scale, sequence, preparedMap);
                    break;
                case MotionTypes.OutOrTo:
                    PrepareScale(TargetObject, TargetTransform.LocalScale, sequence, preparedMap);
                    break;
            }
        }

        if (HasFlag(SequenceTypes.Rotate))
        {
            switch (MotionType)
            {
                case MotionTypes.InOrFrom:
                    PrepareRotation (TargetObject, Rotation, sequence, preparedMap);
                    break;
                case MotionTypes.OutOrTo:
                    PrepareRotation(TargetObject, TargetTransform.LocalRotation, sequence, preparedMap);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true if any of flags is already claimed for obj. For an object not seen yet it also
    /// adds a None entry, so callers can use |= on preparedMap[obj] without a missing-key error.
    /// </summary>
    private bool CheckFlags(System.Object obj, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap, UIAnimSequence.PreparedFlags flags)
    {
        if (preparedMap.ContainsKey(obj))
        {
            if ((preparedMap[obj] & flags) != 0)
            {
                return true;
            }
        }
        else
        {
            preparedMap[obj] = UIAnimSequence.PreparedFlags.None;
        }
        return false;
    }

    /// <summary>
    /// Only InOrFrom needs a starting alpha. OutOrTo still claims the Alpha flag, though, so a
    /// later step that fades the same component in does not set its starting alpha.
    /// </summary>
    private void PrepareFade(GameObject obj, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (obj == null)
        {
            return;
        }
        CanvasGroup canvas = obj.GetComponent<CanvasGroup>();
        if (canvas != null)
        {
            if (!CheckFlags(canvas, preparedMap, UIAnimSequence.PreparedFlags.Alpha))
            {
                if (MotionType == MotionTypes.InOrFrom)
                {
                    sequence.PrependCallback(() =>
                    {
                        canvas.alpha = Alpha;
                    });
                }
                // Marks the component as prepared, so later steps in this map skip it.
                preparedMap[canvas] |= UIAnimSequence.PreparedFlags.Alpha;
            }
        }
        else
        {
            Graphic[] graphics = IncludeChildren ? obj.GetComponentsInChildren<Graphic>(true) : obj.GetComponents<Graphic>();

            for (int i = 0; i < graphics.Length; i++)
            {
                Graphic graphic = graphics[i];
                if (!CheckFlags(graphic, preparedMap, UIAnimSequence.PreparedFlags.Alpha))
                {
                    if (MotionType == MotionTypes.InOrFrom)
                    {
                        sequence.PrependCallback(() =>
                        {
                            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, Alpha);
                        });
                    }
                    preparedMap[graphic] |= UIAnimSequence.PreparedFlags.Alpha;
                }
            }
        }
    }

    /// <summary>
    /// The key is the GameObject, but the callback writes through TargetTransform as it is when the
    /// callback fires, not through obj.
    /// </summary>
    private void PreparePosition(GameObject obj, Vector3 position, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (obj == null)
        {
            return;
        }
        if (!CheckFlags(obj, preparedMap, UIAnimSequence.PreparedFlags.Position))
        {
            // position is captured by value at prepare time, so every replay of the sequence
            // starts the object from the same place.
            sequence.PrependCallback(() =>
            {
                TargetTransform.LocalPosition = position;
            });
            preparedMap[obj] |= UIAnimSequence.PreparedFlags.Position;
        }
    }
    private void PrepareRotation(GameObject obj, Vector3 rotation, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (obj == null)
        {
            return;
        }
        if (!CheckFlags(obj, preparedMap, UIAnimSequence.PreparedFlags.Rotation))
        {
            sequence.PrependCallback(() =>
            {
                TargetTransform.LocalRotation = rotation;
            });
            preparedMap[obj] |= UIAnimSequence.PreparedFlags.Rotation;
        }
    }
    private void PrepareScale(GameObject obj, Vector3 scale, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (obj == null)
        {
            return;
        }
        if (!CheckFlags(obj, preparedMap, UIAnimSequence.PreparedFlags.Scale))
        {
            sequence.PrependCallback(() =>
            {
                TargetTransform.LocalScale = scale;
            });
            preparedMap[obj] |= UIAnimSequence.PreparedFlags.Scale;
        }
    }

    /// <summary>
    /// Keyed on the GameObject with the Active flag, so only the first Appear or Disappear step for
    /// an object sets its starting state.
    /// </summary>
    private void PrepareActive(GameObject obj, bool active, Sequence sequence, Dictionary<object, UIAnimSequence.PreparedFlags> preparedMap)
    {
        if (obj == null)
        {
            return;
        }
        if (!CheckFlags(obj, preparedMap, UIAnimSequence.PreparedFlags.Active))
        {
            sequence.PrependCallback(() =>
            {
                obj.SetActive(active);
            });
            preparedMap[obj] |= UIAnimSequence.PreparedFlags.Active;
        }
    }

    /// <summary>
    /// Puts back the transform values and alphas that CacheStart recorded, then clears the alpha
    /// cache. DoFade needs CacheStart to run again before the next fade: a CanvasGroup fade would
    /// throw and Graphic fades would skip every component.
    /// </summary>
    public void Reset()
    {
        TweenSubcount = 0;
        ActiveDelay = 0;
        if (TargetTransform != null)
        {
            TargetTransform.LocalPosition = StartPosition;
            TargetTransform.LocalRotation = StartRotation;
            TargetTransform.LocalScale = StartScale;
        }

        foreach (KeyValuePair<object, float> item in StartAlphas)
        {
            if (item.Key is CanvasGroup)
            {
                CanvasGroup canvas = item.Key as CanvasGroup;
                canvas.alpha = item.Value;
            }
            else if (item.Key is Graphic)
            {
                Graphic graphic = item.Key as Graphic;
                Color newColor = graphic.color;
                newColor.a = item.Value;
                graphic.color = newColor;
            }
        }
        // Cleared after restoring, so a second Reset leaves alphas alone while still restoring the
        // transform.
        StartAlphas.Clear();
    }

    /// <summary>
    /// Must run before PrepSequence, DoSequence and DoCallbacks. It builds the helpers they use and
    /// takes the snapshot that every InOrFrom, Reset and fade value is measured against.
    /// </summary>
    public void CacheStart()
    {
        if (TargetObject == null)
        {
            return;
        }
        TweenSubcount = 0;
        ActiveDelay = 0;

        TargetTransform = new TransformHelper(TargetObject);
        // A null MoveTarget still gets a helper. Its position reads as Vector3.zero and its
        // setters do nothing.
        MoveTransform = new TransformHelper(MoveTarget);

        StartPosition = TargetTransform.LocalPosition;
        StartRotation = TargetTransform.LocalRotation;
        StartScale = TargetTransform.LocalScale;

        StartAlphas.Clear();
        if (HasFlag(SequenceTypes.Fade))
        {
            CanvasGroup canvas = TargetObject.GetComponent<CanvasGroup>();
            if (canvas != null)
            {
                StartAlphas.Add(canvas, canvas.alpha);
            }
            else
            {
                // The true argument includes inactive children, so graphics on hidden objects are
                // cached as well. Alphas are only cached when Fade is set.
                Graphic[] graphics = IncludeChildren ? TargetObject.GetComponentsInChildren<Graphic>(true) : TargetObject.GetComponents<Graphic>();
                foreach (Graphic child in graphics)
                {
                    StartAlphas.Add(child, child.color.a);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a Transform and uses its RectTransform when it has one. Position then means
    /// anchoredPosition3D for UI and localPosition otherwise. Rotation and scale read the same data
    /// on either branch, because a RectTransform is a Transform.
    /// </summary>
    public class TransformHelper
    {
        /// <summary>
        /// A null argument leaves both properties null. The getters then return zero position, zero
        /// rotation and unit scale, the setters do nothing and the Do methods return null.
        /// </summary>
        public TransformHelper(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            Transform = gameObject.transform;
            Init();
        }

        public TransformHelper(Transform transform)
        {
            if (transform == null)
            {
                return;
            }
            Transform = transform;
            Init();
        }
        public Transform Transform
        {
            get; private set;
        }
        public RectTransform RectTransform
        {
            get; private set;
        }

        private void Init()
        {
            RectTransform = Transform.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Rect transforms use the anchored position, so UI moves stay relative to their anchors.
        /// </summary>
        public Vector3 LocalPosition
        {
            get
            {
                if (RectTransform != null)
                {
                    return RectTransform.anchoredPosition3D;
                }
                if (Transform != null)
                {
                    return Transform.localPosition;
                }
                return Vector3.zero;
            }
            set
            {
                if (RectTransform != null)
                {
                    RectTransform.anchoredPosition3D = value;
                }
                else if (Transform != null)
                {
                    Transform.localPosition = value;
                }
            }
        }

        /// <summary>
        /// Works in Euler angles converted through a quaternion, so values read back are
        /// normalized. Example: setting (0, 0, -90) reads back as (0, 0, 270).
        /// </summary>
        public Vector3 LocalRotation
        {
            get
            {
                if (RectTransform != null)
                {
                    return RectTransform.localRotation.eulerAngles;
                }
                if (Transform != null)
                {
                    return Transform.localRotation.eulerAngles;
                }
                return Vector3.zero;
            }
            set
            {
                if (RectTransform != null)
                {
                    RectTransform.localRotation = Quaternion.Euler(value);
                }
                else if (Transform != null)
                {
                    Transform.localRotation = Quaternion.Euler(value);
                }
            }
        }

        public Vector3 LocalScale
        {
            get
            {
                if (RectTransform != null)
                {
                    return RectTransform.localScale;
                }
                if (Transform != null)
                {
                    return Transform.localScale;
                }
                return Vector3.one;
            }
            set
            {
                if (RectTransform != null)
                {
                    RectTransform.localScale = value;
                }
                else if (Transform != null)
                {
                    Transform.localScale = value;
                }
            }
        }

        /// <summary>
        /// Uses the same space as LocalPosition, so positions read from this helper can be passed
        /// straight back as tween targets.
        /// </summary>
        public Tweener DoLocalMove(Vector3 position, float duration)
        {
            if (RectTransform != null)
            {
                return RectTransform.DOAnchorPos3D(position, duration, false);
            }
            if (Transform != null)
            {
                return Transform.DOLocalMove(position, duration, false);
            }
            return null;
        }

        public Tweener DoLocalRotate(Vector3 rotation, float duration)
        {
            if (RectTransform != null)
            {
                return RectTransform.DOLocalRotate(rotation, duration, RotateMode.Fast);
            }
            if (Transform != null)
            {
                return Transform.DOLocalRotate(rotation, duration, RotateMode.Fast);
            }
            return null;
        }

        public Tweener DoScale(Vector3 scale, float duration)
        {
            if (RectTransform != null)
            {
                return RectTransform.DOScale(scale, duration);
            }
            if (Transform != null)
            {
                return Transform.DOScale(scale, duration);
            }
            return null;
        }
    }

    #endregion
}
