using System.Collections;

/// <summary>
/// Something that plays over time and can be skipped to its end.
/// </summary>
public interface IAnimatable
{
	IEnumerator Animate();
	bool IsDone();
	void SkipToEnd();
}

/// <summary>
/// One block of an animation sequence.
/// </summary>
public interface IAnimatableSequenceBlock
{
	void Init();
	IEnumerator Animate();
	void SkipToEnd();
}
