/*
 * One row of the sample CSV: a name, an integer level and a float.
 */
using UnityEngine;

public class SampleCsvData
{
	public string name;
    public int level;
    public float fast;

    public SampleCsvData()
    {
    }
}
