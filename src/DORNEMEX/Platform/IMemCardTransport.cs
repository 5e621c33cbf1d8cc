using System.Collections;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// Where the platform keeps save blobs. Load yields the blob's text.
	/// </summary>
	public interface IMemCardTransport
	{
		bool SaveExists(int blob_idx);
		IEnumerator Save(int blob_idx, string data);
		IEnumerator Load(int blob_idx);
	}
}
