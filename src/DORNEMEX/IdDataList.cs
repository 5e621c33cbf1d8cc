using System.Collections;

namespace DORNEMEX
{
	/// <summary>
	/// The items of a list asset, in the asset's order, found by their ids.
	/// </summary>
	public class IdDataList<TRes, T, TI, TId> : IDataList<TI, TId>, IEnumerable
		where TRes : ResourceList<T, TI>
		where T : TI, IIdResourceType<TId>
	{
		readonly TRes m_resource;

		public IdDataList(TRes resource) { m_resource = resource; }

		public int Count { get { return m_resource.list.Count; } }

		/// <summary>
		/// The item with this id; null when there is none.
		/// </summary>
		public TI GetById(TId id)
		{
			return m_resource.list.Find(x => Equals(x.id, id));
		}

		public IEnumerator GetEnumerator() { return m_resource.list.GetEnumerator(); }
	}
}
