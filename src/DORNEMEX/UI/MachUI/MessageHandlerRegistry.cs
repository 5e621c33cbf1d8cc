/*
 * Maps names to delegates in three dictionaries, one for each kind of message, and registering a
 * name again replaces its delegate. Each Do or GetValue call looks the name up in its kind's
 * dictionary, casts the delegate to the type its own type arguments imply, and invokes it. A
 * missing name, or one whose delegate has other argument or result types, throws
 * KeyNotFoundException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.UI.MachUI
{
	/// <summary>
	/// What a screen lets its handler ask of it, by name: actions that take time, immediate
	/// actions, and requests for values.
	/// </summary>
	public class MessageHandlerRegistry
	{
		public delegate IEnumerator CrtAction();
		public delegate IEnumerator CrtAction<T>(T arg);

		/// <summary>
		/// Actions with and without an argument share this dictionary, so a name registered both
		/// ways keeps only the last one.
		/// </summary>
		readonly Dictionary<string, Delegate> m_actions = new Dictionary<string, Delegate>();
		readonly Dictionary<string, Delegate> m_immediate_actions = new Dictionary<string, Delegate>();
		readonly Dictionary<string, Delegate> m_requests = new Dictionary<string, Delegate>();

		public void RegisterAction(string name, CrtAction action) { m_actions[name] = action; }
		public void RegisterAction<T>(string name, CrtAction<T> action) { m_actions[name] = action; }
		public void RegisterImmediateAction(string name, Action action) { m_immediate_actions[name] = action; }
		public void RegisterImmediateAction<T>(string name, Action<T> action) { m_immediate_actions[name] = action; }
		public void RegisterRequest<T>(string name, Func<T> request) { m_requests[name] = request; }
		public void RegisterRequest<TIn, TOut>(string name, Func<TIn, TOut> request) { m_requests[name] = request; }

		internal IEnumerator DoAction(string name) { return find<CrtAction>(m_actions, name)(); }
		internal IEnumerator DoAction<T>(string name, T arg) { return find<CrtAction<T>>(m_actions, name)(arg); }
		internal void DoImmediateAction(string name) { find<Action>(m_immediate_actions, name)(); }
		internal void DoImmediateAction<T>(string name, T arg) { find<Action<T>>(m_immediate_actions, name)(arg); }
		internal T GetValue<T>(string name) { return find<Func<T>>(m_requests, name)(); }
		internal TOut GetValue<TIn, TOut>(string name, TIn arg) { return find<Func<TIn, TOut>>(m_requests, name)(arg); }

		/// <summary>
		/// CrtAction&lt;T&gt; declares no variance, so DoAction&lt;int&gt; on a name registered
		/// with CrtAction&lt;long&gt; fails the type test and throws.
		/// </summary>
		static TDelegate find<TDelegate>(Dictionary<string, Delegate> handlers, string name) where TDelegate : Delegate
		{
			if (!handlers.TryGetValue(name, out Delegate d) || !(d is TDelegate typed))
			{
				throw new KeyNotFoundException("The screen has no handler '" + name + "' of type " + typeof(TDelegate).Name);
			}
			return typed;
		}
	}
}
