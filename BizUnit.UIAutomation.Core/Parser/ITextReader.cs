/*
 * The parser's character cursor: Get consumes a character, Peek looks ahead and gives null at the
 * end, and Current repeats the last character read.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    internal interface ITextReader
    {
        char Get();
        char? Peek();
        char Current { get; }        
        int Position { get; }
    }
}
