/*
 * Parses an element path string into its ordered collection of path nodes.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public interface IPathParser
    {
        IPathNodeCollection Parse(string str);
    }
}
