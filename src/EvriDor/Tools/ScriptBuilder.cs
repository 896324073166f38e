/*
 * Builds C# source text line by line with indentation. WriteCurlyBrackets writes an opening brace
 * and one indent level; its closing brace is written by ToString at the end of the text.
 */
using System.Text;

namespace EvriDor.Tools
{
    public class ScriptBuilder
    {
        private StringBuilder text = new StringBuilder();
        private int openBrackets;

        public int Indent { get; set; }

        public void WriteLine(string line)
        {
            text.Append(new string('\t', Indent)).Append(line).Append('\n');
        }

        public void WriteCurlyBrackets()
        {
            WriteLine("{");
            openBrackets++;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder(text.ToString());
            // Each open bracket is closed at the indent of the line that opened it.
            for (int i = openBrackets - 1; i >= 0; i--)
            {
                result.Append(new string('\t', i)).Append("}\n");
            }
            return result.ToString();
        }
    }
}
