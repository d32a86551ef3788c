// Stand-in for MSMQ's System.Messaging: a queue is a folder under one root (appSetting MsmqRoot,
// default <temp>/msmq), a message is a file in it. Every process on the machine shares the queues.
namespace System.Messaging
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Threading;

    public class MessageQueue
    {
        private static readonly object sequenceLock = new object();
        private static long lastTicks;
        private readonly string folder;

        public MessageQueue(string path)
        {
            this.folder = FolderOf(path);
        }

        public static bool Exists(string path)
        {
            return Directory.Exists(FolderOf(path));
        }

        public static MessageQueue Create(string path)
        {
            Directory.CreateDirectory(FolderOf(path));
            return new MessageQueue(path);
        }

        public void Purge()
        {
            foreach (string id in this.Ids())
                File.Delete(Path.Combine(this.folder, id + ".msg"));
        }

        /// <summary>
        /// Written under a temporary name and then renamed, so no reader sees half a message.
        /// </summary>
        public void Send(Message message)
        {
            string id;
            lock (sequenceLock)
            {
                lastTicks = Math.Max(lastTicks + 1, DateTime.UtcNow.Ticks);
                id = lastTicks.ToString("D19") + "-" + Guid.NewGuid().ToString("N");
            }
            this.CheckExists();
            string temporary = Path.Combine(this.folder, id + ".tmp");
            using (BinaryWriter writer = new BinaryWriter(File.Create(temporary)))
            {
                writer.Write(message.Label ?? string.Empty);
                message.BodyStream.Position = 0;
                message.BodyStream.CopyTo(writer.BaseStream);
            }
            File.Move(temporary, Path.Combine(this.folder, id + ".msg"));
        }

        public Message Receive(TimeSpan timeout)
        {
            return this.Wait(timeout, this.Take);
        }

        public Message Peek(TimeSpan timeout)
        {
            return this.Wait(timeout, this.Read);
        }

        public Message ReceiveById(string id)
        {
            Message message = this.Take(id);
            if (message == null)
                throw new MessageQueueException(MessageQueueErrorCode.MessageNotFound);
            return message;
        }

        /// <summary>
        /// Dynamic: each MoveNext looks at the queue as it is then.
        /// </summary>
        public MessageEnumerator GetMessageEnumerator2()
        {
            return new MessageEnumerator(this);
        }

        /// <summary>
        /// Nothing to release: each call opens the queue's files itself.
        /// </summary>
        public void Close()
        {
        }

        internal IEnumerable<string> Ids()
        {
            this.CheckExists();
            return Directory.GetFiles(this.folder, "*.msg").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id, StringComparer.Ordinal);
        }

        private void CheckExists()
        {
            if (!Directory.Exists(this.folder))
                throw new MessageQueueException(MessageQueueErrorCode.QueueNotFound);
        }

        /// <summary>
        /// Null when the message has gone meanwhile.
        /// </summary>
        internal Message Read(string id)
        {
            return ReadFile(Path.Combine(this.folder, id + ".msg"), id);
        }

        /// <summary>
        /// Claims the message by renaming it, so only one receiver gets it; null if another did.
        /// </summary>
        private Message Take(string id)
        {
            string claimed = Path.Combine(this.folder, id + "." + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.Move(Path.Combine(this.folder, id + ".msg"), claimed);
            }
            catch (IOException)
            {
                return null;
            }
            Message message = ReadFile(claimed, id);
            File.Delete(claimed);
            return message;
        }

        private Message Wait(TimeSpan timeout, Func<string, Message> get)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                foreach (string id in this.Ids())
                {
                    Message message = get(id);
                    if (message != null)
                        return message;
                }
                if (DateTime.UtcNow >= deadline)
                    throw new MessageQueueException(MessageQueueErrorCode.IOTimeout);
                Thread.Sleep(20);
            }
        }

        private static Message ReadFile(string file, string id)
        {
            byte[] content;
            try
            {
                content = File.ReadAllBytes(file);
            }
            catch (IOException)
            {
                return null;
            }
            BinaryReader reader = new BinaryReader(new MemoryStream(content));
            Message message = new Message { Id = id, Label = reader.ReadString() };
            message.BodyStream = new MemoryStream(content, (int)reader.BaseStream.Position, content.Length - (int)reader.BaseStream.Position);
            return message;
        }

        /// <summary>
        /// ".\private$\name", "name@machine" and "name" all name the local queue "name".
        /// </summary>
        private static string FolderOf(string path)
        {
            string name = path.Split('@')[0];
            name = name.Substring(name.LastIndexOfAny(new[] { '\\', '/' }) + 1).ToLowerInvariant();
            string root = ConfigurationManager.AppSettings["MsmqRoot"] ?? Path.Combine(Path.GetTempPath(), "msmq");
            return Path.Combine(root, name);
        }
    }

    public class MessageEnumerator
    {
        private readonly MessageQueue queue;
        private string last = string.Empty;

        internal MessageEnumerator(MessageQueue queue)
        {
            this.queue = queue;
        }

        /// <summary>
        /// Null when the message was received by someone else after MoveNext found it.
        /// </summary>
        public Message Current { get; private set; }

        public bool MoveNext()
        {
            string next = this.queue.Ids().FirstOrDefault(id => string.CompareOrdinal(id, this.last) > 0);
            if (next == null)
                return false;
            this.last = next;
            this.Current = this.queue.Read(next);
            return true;
        }

        /// <summary>
        /// Nothing to release: MoveNext reads the queue's folder anew each time.
        /// </summary>
        public void Close()
        {
        }
    }
}
