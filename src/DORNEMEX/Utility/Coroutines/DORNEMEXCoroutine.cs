using System.Collections;
using DORNEMEX.Types;
using UnityEngine;

namespace DORNEMEX.Utility.Coroutines
{
	/// <summary>
	/// Runs coroutines that belong to no scene object, so they outlive scene loads.
	/// </summary>
	public static class DORNEMEXCoroutine
	{
		public static Coroutine StartCoroutine(IEnumerator routine)
		{
			return DORNEMEXCoroutineRunner.Instance.StartCoroutine(routine);
		}
	}

	/// <summary>
	/// A named coroutine whose routine gives back a T.
	/// </summary>
	public class DORNEMEXCoroutine<T>
	{
		public readonly string name;
		public Coroutine theCoroutine;

		DORNEMEXCoroutine(string name)
		{
			this.name = name;
		}

		public static DORNEMEXCoroutine<T> Start(string name, IEnumerator routine)
		{
			var coro = new DORNEMEXCoroutine<T>(name);
			coro.theCoroutine = DORNEMEXCoroutine.StartCoroutine(routine);
			return coro;
		}
	}

	/// <summary>
	/// The T of a DORNEMEXCoroutine whose routine gives nothing back.
	/// </summary>
	public class DORNEMEXCoroutineNoReturnVal
	{
	}

	class DORNEMEXCoroutineRunner : MonoPersistentLazySingleton<DORNEMEXCoroutineRunner>
	{
	}
}
