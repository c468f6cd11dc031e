/*
 * Holds fixed application and window title strings as compile-time constants, whose values are
 * copied into each assembly that references them.
 */
namespace SapsCommonResources
{
  public static class Constants
  {
    public const string InstructorApplicationTitle = "LLEAP";
	public const string InstructorApplication = "LLEAP";
  	public const string PatientMonitorTitle = "Zalrevel Patient Monitor";
	public const string PatientMonitor = "Patient Monitor";
	public const string SimulationEngineTitle = "Zalrevel Simulation Engine";
	public const string SimulationEngine = "Simulation Engine";
  }
}
