namespace UpdateService
{
    using NAudio.Wave;

    /// <summary>
    /// Interface for audio file format plugins
    /// </summary>
    interface IInputFileFormatPlugin
    {
        /// <summary>Creates a WaveStream for playing back this file</summary>
        WaveStream CreateWaveStream(string fileName);

        /// <summary>Name of this file format (e.g. MP3)</summary>
        string Name { get; }

        /// <summary>Supported file extensions for this file format (e.g. *.mp3)</summary>
        string Extension { get; }
    }
}
