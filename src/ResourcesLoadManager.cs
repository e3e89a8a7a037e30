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
	/// Six caches, one per asset type, each keyed by resource path. A Hashtable returns null for an
	/// absent key, so a miss simply leads to a load.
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
		// Casting the Hashtable's null result for an absent key gives null rather than throwing.
		GameObject loadedObj = (GameObject)gameObjHash[objName];
		if(loadedObj == null) {
			loadedObj = (GameObject)Resources.Load(objName);
			if(loadedObj == null) {
				// With isThrowException false, a missing resource returns null and nothing is
				// cached, so every later call tries Resources.Load again.
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					gameObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
	}
	
	/** ゲームオブジェクトハッシュ削除 */
	public void clearGameObjHash() {
		// Replacing the table drops every cached reference, so the next get for any path loads
		// through Resources.Load again.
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
		// The as-cast yields null for an absent key.
		Object loadedObj = commonObjHash[objName] as Object;
		if(loadedObj == null) {
			// Untyped Resources.Load returns an asset of any type found at the path.
			loadedObj = Resources.Load(objName);
			if(loadedObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					commonObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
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
		Texture loadedObj = textureObjHash[objName] as Texture;
		if(loadedObj == null) {
			// The cast throws InvalidCastException if the path holds a non-texture asset, while
			// the generic loads used for sprites, clips and animators return null in that case.
			loadedObj = (Texture)Resources.Load(objName);
			if(loadedObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					textureObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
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
		Sprite loadedObj = spriteObjHash[objName] as Sprite;
		if(loadedObj == null) {
			// The generic load returns only an asset of type Sprite, so a path holding some other
			// asset type counts as not found.
			loadedObj = Resources.Load<Sprite>(objName);
			
			if(loadedObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					spriteObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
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
		AnimationClip loadedObj = animationClipObjHash[objName] as AnimationClip;
		if(loadedObj == null) {
			loadedObj = Resources.Load<AnimationClip>(objName);
			
			if(loadedObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					animationClipObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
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
		RuntimeAnimatorController loadedObj = animatorObjHash[objName] as RuntimeAnimatorController;
		if(loadedObj == null) {
			loadedObj = Resources.Load<RuntimeAnimatorController>(objName);
			
			if(loadedObj == null) {
				if(isThrowException) {
					throw new System.Exception("File Not Found!! [File Name] -> " + objName);
				}
			}else {
				if(isCache) {
					animatorObjHash.Add(objName, loadedObj);
				}
			}
		}
		return loadedObj;
	}
	
	/** アニメータオブジェクトハッシュ削除 */
	public void clearAnimatorObjHash() {
		// Only the animator table is replaced, and the other five caches are untouched.
		animatorObjHash = new Hashtable();
	}
}
