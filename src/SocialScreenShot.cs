/*
 * Captures a 256x256 image from a dedicated camera and shares it. SnapScreehshot starts a
 * coroutine that waits for the end of the frame, renders the camera into a temporary render
 * texture and copies the result into ssTexture. ShareScreenShot encodes ssTexture as a PNG in the
 * temporary cache and passes that path with a message to SharingManager. It shares whatever
 * ssTexture last held, so a snapshot should come first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dortefen.PageFlow;
using System.IO;

public class SocialScreenShot : SingletonBehaviour<SocialScreenShot>{
	public Camera screenShotCamera;
	[HideInInspector] public Texture2D ssTexture;
	
	private Vector2 ssRange = new Vector2(256, 256);
	
	private void Awake () {
		// The texture is created once and reused for every capture, and OnDestroy frees it.
		ssTexture = new Texture2D((int)ssRange.x, (int)ssRange.y, TextureFormat.RGB24, false);
		screenShotCamera.gameObject.SetActive(false);
	}
	
	private void OnDestroy () {
		Destroy(ssTexture);
	}


	public void SnapScreehshot () {
		StartCoroutine(PostScreenshot());
	}
	
	private IEnumerator PostScreenshot () {
		yield return new WaitForEndOfFrame();
		screenShotCamera.gameObject.SetActive(true);
		RenderTexture tempRT = new RenderTexture((int)ssRange.x, (int)ssRange.y, 24);
		screenShotCamera.targetTexture = tempRT;
		screenShotCamera.Render();
		// ReadPixels copies from the active render texture, so tempRT is made active first and
		// unset again before it is destroyed.
		RenderTexture.active = tempRT;
		ssTexture.ReadPixels(new Rect(0, 0, (int)ssRange.x, (int)ssRange.y), 0, 0);
		ssTexture.Apply();
		RenderTexture.active = null;
		screenShotCamera.targetTexture = null;
		Destroy(tempRT);
		screenShotCamera.gameObject.SetActive(false);
	}
	
	private Color ColorBlending(Color baseColor, Color blendColor){
		Color retColor = baseColor;
		retColor.r = Mathf.Lerp(baseColor.r, blendColor.r, blendColor.a);
		retColor.g = Mathf.Lerp(baseColor.g, blendColor.g, blendColor.a);
		retColor.b = Mathf.Lerp(baseColor.b, blendColor.b, blendColor.a);
		return retColor;
	}



  	public void ShareScreenShot(){
  		string message = Button_Share.shareMessage + "[iOS] https://ios.app.example/\n[Android] https://android.app.example/\n[公式] http://official.app.example/";
  		string path = SingletonBehaviour<SocialScreenShot>.Instance.GetScreenShotPath();
  		SharingManager.ShowShareDialog(message, path);

	}

	private string GetScreenShotPath()
	{
		var path = Application.temporaryCachePath + "/" + "ScreenShot.png";

		var bytes = SingletonBehaviour<SocialScreenShot>.Instance.ssTexture.EncodeToPNG();
		File.WriteAllBytes(path, bytes);
		return path;
	}	
}
