/*
 * Finds an item by its id; IdDataList implements this over a list asset.
 */
namespace DORNEMEX
{
	public interface IDataList<T, TId>
	{
		T GetById(TId id);
	}
}
