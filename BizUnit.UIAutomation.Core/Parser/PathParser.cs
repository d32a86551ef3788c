/*
 * Parses an element path with a hand-written recursive-descent reader over a single character
 * cursor. Parse resets the cursor and node list held in fields, so an instance handles one Parse
 * at a time, then reads nodes until the text runs out. Each node is an optional '/' or '//' scope,
 * a name (an identifier, '*', or any text in parentheses), and an optional bracketed condition.
 * Conditions are comparisons joined by and/or, grouped with parentheses and nested to the right.
 * For example, "/Win//(Save As)[@Name='x']" gives a root-scoped Win and a child-scoped "Save As"
 * node with a condition.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    using System;
    using System.Text;


    public class PathParser : IPathParser
    {
        #region private members
        /// <summary>
        /// Every helper advances this one cursor, so the order of the calls is the order of the
        /// grammar.
        /// </summary>
        private TextReader textReader;
        private PathNodeList nodeList;
        #endregion private members

        public IPathNodeCollection Parse(string str)
        {
            // Empty text is refused with ArgumentNullException, just as null is.
            if (string.IsNullOrEmpty(str))
                throw new ArgumentNullException("str");

            nodeList = new PathNodeList();
            textReader = new TextReader(str);
            CreatePathList();
            return nodeList;
        }

        /// <summary>
        /// At least one node is always produced. Trailing whitespace ends the loop because it is
        /// skipped before each Peek.
        /// </summary>
        private void CreatePathList()
        {
            //first call is to get rid of the preceding whitespace
            SkipWhitespace();

            //this first token has to be a path;
            IPathNode node = GetPathNode();
            nodeList.AddNode(node);
            SkipWhitespace();

            //There may be many more paths
            while (textReader.Peek().HasValue)
            {
                // Each pass consumes at least one character or throws, because a scope or a name
                // always reads something, so the loop ends.
                nodeList.AddNode(GetPathNode());
                SkipWhitespace();
            }

        }


        /// <summary>
        /// Reads the scope, then the name, then an optional condition. The name is null when the
        /// text ends right after the scope, as with the trailing '/' in "/a/", which gives a third
        /// node with no name.
        /// </summary>
        private IPathNode GetPathNode()
        {
            ScopeRule scopeRule = GetScopeRule();

            string nodeName = null;

            SkipWhitespace();
            if (textReader.Peek().HasValue)
            {
                nodeName = GetNodeName();
            }

            SkipWhitespace();
            // Whitespace before '[' has already been skipped, so "/a [@b='c']" parses the same as
            // "/a[@b='c']".
            if (textReader.Peek() == '[')
            {
                textReader.Get();
                SkipWhitespace();
                var condition = GetCondition();
                SkipWhitespace();

                // The closing ']' is consumed here with Get; when a different character is found,
                // Current holds it for the error message.
                if (textReader.Get() != ']')
                    throw new ParsingException("]", textReader.Current.ToString(), textReader.Position);

                return new PathNode(scopeRule, nodeName, condition);
            }
            else
            {
                return new PathNode(scopeRule, nodeName);
            }
        }

        /// <summary>
        /// Either a parenthesised condition or a comparison, each optionally followed by and/or and
        /// another whole condition. There is no precedence; the operators nest to the right, so
        /// "a='1' and b='2' or c='3'" becomes a='1' And (b='2' Or c='3').
        /// </summary>
        private ICondition GetCondition()
        {
            char? ch = textReader.Peek();
            CheckEol(ch, "condition");
            ICondition condition;

            if (ch == '(')
            {
                textReader.Get();
                SkipWhitespace();
                // The recursion handles nested groups such as "((a=b))".
                condition = GetCondition();
                SkipWhitespace();

                if (textReader.Get() != ')')
                {
                    throw new ParsingException(")", textReader.Current.ToString(), textReader.Position);
                }

                SkipWhitespace();
                // After a group, anything other than ')' or ']' must be a logical operator. "(a=b)
                // c=d" fails in GetLogicalOperator on the word "c", and end of text fails there
                // too, on an empty word.
                if (textReader.Peek() != ')' && (textReader.Peek() != ']'))
                {
                    LogicalOperator op = GetLogicalOperator();
                    SkipWhitespace();
                    // The right operand is a whole condition, which gives the right-nested
                    // chaining.
                    condition = new CombinedCondition(condition, op, GetCondition());
                }
            }
            else if (ch.HasValue)
            {
                // The position of the last consumed character, taken before the token starts. In
                // "a[@b='c']" this is 1, the index of '['.
                int pos = textReader.Position;
                ITerminal left;
                // '@' marks an attribute name. Without it the left side is a plain identifier, as
                // in "Name='x'".
                if (ch == '@')
                {
                    //attribute token
                    textReader.Get();
                    left = new Terminal(TerminalType.AttributeName, GetIdentifier(), pos);
                }
                else
                {
                    //Must be an identifier token
                    left = new Terminal(TerminalType.Identifier, GetIdentifier(), pos);
                }
                SkipWhitespace();
                // Whitespace is allowed around the operator but not inside '!='.
                ComparisonOperator compOp = GetOperator();
                SkipWhitespace();

                condition = new SingleCondition(left, compOp, GetTargetValue());
                SkipWhitespace();
                // A comparison ends at ')' or ']'. End of text also reaches the word check below,
                // reads an empty token, and fails.
                if (textReader.Peek() != ')' && textReader.Peek() != ']')
                {
                    int pos1 = textReader.Position;
                    // Reads letters only and lower-cases them, so "AND" and "Or" are accepted,
                    // while "&&" reads an empty word and fails.
                    string token = GetLetterToken();
                    LogicalOperator lop;
                    if (token == "and")
                    {
                        lop = LogicalOperator.And;
                    }
                    else if (token == "or")
                    {
                        lop = LogicalOperator.Or;
                    }
                    else
                    {
                        throw new ParsingException("),] or LogicalOperator", token, pos1);
                    }

                    SkipWhitespace();
                    condition = new CombinedCondition(condition, lop, GetCondition());
                }
            }
            else
            {
                throw new ParsingException("@", ch.ToString(), textReader.Position);
            }

            return condition;
        }


        /// <summary>
        /// Only '=' and '!=' exist. "==" passes here, but its second '=' then fails as the start of
        /// the value.
        /// </summary>
        private ComparisonOperator GetOperator()
        {
            char ch = textReader.Get();
            if (ch == '=')
            {
                return ComparisonOperator.Equal;
            }
            else if (ch == '!')
            {
                // The '=' must follow '!' directly, so "! =" fails.
                ch = textReader.Get();
                if (ch == '=')
                {
                    return ComparisonOperator.NotEqual;
                }
                else
                {
                    throw new ParsingException("=", ch.ToString(), textReader.Position);
                }
            }
            else
            {
                throw new ParsingException("Operator", ch.ToString(), textReader.Position);
            }
        }


        /// <summary>
        /// Performs the same letter scan as GetLetterToken but throws the error itself. It is used
        /// after a parenthesised group, and pos marks the position before the word for the error.
        /// </summary>
        private LogicalOperator GetLogicalOperator()
        {
            int pos = textReader.Position;
            var b = new StringBuilder(3);

            //Get all the string chars
            char? ch = textReader.Peek();
            while (ch.HasValue && char.IsLetter(ch.Value))
            {
                b.Append(ch.Value);
                textReader.Get();

                //move to the next char
                ch = textReader.Peek();
            }

            string str = b.ToString().ToLowerInvariant();

            if (str == "and")
            {
                return LogicalOperator.And;
            }
            else if (str == "or")
            {
                return LogicalOperator.Or;
            }
            else
            {
                throw new ParsingException("LogicalOperator", str, pos);
            }
        }

        /// <summary>
        /// Used after a comparison. The caller checks the word, so its error can list ')' and ']'
        /// as well as an operator.
        /// </summary>
        private string GetLetterToken()
        {
            var b = new StringBuilder(3);

            //Get all the string chars
            char? ch = textReader.Peek();
            while (ch.HasValue && char.IsLetter(ch.Value))
            {
                b.Append(ch.Value);
                textReader.Get();

                //move to the next char
                ch = textReader.Peek();
            }

            return b.ToString().ToLowerInvariant();
        }

        private ITerminal GetTargetValue()
        {
            char? ch = textReader.Peek();
            if (ch == '\'')
            {
                return GetStringLiteral();
            }
            else
            {
                int pos = textReader.Position;
                string id = GetIdentifier();
                return new Terminal(TerminalType.Identifier, id, pos);
            }
        }

        /// <summary>
        /// Reads up to the first quote that no backslash precedes. Escapes stay in the token:
        /// 'it\'s' yields it\'s with the backslash kept. A backslash right before the final quote
        /// also escapes it, so 'a\' does not close there.
        /// </summary>
        private ITerminal GetStringLiteral()
        {
            int pos = textReader.Position;
            //Get '
            textReader.Get();
            var b = new StringBuilder();
            char? last = null;
            char? current = textReader.Peek();

            while ((current != null) && ((current != '\'') || (current == '\'' && last == '\\')))
            {
                last = current;
                b.Append(current);
                textReader.Get();
                current = textReader.Peek();
            }

            //get closing '
            char ch = textReader.Get();
            if (ch != '\'')
            {
                throw new ParsingException('\''.ToString(), ch.ToString(), textReader.Position);
            }

            // pos is the position before the opening quote, not the position of the first
            // character inside it.
            return new Terminal(TerminalType.StringLiteral, b.ToString(), pos);
        }

        /// <summary>
        /// An identifier starts with a letter or underscore and continues with letters, digits or
        /// underscores. char.IsLetter also accepts non-Latin letters. "Button1" passes, while
        /// "1Button" throws.
        /// </summary>
        private string GetIdentifier()
        {
            var b = new StringBuilder();

            //First char must be a letter or a underscore
            char ch = textReader.Get();
            if (char.IsLetter(ch) || ch == '_')
            {
                b.Append(ch);
                char? ch1 = textReader.Peek();
                while ((ch1 != null) && (char.IsLetterOrDigit(ch1.Value) || ch1 == '_'))
                {
                    b.Append(ch1.Value);
                    textReader.Get();
                    ch1 = textReader.Peek();
                }
            }
            else
            {
                throw new ParsingException("node name", ch.ToString(), textReader.Position);
            }

            return b.ToString();
        }


        /// <summary>
        /// Get name of the node
        /// <para>any given string *, any character inbetween brackets - (nodename)</para>
        /// </summary>
        private string GetNodeName()
        {
            char? peekChar = textReader.Peek();
            if (peekChar == '(')
            {
                // The parenthesised form allows spaces and symbols, as in "(Save As...)". It has
                // no escape, so such a name cannot contain ')'.
                textReader.Get();
                var id = new StringBuilder();
                char? ch = textReader.Peek();
                while (ch.HasValue && ch != ')')
                {
                    id.Append(ch.Value);
                    textReader.Get();

                    //move to the next char
                    ch = textReader.Peek();
                }

                ch = textReader.Peek();
                if (!ch.HasValue)
                {
                    throw new ParsingException(")", "End of line", textReader.Position);
                }
                
                textReader.Get();
                return id.ToString();
            }
            else if (peekChar == '*')
            {
                // '*' is kept as the literal name "*"; no other wildcard syntax is parsed.
                textReader.Get();
                return "*";
            }
            else
            {
                return GetIdentifier();
            }
        }

        /// <summary>
        /// '//' gives ChildContext. A single '/' gives RootContext for the first node and
        /// CurrentContext after it, and no slash gives CurrentContext. For example, "/a//b/c"
        /// yields a root-scoped a, a child-scoped b and a current-scoped c.
        /// </summary>
        private ScopeRule GetScopeRule()
        {
            char? ch = textReader.Peek();
            if (ch == '/')
            {
                textReader.Get();
                ch = textReader.Peek();
                if (ch == '/')
                {
                    textReader.Get();
                    return ScopeRule.ChildContext;
                }
                else
                {
                    //First path node should be always RootContext scoped 
                    if (nodeList.Count == 0)
                    {
                        return ScopeRule.RootContext;
                    }
                    else
                    {
                        return ScopeRule.CurrentContext;
                    }
                }
            }
            else
            {
                return ScopeRule.CurrentContext;
            }
        }

        /// <summary>
        /// Uses char.IsWhiteSpace, so tabs and line breaks are skipped as well as spaces.
        /// </summary>
        private void SkipWhitespace()
        {
            while (textReader.Peek() != null && char.IsWhiteSpace(textReader.Peek().Value))
            {
                textReader.Get();
            }
        }

        /// <summary>
        /// Peek returns null at the end of text, which becomes a ParsingException naming what was
        /// expected.
        /// </summary>
        private void CheckEol(char? ch, string expected)
        {
            if (!ch.HasValue)
                throw new ParsingException(expected, "end", textReader.Position);
        }
    }
}
