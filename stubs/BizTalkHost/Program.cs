// Stand-in for a BizTalk host: a FILE receive location (each file in a folder is taken and deleted)
// and an HTTP one (a post, answered 202). Each message activates every orchestration of the configured
// assembly whose activating receive takes its type; a message that none takes is set aside.
namespace BizTalkHost
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using System.Xml;
    using Microsoft.BizTalk.XLANGs.BTXEngine;
    using Microsoft.XLANGs.Core;

    public class Program
    {
        private static readonly object gate = new object();
        private static Assembly orchestrations;
        private static string suspendedFolder;

        public static void Main(string[] args)
        {
            orchestrations = Assembly.Load(ConfigurationManager.AppSettings["OrchestrationAssembly"]);
            string receiveFolder = Setting("ReceiveFolder");
            suspendedFolder = Setting("SuspendedFolder");
            Directory.CreateDirectory(receiveFolder);
            Directory.CreateDirectory(suspendedFolder);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["HttpReceiveUrl"]);
            listener.Start();
            new Thread(() => ReceiveHttp(listener)) { IsBackground = true }.Start();
            Console.WriteLine("Host for {0}: receiving files from {1} and posts on {2}", orchestrations.GetName().Name, receiveFolder, listener.Prefixes.First());
            while (true)
            {
                foreach (string file in Directory.GetFiles(receiveFolder))
                {
                    string body;
                    try
                    {
                        body = File.ReadAllText(file);
                        // The file is deleted before the message is processed, whereas the BizTalk
                        // FILE adapter deletes it only after the message is persisted.
                        File.Delete(file);
                    }
                    catch (IOException)
                    {
                        continue;
                    }
                    Process(file, body);
                }
                Thread.Sleep(250);
            }
        }

        private static string Setting(string key)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[key]));
        }

        private static void ReceiveHttp(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding).ReadToEnd();
                context.Response.StatusCode = 202;
                context.Response.Close();
                Process(context.Request.Url.ToString(), body);
            }
        }

        private static void Process(string source, string body)
        {
            // Messages from both receive paths are processed one at a time, unlike BizTalk, which
            // runs orchestration instances concurrently.
            lock (gate)
            {
                Envelope envelope;
                try
                {
                    envelope = new Envelope(body);
                }
                catch (XmlException exception)
                {
                    Suspend(source, body, exception.Message);
                    return;
                }
                Type[] services = BTXService.Subscribers(orchestrations, envelope.MessageType).ToArray();
                if (services.Length == 0)
                    Suspend(source, body, "no orchestration takes " + envelope.MessageType);
                foreach (Type service in services)
                {
                    Console.WriteLine("{0}: started {1}", source, service.FullName);
                    try
                    {
                        BTXService.Activate(service, envelope);
                        Console.WriteLine("{0}: {1} completed", source, service.FullName);
                    }
                    catch (Exception exception)
                    {
                        // A failing orchestration is only logged here, unlike BizTalk, which
                        // suspends the instance so it can be resumed.
                        Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
                        Console.WriteLine("{0}: {1} ended in {2}: {3}", source, service.FullName, cause.GetType().FullName, cause.Message);
                    }
                }
            }
        }

        private static void Suspend(string source, string body, string reason)
        {
            string file = Path.Combine(suspendedFolder, DateTime.UtcNow.Ticks + ".xml");
            File.WriteAllText(file, body);
            Console.WriteLine("{0}: suspended as {1}: {2}", source, file, reason);
        }
    }
}
