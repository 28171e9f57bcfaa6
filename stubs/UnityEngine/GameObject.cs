// A stand-in for the Unity engine: game objects and components, with only the members that the
// scripts and the start call. Nothing renders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// A new GameObject at the position, holding a fresh component of each type that the original
		/// holds.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject();
			copy.transform.position = position;
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
				{
					copy.add((Component)Activator.CreateInstance(c.GetType()));
				}
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject()
		{
			transform = AddComponent<Transform>();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)add(new T());
		}

		internal Component add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, public or not and without arguments, on each component.
		/// </summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(c, null);
					received = true;
				}
			}
			if (!received)
			{
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Console.Error.WriteLine("Assertion failed" + Environment.NewLine + Environment.StackTrace);
			}
		}
	}

	public static class Input
	{
		/// <summary>
		/// The value that the host holds for each axis.
		/// </summary>
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}
}
