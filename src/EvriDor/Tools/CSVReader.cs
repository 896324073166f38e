/*
 * Parses CSV text into a dictionary keyed by each row's first cell, with every row kept as an
 * array of cells. Lines are split on "\r\n" or "\n" and cells on ','. The second and third
 * non-empty lines are also returned through the ref arrays as variable names and types. The
 * getters read one cell by row key and column index.
 */
using System.Collections.Generic;
using UnityEngine;
using EvriDor;

namespace EvriDor.Tools
{
    public class CSVReader : WSingleton<CSVReader>
    {
        Dictionary<string, string[]> csvDictionary;

        private CSVReader()
        {}

        public Dictionary<string, string[]> LoadFile(string csvFile, ref string[] varNameArray, ref string[] varTypeArray)
        {
            // A new dictionary is created on every call, so earlier results are not changed.
            csvDictionary = new Dictionary<string, string[]>();
            string[] rowsStr = new string[] { "\r\n", "\n" };
            if (csvFile != null && !string.IsNullOrEmpty(csvFile))
            {
                // Blank lines are removed before indexing, so the name and type rows are the
                // second and third non-empty lines.
                string[] contents = csvFile.Split(rowsStr, System.StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < contents.Length; i++)
                {
                    if (contents[i] != null)
                    {
                        string[] rows = contents[i].Split(new char[] { ',' });
                        // Example: "ID,Hp\nid,hp\nstring,int\n1,30" gives names {id,hp}, types
                        // {string,int} and keys "ID", "id", "string" and "1".
                        if (i == 1)
                        {
                            varNameArray = rows;
                        }
                        else if (i == 2)
                        {
                            varTypeArray = rows;
                        }

                        // Every row is added, including the header, name and type rows. Two rows
                        // with the same first cell make Add throw.
                        csvDictionary.Add(rows[0], rows);
                    }
                }
            }
            else
            {
                Debug.Log("CSV file didn't founded!");
                // On null or empty input the ref arrays are left unchanged and null is returned.
                return null;
            }

            return csvDictionary;
        }

        public string GetString(Dictionary<string, string[]> dict, string iD, int column)
        {
            // A missing key or a column outside the row throws.
            return dict[iD][column];
        }

        public int GetInt(Dictionary<string, string[]> dict, string iD, int column)
        {
            int result;
            if (int.TryParse(dict[iD][column], out result))
            {
                return result;
            }
            // Text that does not parse returns -1, which looks the same as a stored -1.
            return -1;
        }

        public float GetFloat(Dictionary<string, string[]> dict, string iD, int column)
        {
            float result;
            if (float.TryParse(dict[iD][column], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            // Text that does not parse returns -1f, which looks the same as a stored -1.
            return -1f;
        }
    }
}
