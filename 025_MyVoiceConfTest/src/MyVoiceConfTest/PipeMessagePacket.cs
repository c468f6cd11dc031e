using System;
using System.Collections.Generic;
using System.Text;

namespace MyVoiceConfTest
{
    /// <summary>
    /// The links whose state is reported on the control pipes.
    /// </summary>
    public enum LinkStatusLink
    {
        ManikinChannel,
        ManikinLinkBoxChannel
    }

    public enum LinkStatusStatus
    {
        Online,
        Offline
    }

    /// <summary>
    /// One message on a control pipe. On the pipe a message is one line of Key=Value fields joined
    /// by ';', for example "Id=Setup;Mode=IA;Host=PC1;IP=10.0.0.5". A '\', ';' or '=' in a key or
    /// value is written with a '\' before it, a line break as "\n". Keys are matched ignoring case.
    /// Replies of the application: "Id=Ack;Value=&lt;command&gt;",
    /// "Id=Nack;Value=&lt;command&gt;;Reason=&lt;text&gt;", "Id=Error;Value=&lt;text&gt;",
    /// "Id=LinkStatus;Link=ManikinChannel;Status=Online", "Id=PlayFinished;Revision=0" and
    /// "Id=MicOpenStatus;Revision=0;Value=&lt;channel&gt;=True".
    /// </summary>
    public class PipeMessagePacket
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public string Id { get { return this["Id"]; } set { this["Id"] = value; } }
        public string Mode { get { return this["Mode"]; } set { this["Mode"] = value; } }
        public string Host { get { return this["Host"]; } set { this["Host"] = value; } }
        public string IP { get { return this["IP"]; } set { this["IP"] = value; } }
        public string Value { get { return this["Value"]; } set { this["Value"] = value; } }
        public string File { get { return this["File"]; } set { this["File"] = value; } }
        public string Revision { get { return this["Revision"]; } set { this["Revision"] = value; } }

        /// <summary>
        /// A field by key; null when the message has no such field. Setting null removes it.
        /// </summary>
        public string this[string key]
        {
            get
            {
                int i = IndexOf(key);
                return i < 0 ? null : fields[i].Value;
            }
            set
            {
                int i = IndexOf(key);
                if (value == null)
                {
                    if (i >= 0)
                        fields.RemoveAt(i);
                }
                else if (i >= 0)
                {
                    fields[i] = new KeyValuePair<string, string>(fields[i].Key, value);
                }
                else
                {
                    fields.Add(new KeyValuePair<string, string>(key, value));
                }
            }
        }

        private int IndexOf(string key)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (String.Equals(fields[i].Key, key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The message as one line, without the line end.
        /// </summary>
        public override string ToString()
        {
            StringBuilder line = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
            {
                if (line.Length > 0)
                    line.Append(';');
                Escape(line, field.Key);
                line.Append('=');
                Escape(line, field.Value);
            }
            return line.ToString();
        }

        private static void Escape(StringBuilder line, string text)
        {
            foreach (char c in text)
            {
                if (c == '\\' || c == ';' || c == '=')
                    line.Append('\\').Append(c);
                else if (c == '\n')
                    line.Append("\\n");
                else if (c != '\r')
                    line.Append(c);
            }
        }

        /// <summary>
        /// Reads one line. A field without '=' gets an empty value; empty fields are skipped.
        /// </summary>
        public static PipeMessagePacket Parse(string line)
        {
            PipeMessagePacket packet = new PipeMessagePacket();
            StringBuilder key = new StringBuilder();
            StringBuilder value = null;
            for (int i = 0; i <= line.Length; i++)
            {
                if (i == line.Length || line[i] == ';')
                {
                    if (key.Length > 0)
                        packet[key.ToString().Trim()] = value == null ? "" : value.ToString();
                    key.Length = 0;
                    value = null;
                    continue;
                }
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    i++;
                    c = line[i] == 'n' ? '\n' : line[i];
                }
                else if (c == '=' && value == null)
                {
                    value = new StringBuilder();
                    continue;
                }
                (value ?? key).Append(c);
            }
            return packet;
        }
    }
}
