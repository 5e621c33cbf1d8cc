using UnityEngine;

namespace DORNEMEX.Types
{
	/// <summary>
	/// A component of which one lives at a time: the one that the scene holds.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T s_instance;

		public static T Instance { get { return find(false); } }

		/// <summary>
		/// The live instance; with make, a new object holding one when there is none.
		/// </summary>
		protected static T find(bool make)
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<T>();
			}
			if (s_instance == null && make)
			{
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return s_instance;
		}

		protected virtual void Awake()
		{
			if (s_instance == null)
			{
				s_instance = this as T;
			}
		}

		protected virtual void OnDestroy()
		{
			if (s_instance == this)
			{
				s_instance = null;
			}
		}
	}

	/// <summary>
	/// A MonoSingleton that outlives scene loads.
	/// </summary>
	public class MonoPersistentSingleton<T> : MonoSingleton<T> where T : MonoBehaviour
	{
		protected override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// A MonoSingleton that is made when it is first asked for.
	/// </summary>
	public class MonoLazySingleton<T> : MonoSingleton<T> where T : MonoBehaviour
	{
		public static new T Instance { get { return find(true); } }
	}

	/// <summary>
	/// A persistent MonoSingleton that is made when it is first asked for.
	/// </summary>
	public class MonoPersistentLazySingleton<T> : MonoPersistentSingleton<T> where T : MonoBehaviour
	{
		public static new T Instance { get { return find(true); } }
	}

	/// <summary>
	/// A MonoSingleton that callers see through its interface.
	/// </summary>
	public class BaseMonoSingleton<T, TI> : MonoSingleton<T> where T : MonoBehaviour, TI
	{
		public static new TI Instance { get { return find(false); } }
	}
}
