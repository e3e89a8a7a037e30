/*
 * Loads Buddha records from a CSV resource into a static list, looks them up by id, and matches
 * sprite names against two inspector-assigned sprite arrays. LoadBuddhaData must run before
 * GetData, because the list is only created there; GameInitManager calls it at startup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Casual;

public class BuddhaDataManager : SingletonBehaviour<BuddhaDataManager>
{
    public const string DATA_FILE_PATH = "Csv/BuddhaData";

    /// <summary>
    /// Static, so every instance shares the same data, and each LoadBuddhaData call replaces it.
    /// </summary>
    private static List<BuddhaData> dataList;

    [SerializeField]
    private Sprite[] detailStatueSprites = null;

    [SerializeField]
    private Sprite[] budddhaNameSprites = null;


    public void LoadBuddhaData()
    {
        dataList = new List<BuddhaData>();
        dataList = LoadData(DATA_FILE_PATH);
    }

    public BuddhaData GetData(int id)
    {
        // Negative ids are clamped to 0, so GetData(-5) looks up id 0. An id that matches no row
        // gives null.
        if (id < 0)
        {
            id = 0;
        }

        BuddhaData found = null;

        foreach (BuddhaData cur in dataList)
        {
            if (id == cur.id)
            {
                found = cur;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Columns are read in a fixed order: id, imageName, name, spelling, benefit, explain. A row
    /// with too few columns or a non-numeric id throws. The catch logs the 1-based row number and
    /// the row text, and the rows parsed before it are still returned.
    /// </summary>
    private List<BuddhaData> LoadData(string filePath)
    {
        List<BuddhaData> dataList = new List<BuddhaData>();
        int tmpLine = 0;

        string tmpLineStr = string.Empty;
        try
        {
            List<List<string>> tmpLineList = CSVReader.ReadCsv(filePath);
            foreach (List<string> cur in tmpLineList)
            {
                int columnIndex = 0;
                tmpLine++;
                tmpLineStr = string.Join(",", cur.ToArray());

                BuddhaData buddhaData = new BuddhaData();
                buddhaData.id = int.Parse(cur[columnIndex++]);
                buddhaData.imageName = CommonUtil.ParseLinebreak(cur[columnIndex++]);
                buddhaData.name = CommonUtil.ParseLinebreak(cur[columnIndex++]);

                buddhaData.spelling = CommonUtil.ParseLinebreak( cur[columnIndex++] );

                buddhaData.benefit = CommonUtil.ParseLinebreak(cur[columnIndex++]);
                buddhaData.explain = CommonUtil.ParseLinebreak(cur[columnIndex++]);
                dataList.Add(buddhaData);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("loadData:line=[" + tmpLine + "], lineStr=[" + tmpLineStr + "], stackTrace=[" + ex.StackTrace + "]");
        }

        return dataList;
    }


    public Sprite GetDetailStatueSpriteFromImageName(string srcString)
    {
        foreach (Sprite spriteObj in detailStatueSprites)
        {
            if (srcString == spriteObj.name)
            {
                return spriteObj;
            }
        }

        return null;
    }

    public Sprite GetBuddhaNameSpriteFromImageName(string srcString)
    {
        // "GetNewBuddha_name20" is first matched to the sprite named "GetNewBuddha_name08". Only
        // if that sprite is absent does it fall through to the exact-name search, which handles
        // every other name.
        if (srcString == "GetNewBuddha_name20")
        {
            foreach (Sprite spriteObj in budddhaNameSprites)
            {
                if (spriteObj != null && "GetNewBuddha_name08" == spriteObj.name)
                {
                    return spriteObj;
                }
            }
        }

        foreach (Sprite spriteObj in budddhaNameSprites)
        {
            if (spriteObj != null && srcString == spriteObj.name)
            {
                return spriteObj;
            }
        }

        return null;
    }
}
