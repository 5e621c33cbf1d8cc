namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// The AI skill range for one difficulty at one track.
	/// </summary>
	public class SkillTable
	{
		float m_min;
		float m_max;
		// Scales the AI's skill in the draft; 1 leaves it as it is.
		float m_draft_skill_f = 1f;

		public float Min { get { return m_min; } }
		public float Max { get { return m_max; } }
		public float DraftSkillF { get { return m_draft_skill_f; } }

		public static SkillTable MakeMinMax(float min, float max)
		{
			return new SkillTable { m_min = min, m_max = max };
		}

		public SkillTable SetDraftSkillF(float f)
		{
			m_draft_skill_f = f;
			return this;
		}
	}
}
