// Replacement of the HOTween tweening library: the members the game's scripts call. Tweens really
// run: each frame a hidden runner object moves every tweened float or Vector3 field or property
// from its value at To to the end value along the ease.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.Linear;

		public TweenParms Prop(string propertyName, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(propertyName, endValue));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}
	}

	public static class HOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static TweenRunner runner;

		public static void Init() { }

		public static void To(object target, float duration, TweenParms parms)
		{
			// A level load destroys the runner with the scene: make it again.
			if (runner == null)
				runner = new GameObject("HOTween").AddComponent<TweenRunner>();
			foreach (KeyValuePair<string, object> prop in parms.props)
				tweens.Add(new Tween(target, duration, parms.ease, new PlugValue(target, prop.Key, prop.Value)));
		}

		public static void Kill() { tweens.Clear(); }

		internal static void Update(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
				if (tween.Advance(deltaTime))
					tweens.Remove(tween);
		}
	}

	class Tween
	{
		readonly object target;
		readonly float duration;
		readonly EaseType ease;
		readonly PlugValue plug;
		float elapsed;

		internal Tween(object target, float duration, EaseType ease, PlugValue plug)
		{
			this.target = target;
			this.duration = duration;
			this.ease = ease;
			this.plug = plug;
		}

		// True once the tween has finished or its target is gone.
		internal bool Advance(float deltaTime)
		{
			if (target is UnityEngine.Object && !(UnityEngine.Object)target)
				return true;
			elapsed += deltaTime;
			float t = duration <= 0f ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
			plug.Set(ease == EaseType.EaseInQuad ? t * t : t);
			return t >= 1f;
		}
	}

	class TweenRunner : MonoBehaviour
	{
		void Update()
		{
			HOTween.Update(Time.deltaTime);
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	// Moves one float or Vector3 field or property of the target between two values.
	class PlugValue
	{
		readonly object target;
		readonly System.Reflection.FieldInfo field;
		readonly System.Reflection.PropertyInfo property;
		readonly object from, to;

		internal PlugValue(object target, string name, object endValue)
		{
			this.target = target;
			field = target.GetType().GetField(name);
			property = field == null ? target.GetType().GetProperty(name) : null;
			from = field != null ? field.GetValue(target) : property.GetValue(target);
			to = from is float ? System.Convert.ToSingle(endValue) : endValue;
		}

		internal void Set(float t)
		{
			object value = from is Vector3 ? (object)Vector3.Lerp((Vector3)from, (Vector3)to, t) : (float)from + ((float)to - (float)from) * t;
			if (field != null)
				field.SetValue(target, value);
			else
				property.SetValue(target, value);
		}
	}
}
