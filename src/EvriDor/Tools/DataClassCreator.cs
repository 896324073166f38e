/*
 * Writes a C# source file that declares a class named after the CSV file, derived from GameData,
 * with one public auto-property for each column.
 */
using System.IO;
using UnityEngine;

namespace EvriDor.Tools {
    public class DataClassCreator
    {
        public static void CreateClass(string folderPath, string csvFileName, string[] varNames, string[] varTypes)
        {
            ScriptBuilder builder = new ScriptBuilder();

            builder.WriteLine("public class " + csvFileName + " : GameData");
            builder.WriteCurlyBrackets();
            builder.Indent++;
            for (int i = 0; i < varNames.Length; i++)
            {
                // Columns typed "NOTVAR" are skipped. With names {id,hp} and types {int,NOTVAR},
                // only "public int id { get; set; }" is written. varTypes must be at least as long
                // as varNames.
                if (varTypes[i] != "NOTVAR")
                    builder.WriteLine("public " + varTypes[i] + " " + varNames[i] + " { get; set; }");
            }
            string finalData = builder.ToString();

            // folderPath is joined directly to the file name, so it must end with a separator. Any
            // existing file of that name is overwritten.
            File.WriteAllText(folderPath + csvFileName + ".cs", finalData);
        }
    }
}
