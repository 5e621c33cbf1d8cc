/// <summary>
/// An asset that holds an id, so data can refer to ids through assets.
/// </summary>
public class BaseIdAsset<T, TId> : UnityEngine.ScriptableObject where TId : BaseIdType<T, TId>
{
	public TId id;
}
