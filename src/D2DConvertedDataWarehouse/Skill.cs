/*
 * The AI difficulties by which a track's data picks a skill table.
 */
namespace D2DConvertedDataWarehouse
{
	public enum Skill
	{
		Easy,
		Medium,
		Hard,
	}
}
