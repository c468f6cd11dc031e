/*
 * Drives a CtgSender that produces FHR and UA values, and publishes a stream port through
 * CtgServerPublisher. It also listens on the named pipe "CtgControlPipe" for control messages. A
 * "Sync" message applies each of its parameters through UnifiedParameterChanged and then replies
 * with an Ack that carries the current settings. A "Shutdown" message is acknowledged and then
 * raises ShutdownEvent. The session timestamp parameter advances the sender in 100-unit ticks, and
 * a timestamp of zero resets it. FHR, UA, Timestamp and Log raise PropertyChanged for the window's
 * bindings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Input;
using System.Globalization;

using CtgStreaming;

namespace CtgServerApp
{
  class CtgServer : PropertyChangedBase, IDisposable
  {
    /// <summary>
    /// The source of the curve values; its CurveGenerator holds every setting that the pipe reads
    /// and writes.
    /// </summary>
    CtgSender sender;
    CtgStreaming.CtgServerPublisher publisher = new CtgStreaming.CtgServerPublisher();

    public CtgServer()
    {
      sender = new CtgSender();
      sender.FhrUpdated += FhrUpdated;
      sender.UaUpdated += UaUpdated;
      sender.LogEvent += OnSenderLogEvent;
      // The same 100-unit step that the TimeStamp handler uses between ticks.
      sender.dt = 100;
      this.sender.CurveGenerator.Trace += Trace;

      // Publishes port 15030 until a StreamPort parameter replaces it.
      publisher.StreamPort = "15030";
      publisher.Publish();

      // Attached last, so no pipe message is handled before the sender and the publisher are set
      // up.
      ctgControlPipe.MessageReceived += this.MessageReceived;
    }

    NamedPipeServer ctgControlPipe = new NamedPipeServer("CtgControlPipe", "CtgPipeThread");

    /// <summary>
    /// A single pipe string can hold several messages, and they are handled in order.
    /// </summary>
    void MessageReceived(NamedPipeServer.Client client, string message)
    {
      if (sender == null)
        return;

      var msgs = PipeMessage.Parse(message);

      foreach (var msg in msgs)
      {
        switch (msg.Id)
        {
          case "Sync":
            // All parameters are applied before the reply below is built, so the reply reflects
            // the new values.
            foreach (var p in msg.Parameters)
              UnifiedParameterChanged(p.Item1, p.Item2);
            break;

          case "Shutdown":
            {
              // The Ack is sent before ShutdownEvent because MainWindow's handler for that event
              // exits the process at once.
              PipeMessage rsp = new PipeMessage("Ack", "0");
              ctgControlPipe.Send(rsp.Serialize());
            }

            ShutdownEvent?.Invoke();
            break;
        }

        // The Sync reply always includes the four step values. The other values are added only
        // when they differ from what the last reply sent. FHR and UA are sent with two decimals in
        // invariant culture, so 140.5 becomes "140.50".
        if (msg.Id == "Sync")
        {
          var rsp = new PipeMessage("Ack", "0");
          rsp.AddParameter("Id", "Sync");
          rsp.AddParameter("Zalrevel.Control.CTG.Combined.Step", sender.CurveGenerator.CombinedStep.ToString());
          rsp.AddParameter("Zalrevel.Control.CTG.FHR.Step", sender.CurveGenerator.FhrStep.ToString());
          rsp.AddParameter("Zalrevel.Control.CTG.BV.Step", sender.CurveGenerator.BvStep.ToString());
          rsp.AddParameter("Zalrevel.Control.CTG.UA.Step", sender.CurveGenerator.UaStep.ToString());
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.Baseline", sender.CurveGenerator.FhrBaseline);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.Offset", sender.CurveGenerator.FhrOffset);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.Acceleration", sender.CurveGenerator.FhrAcc);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.EarlyDeceleration", sender.CurveGenerator.FhrEarlyDecel);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.LateDeceleration", sender.CurveGenerator.FhrLateDecel);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.VariableDeceleration", sender.CurveGenerator.FhrVariableDecel);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.SynchedDeceleration", sender.CurveGenerator.FhrSynchedDecel);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.Sinusoid", sender.CurveGenerator.FhrSinusoid);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomDecelInUse", sender.CurveGenerator.FhrCustomDecelInUse);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomPreTime", sender.CurveGenerator.FhrCustomDecelPreTime);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomDecTime", sender.CurveGenerator.FhrCustomDecelDecTime);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomDuration", sender.CurveGenerator.FhrCustomDecelDuration);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomAccTime", sender.CurveGenerator.FhrCustomDecelAccTime);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomDepth", sender.CurveGenerator.FhrCustomDecelDepth);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.FhrCustomSlope", sender.CurveGenerator.FhrCustomDecelSlope);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.Duration", sender.CurveGenerator.UaDuration);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.Interval", sender.CurveGenerator.UaInterval);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.ContractionHeight", sender.CurveGenerator.UaHeight);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.Baseline", sender.CurveGenerator.UaBaseline);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.Offset", sender.CurveGenerator.UaOffset);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.BV.LTVGain", sender.CurveGenerator.LTVGain);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.BV.LTVFreq", sender.CurveGenerator.LTVFreq);
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.BV.STVGain", sender.CurveGenerator.STVGain);
          AddSyncParameter(rsp, "Zalrevel.Response.Pregnant.ContractionPhase", sender.CurveGenerator.ContractionPhase.ToString());
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.FHR.Rate", FHR.ToString("F2", CultureInfo.InvariantCulture));
          AddSyncParameter(rsp, "Zalrevel.Response.CTG.UA.Pressure", UA.ToString("F2", CultureInfo.InvariantCulture));
          ctgControlPipe.Send(rsp.Serialize());
        }
      }
    }

    /// <summary>
    /// Holds the last value sent for each Sync response id. It is cleared on timestamp zero, so the
    /// next reply sends every value again.
    /// </summary>
    Dictionary<string, string> _parameters = new Dictionary<string, string>();

    /// <summary>
    /// For an id that has not been seen before, TryGetValue leaves prevValue null, so any non-null
    /// value is added. The cache is then updated whether or not the value was sent.
    /// </summary>
    void AddSyncParameter(PipeMessage rsp, string id, string value)
    {
      string prevValue = "";
      _parameters.TryGetValue(id, out prevValue);
      if (prevValue != value)
      {
        rsp.AddParameter(id, value);
      }
      _parameters[id] = value;
    }

    /// <summary>
    /// Receives trace text from the curve generator and from this class. The body does nothing with
    /// it.
    /// </summary>
    void Trace(string msg)
    {
    }

    public event Action ShutdownEvent;

    /// <summary>
    /// Unsubscribes from the pipe and stops it, then detaches the sender's FHR, UA and trace
    /// handlers and sets MulticastIP to an empty string.
    /// </summary>
    public void Dispose()
    {
      publisher.Dispose();
      publisher = null;
      ctgControlPipe.MessageReceived -= this.MessageReceived;
      ctgControlPipe.Stop();

      sender.FhrUpdated -= FhrUpdated;
      sender.UaUpdated -= UaUpdated;
      sender.CurveGenerator.Trace -= Trace;
      sender.MulticastIP = "";
    }

    string _log;
    public string Log
    {
      get { return _log; }
      // Like the setters below, this one is private and raises PropertyChanged only when the value
      // actually changes.
      private set { if (_log == value) return; _log = value; NotifyPropertyChanged("Log"); }
    }

    double _fhr;
    public double FHR
    {
      get { return _fhr; }
      private set { if (_fhr == value) return; _fhr = value; NotifyPropertyChanged("FHR"); }
    }

    double _ua;
    public double UA
    {
      get { return _ua; }
      private set { if (_ua == value) return; _ua = value; NotifyPropertyChanged("UA"); }
    }

    int _timestamp;
    public int Timestamp
    {
      get { return _timestamp; }
      private set { if (_timestamp == value) return; _timestamp = value; NotifyPropertyChanged("Timestamp"); }
    }
    
    /// <summary>
    /// Copies sender updates into the bound properties, which the Sync reply also reads.
    /// </summary>
    void FhrUpdated(double value)
    {
      FHR = value;
    }

    void UaUpdated(double value)
    {
      UA = value;
    }


    /// <summary>
    /// Null or empty values are ignored, so no parameter can be cleared through this method. Every
    /// id except the session timestamp is traced.
    /// </summary>
    public void UnifiedParameterChanged(string id, string value)
    {
      if (string.IsNullOrEmpty(value))
        return;

      if (id != "Zalrevel.Control.Session.TimeStamp")
      {
        Trace(id + "=" + value);
      }

      switch (id)
      {
        case "Zalrevel.Control.CTG.ApplyPattern":
          // The pattern text is passed as it arrives, without parsing.
          sender.CurveGenerator.AddPattern(value);
          break;

        // Response.CTG.FHR
        case "Zalrevel.Response.CTG.FHR.Baseline":
          sender.CurveGenerator.FhrBaseline = value;
          break;

        // Response.CTG.UA
        case "Zalrevel.Response.CTG.UA.Baseline":
          sender.CurveGenerator.UaBaseline = value;
          break;

        case "Zalrevel.Response.CTG.UA.Duration":
          sender.CurveGenerator.UaDuration = value;
          break;

        case "Zalrevel.Response.CTG.UA.Interval":
          sender.CurveGenerator.UaInterval = value;
          break;

        // Response.CTG.Base-Variability
        case "Zalrevel.Response.CTG.BV.LTVGain":
          sender.CurveGenerator.LTVGain = value;
          break;

        case "Zalrevel.Response.CTG.BV.LTVFreq":
          sender.CurveGenerator.LTVFreq = value;
          break;

        case "Zalrevel.Response.CTG.BV.STVGain":
          sender.CurveGenerator.STVGain = value;
          break;

        case "Zalrevel.Control.Session.TimeStamp":
          {
            // The value is parsed as a double and then truncated, so "1234.9" becomes 1234.
            int newTime = (int)double.Parse(value, CultureInfo.InvariantCulture);

            if (newTime == 0)
            {
              // Zero starts a new session: it clears the log, resets the sender and empties the
              // Sync cache.
              Log = "";
              sender.Reset();
              _parameters.Clear();
            }
            else
            {
              // generate missing ticks
              int nextTick = Timestamp + 100;
              // One tick per 100 units elapsed: going from 1000 to 1350 runs three ticks, at
              // 1100, 1200 and 1300, and the 50 left over is not carried forward.
              while (nextTick <= newTime)
              {
                sender.Tick(nextTick);
                nextTick += 100;
              }
            }

            // Stored even when no tick ran. A smaller time therefore runs no ticks, and later
            // catch-up counts from the new value.
            Timestamp = newTime;
          }
          break;

        // Control.CTG
        case "Zalrevel.Control.CTG.DrawDelay":
          // This and the Step cases use int.Parse, which throws on text such as "1.5".
          sender.DisplayDelay = int.Parse(value);
          break;

        case "Zalrevel.Control.CTG.StreamIP":
          sender.MulticastIP = value;
          break;

        case "Zalrevel.Control.CTG.StreamPort":
          // One port value feeds both the multicast sender and the publisher, and the publisher is
          // published again with the new port.
          sender.MulticastPort = int.Parse(value);
          publisher.StreamPort = value;
          publisher.Publish();
          break;

        case "Zalrevel.Control.CTG.Combined.Step":
          sender.CurveGenerator.CombinedStep = int.Parse(value);
          break;

        case "Zalrevel.Control.CTG.FHR.Step":
          sender.CurveGenerator.FhrStep = int.Parse(value);
          break;

        case "Zalrevel.Control.CTG.BV.Step":
          sender.CurveGenerator.BvStep = int.Parse(value);
          break;

        case "Zalrevel.Control.CTG.UA.Step":
          sender.CurveGenerator.UaStep = int.Parse(value);
          break;

        // These ids are only sent back in Sync replies. They are accepted silently so that they
        // are not reported as unknown.
        case "Zalrevel.Response.CTG.FHR.Rate": break;
        case "Zalrevel.Response.CTG.UA.Pressure": break;
        case "Zalrevel.Response.Pregnant.ContractionPhase": break;

        default:
          var parameters = new Dictionary<string, string>();
          parameters["id"] = id;
          parameters["value"] = value;
          // The placeholders are filled in by ReportError.
          ReportError("Unknown parameter <{id}> with value <{value}>", parameters);
          break;
      }
    }

    /// <summary>
    /// Replaces each {key} in format with its value, so id "X" gives "Unknown parameter &lt;X&gt;
    /// ..." before it is traced.
    /// </summary>
    private void ReportError(string format, Dictionary<string, string> parameters)
    {
      foreach (var param in parameters)
        format = format.Replace("{" + param.Key + "}", param.Value);
      Trace("Error: " + format);
    }

    /// <summary>
    /// Handler for the sender's log text; the body does nothing with it.
    /// </summary>
    protected void OnSenderLogEvent(string txt)
    {
    }



  }

}
