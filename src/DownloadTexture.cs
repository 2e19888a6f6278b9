using UnityEngine;
using System.Collections;

/// <summary>
/// Example script showing how you can download a texture into the UITexture widget.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
	public string url = "http://www.yourwebsite.com/logo.png";
	public bool pixelPerfect = true;

	Texture2D mTex;

	IEnumerator Start ()
	{
		// Start a download of the given URL
		WWW www = new WWW(url);

		// wait until the download is done
		yield return www;

		// assign the downloaded texture to the main texture of this material
		mTex = www.texture;
		
		// A failed download leaves the widget unchanged; pixelPerfect resizes it to match the
		// texture.
		if (mTex != null && string.IsNullOrEmpty(www.error))
		{
			UITexture tex = GetComponent<UITexture>();
			tex.mainTexture = mTex;
			if (pixelPerfect) tex.MakePixelPerfect();
		}
		www.Dispose();
	}
	
	/// <summary>
	/// The downloaded texture is not destroyed along with the widget, so it is destroyed here.
	/// </summary>
	void OnDestroy ()
	{
		// Clean up the created texture
		if (mTex != null) Destroy(mTex);
	}
}
