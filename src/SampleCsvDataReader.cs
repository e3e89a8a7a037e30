/*
 * Loads the sample CSV into a list on Init and finds rows by level. Init must run first; until
 * then GetData searches an empty list and returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Casual;

public class SampleCsvDataReader : SingletonBehaviour<SampleCsvDataReader>
{
	public const string DATA_FILE_PATH = "Csv/sample_csv_data";

	private List<SampleCsvData> dataList = new List<SampleCsvData>();
	
    public void Init()
    {
        dataList = LoadData();
    }

    /// <summary>
    /// Returns the first row whose level matches, or null when none does, so duplicate levels after
    /// the first are never returned.
    /// </summary>
    public SampleCsvData GetData(int level)
    {
        SampleCsvData dataObj = null;

        foreach (SampleCsvData curData in dataList)
        {
            if (level == curData.level)
            {
                dataObj = curData;
                break;
            }
        }
        return dataObj;
    }

    /// <summary>
    /// Columns are name, level and fast. A bad row stops parsing and is logged with its 1-based row
    /// number, and the earlier rows are kept.
    /// </summary>
    private List<SampleCsvData> LoadData()
    {
        List<SampleCsvData> dataList = new List<SampleCsvData>();
		int tmpLine = 0;

		string tmpLineStr = string.Empty;
		try{
			List<List<string>> tmpLineList = CSVReader.ReadCsv(DATA_FILE_PATH);
			foreach(List<string> cur in tmpLineList){
				int columnIndex = 0;
				tmpLine ++;
				tmpLineStr = string.Join(",",cur.ToArray());

            	SampleCsvData sampleData = new SampleCsvData();

				sampleData.name = cur[columnIndex++];
				sampleData.level = int.Parse(cur[columnIndex++]);
				// The file writes decimals with a dot whatever the device's locale.
				sampleData.fast = float.Parse(cur[columnIndex++], CultureInfo.InvariantCulture);

				dataList.Add(sampleData);
			}
		}catch(Exception ex){
			Debug.LogError("loadData:line=[" + tmpLine + "], lineStr=[" + tmpLineStr + "], stackTrace=[" + ex.StackTrace + "]");
		}

        return dataList;
    }
}
