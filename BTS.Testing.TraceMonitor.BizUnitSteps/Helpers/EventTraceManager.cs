using System;
using BizUnit;
using System.Messaging;
using System.Text.RegularExpressions;

namespace BTS.Testing.TraceMonitor.BizUnitSteps.Helpers
{
    /// <summary>
    /// Queue polling helpers for the poll steps. The label is matched first, ignoring case; the
    /// body is tried only when the label misses and includeBodyCompare is set.
    /// </summary>
    public class EventTraceManager
    {
        #region Public Methods

        // This method polls for an event; searching for the next available with the listed regular expression
        public static bool PeekForNextEvent(string regEx, bool includeBodyCompare, int timeoutSeconds, bool deleteAfterFound, string queuePath)
        {
            bool found = false;
            try
            {
                // Peek waits up to timeoutSeconds for a message at the head of the queue and
                // throws IOTimeout if none arrives, handled in the catch below.
                MessageQueue queue = new MessageQueue(queuePath);

                // Default timeout is TimeoutSeconds
                Message message = queue.Peek(new TimeSpan(0, 0, timeoutSeconds));

                if (message != null)
                {
                    // Use a regular expression against the label of the trace message
                    if (Regex.IsMatch(message.Label, regEx, RegexOptions.IgnoreCase))
                    {
                        Console.WriteLine(string.Format("Matching label: {0}", message.Label));
                        found = true;
                    }
                    
                    // By default we don't compare the body, unless we specifiy this in the test harness
                    // only do this is we haven't already found a match in the label
                    if (!found && includeBodyCompare)
                    {
                        // Force the formatter to be the same at the sender's formatter - which is what we have specified
                        message.Formatter = new ActiveXMessageFormatter();
                        // A body that does not come out as a string gives null here and is never
                        // matched.
                        string msgBody = message.Body as string;
                        if (msgBody != null)
                        {
                            // Multiline lets ^ and $ match at each line break, so "^Error" matches
                            // a line starting with Error anywhere in the body.
                            if (Regex.IsMatch(msgBody, regEx, (RegexOptions.IgnoreCase | RegexOptions.Multiline)))
                            {
                                Console.WriteLine(string.Format("Matching body: {0}", message.Label));
                                found = true;
                                
                            }
                        }

                    }

                    // ReceiveById takes the matched message off the queue; without
                    // deleteAfterFound it stays, and a later poll can match it again.
                    if (found && deleteAfterFound)
                        queue.ReceiveById(message.Id);
                }

                return found;
            }
            catch (MessageQueueException ex)
            {
                // A timeout means nothing arrived and is reported as not found; any other queue
                // error propagates.
                if (ex.MessageQueueErrorCode == MessageQueueErrorCode.IOTimeout)
                    return false;
                else
                    throw;
            }
        }

        // This method polls for an event; searching for the any event with the listed regular expression
        public static bool PeekForAnyEvent(string regEx, bool includeBodyCompare, int timeoutSeconds, bool deleteAfterFound, string queuePath)
        {
            // The deadline is fixed once, e.g. timeoutSeconds 30 gives now plus 30 s. It is
            // checked only after a full pass, so a long queue can run past it.
            bool found = false;
            //Begin the polling timer
            DateTime deadline = System.DateTime.Now.AddSeconds(timeoutSeconds);
            MessageQueue queue = new MessageQueue(queuePath);

            // GetMessageEnumerator2 returns a dynamic enumerator, so later passes of the outer
            // loop can reach messages added after the first pass.
            MessageEnumerator enumerator = queue.GetMessageEnumerator2();

            while (true)
            {
                while (enumerator.MoveNext())
                {
                    Message message = enumerator.Current;

                    if (message != null)
                    {
                        // Each run - if we are looking at a new message - do the regex match for the test label
                        if (Regex.IsMatch(message.Label, regEx, RegexOptions.IgnoreCase))
                        {
                            Console.WriteLine(string.Format("Matching label: {0}", message.Label));
                            found = true;
                        }

                        // By default we don't compare the body, unless we specifiy this in the test harness
                        // only do this is we haven't already found a match in the label
                        if (!found && includeBodyCompare)
                        {
                            // Force the formatter to be the same at the sender's formatter - which is what we have specified
                            message.Formatter = new ActiveXMessageFormatter();
                            string msgBody = message.Body as string;
                            if (msgBody != null)
                            {
                                // try to match
                                if (Regex.IsMatch(msgBody, regEx, (RegexOptions.IgnoreCase | RegexOptions.Multiline)))
                                {
                                    Console.WriteLine(string.Format("Matching Body: {0}", message.Label));
                                    found = true;
                                }
                            }
                        }

                        // By default we wont remove the event from the queue
                        if (found && deleteAfterFound)
                            queue.ReceiveById(message.Id);
                    }

                    if (found)
                        break;
                }

                if (found || (DateTime.Now > deadline))
                {
                    break;
                }
            }
            enumerator.Close();
            queue.Close();
            return found;
        }

        #endregion
    }
}
