/*
 * A forward-only cursor over the path text. Position starts at -1 and holds the index of the last
 * character Get returned. Peek looks at the next character and gives null at the end.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    internal class TextReader : ITextReader
    {
        #region private members
        private readonly string str;
        private char current;
        private int pos = -1;
        #endregion private members

        public TextReader (string str)
        {
            this.str = str;
        }

        public char Get()
        {
            // Reading past the end throws IndexOutOfRangeException, so callers Peek first wherever
            // the input may end. On "ab", the first Get returns 'a' and sets Position to 0.
            return current = str[pos = pos + 1];
        }

        public char? Peek()
        {
            return (pos + 1 < str.Length) ? str[pos + 1] : new char?();
        }

        public char Current
        {
            get { return current; }
        }

        public int Position
        {
            get { return pos; }
        }
    }
}
