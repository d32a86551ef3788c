// Stand-in for MSMQ's System.Messaging: the message, its formatter and the queue errors.
namespace System.Messaging
{
    using System.IO;
    using System.Text;

    public class Message
    {
        /// <summary>
        /// Formatter stays null here, so Body throws; System.Messaging's Message defaults to an
        /// XmlMessageFormatter.
        /// </summary>
        public Message()
        {
        }

        public Message(object body, IMessageFormatter formatter)
        {
            this.Formatter = formatter;
            this.Body = body;
        }

        public string Id { get; internal set; }

        public string Label { get; set; }

        public Stream BodyStream { get; set; } = new MemoryStream();

        public IMessageFormatter Formatter { get; set; }

        public object Body
        {
            get { return this.Formatter.Read(this); }
            set { this.Formatter.Write(this, value); }
        }
    }

    public interface IMessageFormatter
    {
        object Read(Message message);
        void Write(Message message, object obj);
    }

    /// <summary>
    /// Strings, as UTF-16 text.
    /// </summary>
    public class ActiveXMessageFormatter : IMessageFormatter
    {
        public object Read(Message message)
        {
            MemoryStream body = new MemoryStream();
            message.BodyStream.Position = 0;
            message.BodyStream.CopyTo(body);
            return Encoding.Unicode.GetString(body.ToArray());
        }

        public void Write(Message message, object obj)
        {
            // Only strings pass the cast; the real formatter also takes primitives and other
            // types.
            message.BodyStream = new MemoryStream(Encoding.Unicode.GetBytes((string)obj));
        }
    }

    public enum MessageQueueErrorCode
    {
        IOTimeout,
        QueueNotFound,
        MessageNotFound
    }

    public class MessageQueueException : Exception
    {
        public MessageQueueException(MessageQueueErrorCode code) : base("Message queue error: " + code)
        {
            this.MessageQueueErrorCode = code;
        }

        public MessageQueueErrorCode MessageQueueErrorCode { get; private set; }
    }
}
