/*
 * Holds the popup's text images and three alternate sprite sets. BuddhaPowerUnleashManager copies
 * sprites into indices 0 to 3, so every array needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual;

public class BuddhaPowerUnleashController : SingletonBehaviour<BuddhaPowerUnleashController>
{
    [SerializeField]
    public Image[] textImages = null;

    [SerializeField]
    public Sprite[] welcomBackSprites = null;

    [SerializeField]
    public Sprite[] newYearSprites = null;

    [SerializeField]
    public Sprite[] thanksSprites = null;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
