/*
 * Reads the settings text asset once, on the first lookup, into a dictionary of key to value;
 * GetInt parses the text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Act
{
    /// <summary>
    /// The settings in Resources/ActData.txt, one "key,value" a line.
    /// </summary>
    public static class ActData
    {
        static Dictionary<string, string> data;

        public static int GetInt(string key)
        {
            return int.Parse(GetString(key));
        }

        public static string GetString(string key)
        {
            if (data == null)
            {
                data = new Dictionary<string, string>();
                foreach (string line in Resources.Load<TextAsset>("ActData").text.Split('\n'))
                {
                    // A line without exactly one comma is skipped, and a repeated key keeps its
                    // last value.
                    string[] pair = line.Trim().Split(',');
                    if (pair.Length == 2)
                    {
                        data[pair[0]] = pair[1];
                    }
                }
            }
            // A missing key throws KeyNotFoundException.
            return data[key];
        }
    }
}
