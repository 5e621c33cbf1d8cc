namespace DORNEMEX
{
	/// <summary>
	/// Takes its values from one row of imported data; true when the row was taken.
	/// </summary>
	public interface ICSVImporter<T>
	{
		bool ImportFromCSVData(T csv);
	}
}
