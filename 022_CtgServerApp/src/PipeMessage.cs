using System;
using System.Collections.Generic;
using System.Text;

namespace CtgServerApp
{
  /// <summary>
  /// One message of the control pipe: an id, a status and an ordered list of (id, value) parameters.
  /// Wire text (the same for both ends): sub-messages separated by '|', fields by ';',
  /// "Id;Status;key=value;key=value", every field escaped with Uri.EscapeDataString.
  /// </summary>
  public class PipeMessage
  {
    public string Id { get; private set; }
    public string Status { get; private set; }
    public List<Tuple<string, string>> Parameters { get; private set; }

    public PipeMessage(string id, string status)
    {
      Id = id;
      Status = status;
      Parameters = new List<Tuple<string, string>>();
    }

    public void AddParameter(string id, string value)
    {
      Parameters.Add(Tuple.Create(id, value));
    }

    public string Serialize()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(Uri.EscapeDataString(Id)).Append(';').Append(Uri.EscapeDataString(Status ?? ""));
      foreach (var p in Parameters)
        sb.Append(';').Append(Uri.EscapeDataString(p.Item1)).Append('=').Append(Uri.EscapeDataString(p.Item2 ?? ""));
      return sb.ToString();
    }

    /// <summary>
    /// Splits a pipe message into its sub-messages. A field without '=' is skipped.
    /// </summary>
    public static List<PipeMessage> Parse(string message)
    {
      var msgs = new List<PipeMessage>();
      foreach (string part in message.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
      {
        string[] fields = part.Trim().Split(';');
        if (fields[0].Length == 0)
          continue;
        var msg = new PipeMessage(Uri.UnescapeDataString(fields[0]), fields.Length > 1 ? Uri.UnescapeDataString(fields[1]) : "");
        for (int i = 2; i < fields.Length; i++)
        {
          int eq = fields[i].IndexOf('=');
          if (eq <= 0)
            continue;
          msg.AddParameter(Uri.UnescapeDataString(fields[i].Substring(0, eq)), Uri.UnescapeDataString(fields[i].Substring(eq + 1)));
        }
        msgs.Add(msg);
      }
      return msgs;
    }
  }
}
