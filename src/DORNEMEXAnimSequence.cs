using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Blocks played one after another; skipping skips the block playing and each one after it.
/// </summary>
class DORNEMEXAnimSequence : IAnimatable
{
	readonly List<IAnimatableSequenceBlock> m_blocks;
	readonly bool m_loop;
	bool m_skip_to_end;
	bool m_done;

	public DORNEMEXAnimSequence(List<IAnimatableSequenceBlock> blocks, bool loop)
	{
		m_blocks = blocks;
		m_loop = loop;
	}

	public IEnumerator Animate()
	{
		m_done = false;
		m_skip_to_end = false;
		do
		{
			foreach (IAnimatableSequenceBlock block in m_blocks)
			{
				block.Init();
				if (m_skip_to_end)
				{
					block.SkipToEnd();
				}
				yield return block.Animate();
			}
		} while (m_loop && !m_skip_to_end);
		m_done = true;
	}

	public bool IsDone() { return m_done; }

	public void SkipToEnd()
	{
		m_skip_to_end = true;
		foreach (IAnimatableSequenceBlock block in m_blocks)
		{
			block.SkipToEnd();
		}
	}
}

/// <summary>
/// A block that runs an action at once.
/// </summary>
class DORNEMEXAnimSequenceAction : IAnimatableSequenceBlock
{
	readonly Action m_action;

	public DORNEMEXAnimSequenceAction(Action action) { m_action = action; }

	public void Init() { }

	public IEnumerator Animate()
	{
		m_action();
		yield break;
	}

	public void SkipToEnd() { }
}

/// <summary>
/// A block that plays an animator state; unless it runs as a decoration, the sequence waits for
/// it.
/// </summary>
class DORNEMEXAnimSequenceAnimator : IAnimatableSequenceBlock
{
	readonly DORNEMEXAnimator m_anim;
	readonly bool m_as_decoration;

	public DORNEMEXAnimSequenceAnimator(DORNEMEXAnimator anim, bool as_decoration)
	{
		m_anim = anim;
		m_as_decoration = as_decoration;
	}

	public void Init() { }

	public IEnumerator Animate()
	{
		IEnumerator play = m_anim.Animate();
		if (m_as_decoration)
		{
			DORNEMEX.Utility.Coroutines.DORNEMEXCoroutine.StartCoroutine(play);
			yield break;
		}
		yield return play;
	}

	public void SkipToEnd() { m_anim.SkipToEnd(); }
}
