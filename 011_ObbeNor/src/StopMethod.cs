/*
 * Three ways of stopping, Back, Next and Close, valued 0, 1 and 2.
 */
namespace ObbeNor
{
    public enum StopMethod { Back, Next, Close };
}
