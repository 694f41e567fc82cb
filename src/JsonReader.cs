/*
 * Loads a JSON text asset from Resources and takes its first top-level entry as an array of rows.
 * Each row is serialized again and mapped to T with LitJson, then appended to tableList.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class JsonReader
{
    public static void LoadTable<T>(string filePath, List<T> tableList)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogError("filePath is empty string.");
            return;
        }

        var tableData = Resources.Load(filePath) as TextAsset;
        var jsonData = JsonMapper.ToObject(tableData.text);

        // Only the first entry is read, and any further entries in the file are ignored.
        var tableJson = jsonData[0];

        for (int i = 0; i < tableJson.Count; i++)
        {
            tableList.Add(JsonMapper.ToObject<T>(tableJson[i].ToJson()));
        }
    }
}
