/*
 * Editor-created asset type, made from the DORNEMEX/Tweet List menu entry, that stores tweet
 * entries as a ResourceList.
 */
using UnityEngine;

namespace DORNEMEX
{
    [CreateAssetMenu(fileName = "New Tweet List.asset",
                     menuName = "DORNEMEX/Tweet List")]
    [System.Serializable]
    public class TweetResourceList : ResourceList<TweetInfo, ITweetInfo> { }
}
