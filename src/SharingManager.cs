/*
 * Wrappers that hand a share message, and optionally an image URL, to SocialConnector.Share.
 */
using UnityEngine;

public static class SharingManager {
	public static void ShowShareDialog(string sharingMessage) {
		SocialConnector.Share (sharingMessage);
	}
	public static void ShowShareDialog(string sharingMessage, string textureUrl) {
		// Passes null as the second argument and puts the URL in the third position.
		SocialConnector.Share (sharingMessage, null, textureUrl);
	}

}
