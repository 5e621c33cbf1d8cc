using System.Collections;

namespace DORNEMEX.Utility.Coroutines
{
	/// <summary>
	/// Runs a routine that yields a result of type T among its waits; yielding this runs it to its
	/// end, and the last T it yielded is then the value.
	/// </summary>
	public class ProductiveCoroutine<T> : IEnumerator
	{
		readonly IEnumerator m_routine;
		bool m_has_value;
		T m_value;
		object m_current;

		public ProductiveCoroutine(IEnumerator routine)
		{
			m_routine = routine;
		}

		public bool HasValue() { return m_has_value; }

		public T Value() { return m_value; }

		public object Current { get { return m_current; } }

		public bool MoveNext()
		{
			if (!m_routine.MoveNext())
			{
				return false;
			}
			if (m_routine.Current is T)
			{
				m_value = (T)m_routine.Current;
				m_has_value = true;
				m_current = null;
			}
			else
			{
				m_current = m_routine.Current;
			}
			return true;
		}

		public void Reset() { }
	}
}
