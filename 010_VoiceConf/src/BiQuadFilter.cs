using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The BiQuadFilter class is a high-pass BiQuad filter. We use it to cut out low-end rumbles and noise that arises from operator error rather than intentional speech. This includes sounds like the wind blowing, the microphone moving, bumped, etc.
/// </summary>
public class BiQuadFilter
{
    float z1, z2; //BiQuadFilter state.

    /// <summary>
    /// These are static, so all instances share one cutoff. Only z1 and z2 are per instance, and
    /// they carry over from one call to the next.
    /// </summary>
    static float 
        a0, a1, a2, 
        b1, b2;
    static uint cutOffFrequency;

    /// <summary>
	  /// Initial States of the Filter.
	  /// The cut off frequency starts at 0, which leaves the data unfiltered.
	  /// </summary>
    public BiQuadFilter()
    {
        z1 = z2 = 0.0f;
        // This resets the shared cutoff to 0, which stops filtering in every instance until
        // setHiPassFilter runs again.
        setHiPassFilter(0);
    }

    /// <summary>
    /// Sets the cut off frequency in Hertz and sets the coefficents based on the high pass filter.
    /// </summary>
    /// <param name="cutOffFrequency">The cut off frequency.</param>
    public static void setHiPassFilter(uint cutOffFrequency)
    {
        // 0.7071 is 1/sqrt(2), the Butterworth Q. For example, a cutoff of 100 gives c ≈ 0.01964,
        // a0 ≈ 0.9726, b1 ≈ -1.9445 and b2 ≈ 0.9460.
        setHiPassFilter(16000, cutOffFrequency, 0.7071); // Set sample frequency to 16kHz.
    }

    public static void setHiPassFilter(int sampleFrequency, uint cutOffFrequency, double qValue)
    {
        double c = Math.Tan(Math.PI * cutOffFrequency / sampleFrequency);
        double norm = 1 / (1 + c / qValue + c * c);

        BiQuadFilter.cutOffFrequency = cutOffFrequency;
        set_coeffs(norm, -2 * norm, norm,
            2 * (c * c - 1) * norm,
            (1 - c / qValue + c * c) * norm);
    }

    /// <summary>
    ///  Sets the filter coefficients.
    /// </summary>
    private static void set_coeffs(double a0, double a1, double a2, double b1, double b2)
    {
        BiQuadFilter.a0 = (float)a0; BiQuadFilter.a1 = (float)a1; BiQuadFilter.a2 = (float)a2;
        BiQuadFilter.b1 = (float)b1; BiQuadFilter.b2 = (float)b2;
    }

    /// <summary>
	/// Processes the data with the BiQuad high-pass filter.
	/// </summary>
	/// <param name="input">The Audio Data to be processed.</param>
	/// <returns>Filtered data.</returns>
	private float process(float input)
    {
        float result = input * a0 + z1;
        z1 = input * a1 + z2 - b1 * result;
        z2 = input * a2 - b2 * result;
        return result;
    }

    /// <summary>
    /// Processes the specified data.
    /// </summary>
    /// <param name="data">The data.</param>
    internal void process(Byte[] data)
    {
        // At cutoff 0 the coefficients are a0=1, a1=-2, a2=1, b1=-2, b2=1, so the buffer is left
        // untouched instead of being run through them.
        if (BiQuadFilter.cutOffFrequency > 0)
        {
            // Expects 16-bit samples in machine byte order; an odd length makes ToInt16 throw on
            // the last byte.
            for (int i = 0; i < data.Length; i += 2)
            {
                // Convert the signed 16-bit integer to a float total.
                float floatData = BitConverter.ToInt16(data, i);

                // Process it through the filter.
                floatData = process(floatData);

                // Return the data to the buffer, rounding to the nearest 16-bit integer.
                BitConverter.GetBytes((short)Math.Round(floatData)).CopyTo(data, i);
            }
        }
    }
}
