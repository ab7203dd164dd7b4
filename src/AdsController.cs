/*
 * The game's own ad front, a plain singleton. TryToShowVideoBanner shows a video through
 * UnityAdsHelper when one is ready, and calls onVideoFinished once it was watched to the end.
 */
using UnityEngine.Advertisements;

public class AdsController {
	public delegate void OnVideoFinished();
	public OnVideoFinished onVideoFinished;

	private static AdsController instance;

	public static AdsController Instance() {
		if (instance == null) {
			instance = new AdsController();
		}
		return instance;
	}

	public void TryToShowVideoBanner() {
		if (UnityAdsHelper.IsReady()) {
			UnityAdsHelper.ShowAd(_VideoShowed);
		}
	}

	private void _VideoShowed(ShowResult result) {
		if (result == ShowResult.Finished && onVideoFinished != null) {
			onVideoFinished();
		}
	}
}
