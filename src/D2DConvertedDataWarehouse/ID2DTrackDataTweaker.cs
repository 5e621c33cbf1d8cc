namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// One series' changes to a track's data. Each method changes what it is given and returns it.
	/// </summary>
	public interface ID2DTrackDataTweaker
	{
		NHostData.GarageSetup TweakPlayerSetup(NHostData.GarageSetup s);
		NHostData.GarageSetup TweakAISetup(NHostData.GarageSetup s);
		object TweakAI(object o);
		object TweakPhysics(object o);
		SkillTable TweakSkillTable(Skill s, SkillTable st);
	}
}
