using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a tween changes and how: the target's properties with their end values, the easing and
/// the loops. One config may serve several tweens; each gets its own copy of the properties.
/// </summary>
public class EzTweenConfig
{
    /// <summary>
    /// One changed property of a tween's target: Init reads the start on the first step, Apply
    /// sets the value at an eased time from 0 to 1.
    /// </summary>
    public abstract class TweenProperty
    {
        public abstract void Init(object target);

        public abstract void Apply(object target, float time);
    }

    class ValueProperty<T> : TweenProperty
    {
        readonly Property<T> property;
        readonly ITweenable<T> tweenable;
        readonly T endValue;
        readonly bool isRelative;
        T start;
        T diff;

        public ValueProperty(Property<T> property, ITweenable<T> tweenable, T endValue, bool isRelative)
        {
            this.property = property;
            this.tweenable = tweenable;
            this.endValue = endValue;
            this.isRelative = isRelative;
        }

        public override void Init(object target)
        {
            start = property.Get(target);
            diff = isRelative ? endValue : tweenable.Diff(start, endValue);
        }

        public override void Apply(object target, float time)
        {
            property.Set(target, tweenable.Lerp(start, diff, time));
        }
    }

    /// <summary>
    /// A colour of the material on the target's renderer, by shader property name.
    /// </summary>
    class MaterialColorProperty : Property<Color>
    {
        public MaterialColorProperty(string name) : base(name, typeof(Material)) { }

        static Material MaterialOf(object target)
        {
            return ((Component)target).GetComponent<Renderer>().material;
        }

        public override Color Get(object target)
        {
            return MaterialOf(target).GetColor(name);
        }

        public override void Set(object target, Color value)
        {
            MaterialOf(target).SetColor(name, value);
        }
    }

    class PathProperty : TweenProperty
    {
        readonly EzSpline path;
        readonly bool isRelative;
        readonly EzLookAtType lookAtType;
        readonly Transform lookTarget;
        Vector3 offset;

        public PathProperty(EzSpline path, bool isRelative, EzLookAtType lookAtType, Transform lookTarget)
        {
            this.path = path;
            this.isRelative = isRelative;
            this.lookAtType = lookAtType;
            this.lookTarget = lookTarget;
        }

        public override void Init(object target)
        {
            offset = isRelative ? ((Transform)target).position : Vector3.zero;
        }

        public override void Apply(object target, float time)
        {
            var transform = (Transform)target;
            transform.position = offset + path.GetPoint(time);
            if (lookAtType == EzLookAtType.TargetTransform && lookTarget != null)
                transform.LookAt(lookTarget.position);
        }
    }

    public readonly List<Func<TweenProperty>> properties = new List<Func<TweenProperty>>();

    public EzEaseType easeType = EzEaseType.Linear;

    public int loops = 1;

    public EzLoopType loopType;

    public EzTweenConfig Position(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(() => new ValueProperty<Vector3>(new Property<Vector3>("position", typeof(Transform)), new Vector3Tweenable(), endValue, isRelative));
        return this;
    }

    /// <summary>
    /// Euler angles, so a turn of 360 degrees goes all the way round.
    /// </summary>
    public EzTweenConfig Rotation(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(() => new ValueProperty<Vector3>(new Property<Vector3>("eulerAngles", typeof(Transform)), new Vector3Tweenable(), endValue, isRelative));
        return this;
    }

    public EzTweenConfig MaterialColor(Color endValue, string propertyName = "_Color", bool isRelative = false)
    {
        properties.Add(() => new ValueProperty<Color>(new MaterialColorProperty(propertyName), new ColorTweenable(), endValue, isRelative));
        return this;
    }

    /// <summary>
    /// Moves along path; relative paths are offsets from the start position.
    /// </summary>
    public EzTweenConfig PositionPath(EzSpline path, bool isRelative = false, EzLookAtType lookAtType = EzLookAtType.None, Transform lookTarget = null)
    {
        properties.Add(() => new PathProperty(path, isRelative, lookAtType, lookTarget));
        return this;
    }

    public EzTweenConfig SetEaseType(EzEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public EzTweenConfig SetLoops(int loops, EzLoopType loopType = EzLoopType.RestartFromBeginning)
    {
        this.loops = loops;
        this.loopType = loopType;
        return this;
    }
}
