/**
 * リソースロードマネージャー
 */

using UnityEngine;
using System.Collections;

/**
* リソースロードマネージャー
*/
public class ResourcesLoadManager : SingletonBehaviour<ResourcesLoadManager> {
	/// <summary>
	/// Each cache is keyed by the Resources path; the Clear methods swap in a new table rather than
	/// emptying the old one.
	/// </summary>
	private Hashtable gameObjHash	= new Hashtable();
	private Hashtable commonObjHash	= new Hashtable();
	private Hashtable textureObjHash= new Hashtable();
	private Hashtable spriteObjHash	= new Hashtable();
	private Hashtable animationClipObjHash= new Hashtable();
	private Hashtable animatorObjHash	= new Hashtable();
	
	/** ゲームオブジェクトを呼び出す */
	public GameObject getGameObj(string objName, bool isThrowException = true) {
		return getGameObj(objName, true, isThrowException);
	}
	
	/** ゲームオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public GameObject getGameObjDontCache(string objName, bool isThrowException = true) {
		return getGameObj(objName, false, isThrowException);
	}
	
	// ゲームオブジェクトを呼び出す
	private GameObject getGameObj(string objName, bool isCache, bool isThrowException) {
		// Cache is checked first; Resources.Load runs only on a miss.
		GameObject tempObj = (GameObject)gameObjHash[objName];
		if(tempObj == null) {
			tempObj = (GameObject)Resources.Load(objName);
			if(tempObj == null) {
				if(isThrowException) {
					// With isThrowException false, a missing resource returns null and nothing is
					// cached, so the next call tries again.
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					// Add is reached only after a miss, so a key already in the table is never
					// added twice.
					gameObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** ゲームオブジェクトハッシュ削除 */
	public void clearGameObjHash() {
		gameObjHash = new Hashtable();
	}
	
	/** コモンオブジェクトを呼び出す */
	public Object getCommonObj(string objName, bool isThrowException = true) {
		return getCommonObj(objName, true, isThrowException);
	}
	
	/** コモンオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public Object getCommonObjDontCache(string objName, bool isThrowException = true) {
		return getCommonObj(objName, false, isThrowException);
	}
	
	// コモンオブジェクトを呼び出す
	private Object getCommonObj(string objName, bool isCache, bool isThrowException) {
		// The "as" cast gives null for an entry of the wrong type, causing a reload; the Add after
		// it would then throw on the duplicate key.
		Object tempObj = commonObjHash[objName] as Object;
		if(tempObj == null) {
			tempObj = Resources.Load(objName);
			if(tempObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					commonObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** コモンオブジェクトハッシュ削除 */
	public void clearCommonObjHash() {
		commonObjHash = new Hashtable();
	}
	
	/** テクスチャオブジェクトを呼び出す */
	public Texture getTextureObj(string objName, bool isThrowException = true) {
		return getTextureObj(objName, true, isThrowException);
	}
	
	/** テクスチャオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public Texture getTextureObjDontCache(string objName, bool isThrowException = true) {
		return getTextureObj(objName, false, isThrowException);
	}
	
	// テクスチャオブジェクトを呼び出す
	private Texture getTextureObj(string objName, bool isCache, bool isThrowException) {
		Texture tempObj = textureObjHash[objName] as Texture;
		if(tempObj == null) {
			// A direct cast: a found asset that is not a Texture throws InvalidCastException
			// instead of returning null.
			tempObj = (Texture)Resources.Load(objName);
			if(tempObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					textureObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** テクスチャオブジェクトハッシュ削除 */
	public void clearTextureObjHash() {
		textureObjHash = new Hashtable();
	}
	
	/** スプライトオブジェクトを呼び出す */
	public Sprite getSpriteObj(string objName, bool isThrowException = true) {
		return getSpriteObj(objName, true, isThrowException);
	}
	
	/** スプライトオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public Sprite getSpriteObjDontCache(string objName, bool isThrowException = true) {
		return getSpriteObj(objName, false, isThrowException);
	}
	
	// スプライトオブジェクトを呼び出す
	private Sprite getSpriteObj(string objName, bool isCache, bool isThrowException) {
		Sprite tempObj = spriteObjHash[objName] as Sprite;
		if(tempObj == null) {
			// The generic load returns null for an asset of another type, handled like a missing
			// file.
			tempObj = Resources.Load<Sprite>(objName);
			
			if(tempObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					spriteObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** スプライトオブジェクトハッシュ削除 */
	public void clearSpriteObjHash() {
		spriteObjHash = new Hashtable();
	}

	/** アニメーションクリップオブジェクトを呼び出す */
	public AnimationClip getAnimationClipObj(string objName, bool isThrowException = true) {
		return getAnimationClipObj(objName, true, isThrowException);
	}
	
	/** アニメーションクリップオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public AnimationClip getAnimationClipObjDontCache(string objName, bool isThrowException = true) {
		return getAnimationClipObj(objName, false, isThrowException);
	}
	
	// アニメーションクリップオブジェクトを呼び出す
	private AnimationClip getAnimationClipObj(string objName, bool isCache, bool isThrowException) {
		AnimationClip tempObj = animationClipObjHash[objName] as AnimationClip;
		if(tempObj == null) {
			tempObj = Resources.Load<AnimationClip>(objName);
			
			if(tempObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					animationClipObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** アニメーションクリップオブジェクトハッシュ削除 */
	public void clearAnimationClipObjHash() {
		animationClipObjHash = new Hashtable();
	}
	
	/** アニメータオブジェクトを呼び出す */
	public RuntimeAnimatorController getAnimatorObj(string objName, bool isThrowException = true) {
		return getAnimatorObj(objName, true, isThrowException);
	}
	
	/** アニメータオブジェクトを呼び出す(キャッシュなんかしねえぜ) */
	public RuntimeAnimatorController getAnimatorObjDontCache(string objName, bool isThrowException = true) {
		return getAnimatorObj(objName, false, isThrowException);
	}
	
	// アニメータオブジェクトを呼び出す
	private RuntimeAnimatorController getAnimatorObj(string objName, bool isCache, bool isThrowException) {
		RuntimeAnimatorController tempObj = animatorObjHash[objName] as RuntimeAnimatorController;
		if(tempObj == null) {
			tempObj = Resources.Load<RuntimeAnimatorController>(objName);
			
			if(tempObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					animatorObjHash.Add(objName, tempObj);
				}
			}
		}
		return tempObj;
	}
	
	/** アニメータオブジェクトハッシュ削除 */
	public void clearAnimatorObjHash() {
		animatorObjHash = new Hashtable();
	}
}
