using System;
using System.Globalization;

namespace CtgStreaming
{
  public enum ContractionPhase { None, Rising, Falling }

  /// <summary>
  /// Generates the CTG curves: fetal heart rate (bpm) and uterine activity (mmHg), one sample per
  /// call to Next. Settings are strings in invariant culture, as the unified parameters carry them;
  /// times are in seconds. A setting that does not parse counts as 0.
  /// </summary>
  public class CurveGenerator
  {
    public event Action<string> Trace;

    public string FhrBaseline = "140";
    public string FhrOffset = "0";
    public string FhrAcc = "0";                  // acceleration height at each contraction peak (bpm)
    public string FhrEarlyDecel = "0";           // deceleration mirroring the contraction (bpm)
    public string FhrLateDecel = "0";            // the same, delayed by LateDelay
    public string FhrVariableDecel = "0";        // sharp drop in the middle of the contraction (bpm)
    public string FhrSynchedDecel = "0";         // drop that follows the contraction shape squared (bpm)
    public string FhrSinusoid = "0";             // sinusoidal pattern amplitude (bpm); replaces the variability
    public string FhrCustomDecelInUse = "0";     // "1": the custom deceleration below runs at each contraction start
    public string FhrCustomDecelPreTime = "0";
    public string FhrCustomDecelDecTime = "0";
    public string FhrCustomDecelDuration = "0";
    public string FhrCustomDecelAccTime = "0";
    public string FhrCustomDecelDepth = "0";
    public string FhrCustomDecelSlope = "0";
    public string UaDuration = "60";
    public string UaInterval = "180";
    public string UaHeight = "50";
    public string UaBaseline = "10";
    public string UaOffset = "0";
    public string LTVGain = "5";                 // long-term variability amplitude (bpm)
    public string LTVFreq = "3";                 // long-term variability cycles per minute
    public string STVGain = "1";                 // beat-to-beat variability amplitude (bpm)

    public int CombinedStep;
    public int FhrStep;
    public int BvStep;
    public int UaStep;

    public ContractionPhase ContractionPhase { get; private set; }

    const double LateDelay = 30.0;
    const double SinusoidFreq = 4.0; // cycles per minute
    Random random = new Random(1);

    static double Value(string s)
    {
      double d;
      return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
    }

    /// <summary>
    /// Applies a pattern: "Name=Value;Name=Value" where Name is one of the settings above.
    /// Unknown names are reported through Trace and skipped.
    /// </summary>
    public void AddPattern(string pattern)
    {
      foreach (string item in pattern.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int eq = item.IndexOf('=');
        var field = eq > 0 ? GetType().GetField(item.Substring(0, eq).Trim()) : null;
        if (field == null || field.FieldType != typeof(string))
        {
          Trace?.Invoke("Unknown pattern item <" + item + ">");
          continue;
        }
        field.SetValue(this, item.Substring(eq + 1).Trim());
      }
    }

    public void Reset()
    {
      random = new Random(1);
      ContractionPhase = ContractionPhase.None;
    }

    /// <summary>0..1 shape of the contraction at time t (s), with its phase.</summary>
    double Contraction(double t, out ContractionPhase phase)
    {
      double interval = Value(UaInterval), duration = Value(UaDuration);
      phase = ContractionPhase.None;
      if (interval <= 0 || duration <= 0 || t < 0)
        return 0.0;
      double inCycle = t % interval;
      if (inCycle >= duration)
        return 0.0;
      phase = inCycle < duration / 2 ? ContractionPhase.Rising : ContractionPhase.Falling;
      double s = Math.Sin(Math.PI * inCycle / duration);
      return s * s;
    }

    /// <summary>Custom deceleration: pre time, then a fall over DecTime, a hold, and a rise over AccTime.</summary>
    double CustomDecel(double t)
    {
      double interval = Value(UaInterval);
      if (FhrCustomDecelInUse != "1" || interval <= 0 || t < 0)
        return 0.0;
      double x = t % interval - Value(FhrCustomDecelPreTime);
      double dec = Value(FhrCustomDecelDecTime), acc = Value(FhrCustomDecelAccTime), duration = Value(FhrCustomDecelDuration);
      double depth = Value(FhrCustomDecelDepth);
      if (x < 0 || x > duration)
        return 0.0;
      if (x < dec)
        return depth * x / dec;
      if (x > duration - acc)
        return depth * (duration - x) / acc;
      // Slope (bpm/s) lets the bottom of the deceleration drift between fall and rise.
      return depth + Value(FhrCustomDecelSlope) * (x - dec);
    }

    /// <summary>Computes the samples at time t (ms).</summary>
    public void Next(int timestampMs, out double fhr, out double ua)
    {
      double t = timestampMs / 1000.0;
      ContractionPhase phase, latePhase;
      double c = Contraction(t, out phase);
      double late = Contraction(t - LateDelay, out latePhase);
      ContractionPhase = phase;

      ua = Value(UaBaseline) + Value(UaOffset) + Value(UaHeight) * c;

      double variability;
      double sinusoid = Value(FhrSinusoid);
      if (sinusoid != 0)
        variability = sinusoid * Math.Sin(2 * Math.PI * SinusoidFreq * t / 60.0);
      else
        variability = Value(LTVGain) * Math.Sin(2 * Math.PI * Value(LTVFreq) * t / 60.0)
          + Value(STVGain) * (2 * random.NextDouble() - 1);

      fhr = Value(FhrBaseline) + Value(FhrOffset) + variability
        + Value(FhrAcc) * c
        - Value(FhrEarlyDecel) * c
        - Value(FhrLateDecel) * late
        - Value(FhrVariableDecel) * (c > 0.8 ? 1.0 : 0.0)
        - Value(FhrSynchedDecel) * c * c
        - CustomDecel(t);
    }
  }
}
