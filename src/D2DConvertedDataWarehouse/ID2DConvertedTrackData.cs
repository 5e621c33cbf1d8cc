namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// One track's race data. Every getter builds a new object on each call.
	/// </summary>
	public interface ID2DConvertedTrackData
	{
		NHostData.GarageSetup GetPlayerSetup();
		NHostData.GarageSetup GetAISetup();
		// The track's own AI class, boxed; only that track's tweakers take it.
		object GetAITrackInfo();
		// The track's own Physics class, boxed, as GetAITrackInfo.
		object GetPhysicsTrackInfo();
		// Null for a league that has no tweaker.
		ID2DTrackDataTweaker GetTweaker(DORNEMEX.LeagueType lt);
		// Null for a skill the track does not list.
		SkillTable GetSkillTable(Skill s);
	}
}
