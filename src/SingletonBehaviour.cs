/*
 * Gives each subclass T one lazily found instance. Instance searches the scene while nothing is
 * cached, and CreateIfThisIsNull builds a new GameObject carrying T.
 */
using UnityEngine;

/// <summary>
/// シングルトン機能を持つビヘイビア(Awakeは使えない)
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T: MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Unity's == treats destroyed objects as null, so a destroyed or not-yet-found
            // instance triggers a new search, which can still return null.
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }

    /// <summary>
    /// SingletonBehaviourを継承しているインスタンスがnullだったら与えられた名前でオブジェクトを作る。
    /// </summary>
    /// <returns>オブジェクトを作り、SingletonBehaviourを継承しているコンポーネントをつけたらtrueを返す。</returns>
    /// <param name="name">作るオブジェクトの名前</param>
    public static bool CreateIfThisIsNull(string name)
    {
        // Checks only the cached field, not the scene, so a scene object that Instance has not yet
        // found gets a second copy.
        if (instance == null)
        {
            //空のゲームオブジェクトを作ってそこにコンポーネントをつける。
            GameObject go = new GameObject();
            go.name = name;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            instance = go.AddComponent<T>();
            return true;
        }
        return false;
    }
}
