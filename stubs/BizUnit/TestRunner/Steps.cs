// Stand-in for BizUnit's own steps that the scenario files use.
namespace BizUnit
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;

    /// <summary>
    /// Copies the file at SourcePath to CreationPath.
    /// </summary>
    public class FileCreateStep : ITestStep
    {
        public void Execute(XmlNode testConfig, Context context)
        {
            string source = context.ReadConfigAsString(testConfig, "SourcePath");
            string creation = context.ReadConfigAsString(testConfig, "CreationPath");
            File.Copy(source, creation, true);
            Console.WriteLine("Created {0}", Path.GetFullPath(creation));
        }
    }

    /// <summary>
    /// Posts the content of the file at SourcePath to DestinationUrl; an error status fails the step.
    /// </summary>
    public class HttpPostStep : ITestStep
    {
        public void Execute(XmlNode testConfig, Context context)
        {
            string source = context.ReadConfigAsString(testConfig, "SourcePath");
            string url = context.ReadConfigAsString(testConfig, "DestinationUrl");
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                client.UploadData(url, "POST", File.ReadAllBytes(source));
            }
            Console.WriteLine("Posted {0} to {1}", source, url);
        }
    }
}
