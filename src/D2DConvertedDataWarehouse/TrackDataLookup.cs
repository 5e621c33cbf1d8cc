using DORNEMEX;

namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// A track's data by its id, which is the track data class's name. A new object each call;
	/// null for a track without data.
	/// </summary>
	public static class TrackDataLookup
	{
		public static ID2DConvertedTrackData Get(TrackId id)
		{
			switch (id.value)
			{
				case "Charlotte": return new Charlotte();
				case "Chicagoland": return new Chicagoland();
				case "Dover_Downs": return new Dover_Downs();
				case "Eldora": return new Eldora();
				case "Iowa": return new Iowa();
				case "Kansas_City": return new Kansas_City();
				case "Michigan": return new Michigan();
				case "MidOhio": return new MidOhio();
				case "New_Hampshire": return new New_Hampshire();
				case "North_Carolina": return new North_Carolina();
				case "Richmond": return new Richmond();
				case "RoadAmerica": return new RoadAmerica();
				case "Sears_Point": return new Sears_Point();
				case "Talladega": return new Talladega();
				default: return null;
			}
		}
	}
}
