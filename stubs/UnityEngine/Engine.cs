// A plain stand-in for the Unity engine, not Unity itself: the frame loop that the host calls,
// with Awake, Start, Update and coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static double time;
		static int frame;

		/// <summary>
		/// One frame of that many seconds: Awake for scripts that are newly active, Start before a
		/// script's first Update, the Updates, then the coroutines that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			MonoBehaviour[] scripts;
			while ((scripts = Active().Where(s => !awoken.Contains(s)).ToArray()).Length > 0)
				foreach (MonoBehaviour script in scripts)
					if (script.gameObject.activeInHierarchy && awoken.Add(script))
						Call(script, "Awake");
			foreach (MonoBehaviour script in Active())
				if (script.gameObject.activeInHierarchy && started.Add(script))
					Call(script, "Start");
			foreach (MonoBehaviour script in Active())
				if (script.gameObject.activeInHierarchy && started.Contains(script))
					Call(script, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (routine.frame < frame && time >= routine.until)
					Step(routine);
			}
			Input.pressed.Clear();
		}

		/// <summary>Destroys the open scene, before the host builds the next one.</summary>
		public static void Clear()
		{
			foreach (GameObject g in GameObject.all)
				g.destroyed = true;
			GameObject.all.Clear();
			routines.Clear();
			awoken.Clear();
			started.Clear();
		}

		static MonoBehaviour[] Active()
		{
			return Object.FindObjectsOfType<MonoBehaviour>();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			routine.frame = frame;
			bool more = false;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = time + (wait == null ? 0 : wait.seconds);
		}

		static void Call(MonoBehaviour script, string message)
		{
			MethodInfo method = script.GetType().GetMethod(message, Flags, null, Type.EmptyTypes, null);
			if (method != null)
				Call(script, method, null);
		}

		/// <summary>An exception that a script throws is printed, and the frame goes on.</summary>
		internal static void Call(MonoBehaviour script, MethodInfo method, object value)
		{
			try
			{
				ParameterInfo[] parameters = method.GetParameters();
				method.Invoke(script, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
			}
		}
	}
}
