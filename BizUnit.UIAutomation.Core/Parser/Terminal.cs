/*
 * Holds one token of a parsed path with its terminal type and position, all fixed at construction.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public class Terminal : ITerminal
    {
        #region private members
        private readonly TerminalType terminalType;
        /// <summary>
        /// For a StringLiteral this may hold escaped quotes (\'), which SingleCondition turns into
        /// plain quotes before comparing.
        /// </summary>
        private readonly string token;
        private readonly int position;
        #endregion private members

        #region ctor
        public Terminal(TerminalType terminalType, string token, int position)
        {
            this.terminalType = terminalType;
            this.token = token;
            this.position = position;
        }
        #endregion ctor

        #region ITerminal Members
        public TerminalType TerminalType
        {
            get { return this.terminalType; }
        }

        public string Token
        {
            get { return this.token; }
        }

        public int Position
        {
            get { return this.position; }
        }
        #endregion
    }
}
