/*
 * The car makes a paint scheme can name as its model.
 */
namespace DORNEMEX.CarManager
{
	public enum CarModel
	{
		FORD,
		CHEVY,
		TOYOTA,
	}
}
