/*
 * NUnit tests for the path parser, condition evaluation, parse error positions and the application
 * shutdown step. Path strings are parsed into node collections whose scope rules, names and
 * condition trees are checked. Conditions are evaluated against a dictionary-backed
 * PropertyContext. Malformed paths must throw a ParsingException carrying a character offset. The
 * shutdown step takes its XML configuration from Config and finds the process id in the Context
 * under a key derived from that configuration.
 */
namespace Acme.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using BizUnit;
    using BizUnit.UIAutomation;
    using BizUnit.UIAutomation.Core.Parser;
    using NUnit.Framework;

    [TestFixture]
    public class UIAutomationTests
    {
        [Test]
        public void PathParsesIntoNodesWithScopesNamesAndConditions()
        {
            IPathNodeCollection nodes = new PathParser().Parse("/Window[@Name='Calc']//Button[@AutomationId='b1' or @Name='One']/(list item)/*");

            // The leading slash gives RootContext, the double slash before Button gives
            // ChildContext, and each later single slash gives CurrentContext.
            Assert.That(nodes.Select(n => n.ScopeRule), Is.EqualTo(new[] { ScopeRule.RootContext, ScopeRule.ChildContext, ScopeRule.CurrentContext, ScopeRule.CurrentContext }));
            // Parentheses let a name contain a space and are not part of NodeName.
            Assert.That(nodes.Select(n => n.NodeName), Is.EqualTo(new[] { "Window", "Button", "list item", "*" }));
            Assert.That(nodes.Select(n => n.IsConditioned), Is.EqualTo(new[] { true, true, false, false }));
            ICombinedCondition either = (ICombinedCondition)nodes[1].Condition;
            ISingleCondition first = (ISingleCondition)either.Left;
            Assert.That(either.Operator, Is.EqualTo(LogicalOperator.Or));
            // Quotes are stripped from a quoted value, which is typed as StringLiteral.
            Assert.That(new object[] { first.Left.TerminalType, first.Left.Token, first.Operatior, first.Right.TerminalType, first.Right.Token },
                Is.EqualTo(new object[] { TerminalType.AttributeName, "AutomationId", ComparisonOperator.Equal, TerminalType.StringLiteral, "b1" }));
        }

        [Test]
        public void GroupsNestAndChainedOperatorsNestToTheRight()
        {
            ICombinedCondition condition = (ICombinedCondition)new PathParser().Parse("Pane[(@A='1' or @B!=x) AND @C=y or @D='z']")[0].Condition;

            // And is at the top although or binds it on both sides, so operators are not ranked.
            // The right side of each operator nests the rest of the chain, and uppercase AND is
            // accepted.
            Assert.That(condition.Operator, Is.EqualTo(LogicalOperator.And));
            Assert.That(((ICombinedCondition)condition.Left).Operator, Is.EqualTo(LogicalOperator.Or));
            ICombinedCondition rest = (ICombinedCondition)condition.Right;
            Assert.That(rest.Operator, Is.EqualTo(LogicalOperator.Or));
            // The unquoted y parses as an Identifier, not a StringLiteral.
            Assert.That(((ISingleCondition)rest.Left).Right.TerminalType, Is.EqualTo(TerminalType.Identifier));
        }

        /// <summary>
        /// The element's Name is One, so the or case must be true through its second operand. A
        /// property the element lacks is unequal to every literal. The enum ReadWrite is expected
        /// to equal the lowercase literal. A backslash escapes a quote inside a literal.
        /// </summary>
        [TestCase("@Name='One'", true)]
        [TestCase("@Name!='One'", false)]
        [TestCase("@Name='Two' or Count='3'", true)]
        [TestCase("@Name='One' and @Enabled=false", false)]
        [TestCase("@Missing!='x' and @Missing!='y'", true)]
        [TestCase("(@Name='Two' or @Missing='x') and @Enabled=true", false)]
        [TestCase("@Access='readwrite'", true)]
        [TestCase(@"@Text='it\'s'", true)]
        public void ConditionsAreEvaluatedAgainstTheElementsProperties(string condition, bool expected)
        {
            // Values deliberately differ in type (string, bool, int, enum) to exercise comparisons
            // across types.
            Dictionary<string, IComparable> element = new Dictionary<string, IComparable>
            {
                { "Name", "One" }, { "Enabled", true }, { "Count", 3 }, { "Access", FileAccess.ReadWrite }, { "Text", "it's" },
            };
            ICondition parsed = new PathParser().Parse("Button[" + condition + "]")[0].Condition;

            IComparable value;
            // The lookup returns null for an absent name, which is how a missing property is
            // modelled.
            Assert.That(parsed.Evaluate(new PropertyContext(name => element.TryGetValue(name, out value) ? value : null)), Is.EqualTo(expected));
        }

        [Test]
        public void APropertyTheElementLacksIsNullAtEveryLookup()
        {
            PropertyContext context = new PropertyContext(name => null);

            Assert.That(context.GetProperty("Missing"), Is.Null);
            // The repeated lookup checks that a missing property is still null when asked for
            // again.
            Assert.That(context.GetProperty("Missing"), Is.Null);
        }

        /// <summary>
        /// Positions are zero-based offsets: the ~ at 12, the ! at 12 with the error at the quote
        /// at 13, the ] at 7. For input that ends early the offset is its last character, 17 and 9.
        /// For xor it is the space at 18.
        /// </summary>
        [TestCase("Button[@Name='One' xor @Id='b']", 18)]
        [TestCase("Button[@Name~'One']", 12)]
        [TestCase("Button[@Name!'One']", 13)]
        [TestCase("Button[@Name='One'", 17)]
        [TestCase("(list item", 9)]
        [TestCase("Button[]", 7)]
        public void ParseErrorsAreReportedWithTheirPosition(string path, int position)
        {
            ParsingException exception = Assert.Throws<ParsingException>(() => new PathParser().Parse(path));

            Assert.That(exception.Position, Is.EqualTo(position));
        }

        [Test]
        public void ShutdownApplicationStepEndsTheProcessWhoseIdTheContextHolds()
        {
            // The sleep process stays alive long enough for the step to end it.
            Process application = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
            Context context = new Context();
            // The key is LogicalProcessId_ followed by the configured name app.
            context.Add("LogicalProcessId_app", application.Id);

            new ShutdownApplicationStep().Execute(Config("<TestStep><LogicalProcessId>app</LogicalProcessId></TestStep>"), context);

            // Returns true only if the process exited within ten seconds.
            Assert.That(application.WaitForExit(10000), Is.True);
        }

        [Test]
        public void ShutdownApplicationStepWithoutLogicalProcessIdFails()
        {
            // An empty LogicalProcessId element counts as missing.
            PropertyNullException exception = Assert.Throws<PropertyNullException>(
                () => new ShutdownApplicationStep().Execute(Config("<TestStep><LogicalProcessId /></TestStep>"), new Context()));

            Assert.That(exception.PropertyName, Is.EqualTo("LogicalProcessId"));
        }

        private static XmlNode Config(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }
    }
}
