// Stands in for the COM Microsoft Scripting Runtime (scrrun.dll, Scripting.FileSystemObject and its TextStream,
// Folder, File objects) over System.IO: only the members 007_SimBMUpdate calls. Text is read as Latin-1, one
// character per byte, so the bytes of binary files read through a TextStream stay intact.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Scripting
{
    public enum IOMode
    {
        ForReading = 1,
        ForWriting = 2,
        ForAppending = 8
    }

    public enum Tristate
    {
        TristateTrue = -1,
        TristateFalse = 0,
        TristateUseDefault = -2,
        TristateMixed = -2
    }

    public interface FileSystemObject
    {
        TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false, Tristate Format = Tristate.TristateFalse);
        Folder GetFolder(string FolderPath);
        File GetFile(string FilePath);
    }

    public class FileSystemObjectClass : FileSystemObject
    {
        public virtual TextStream OpenTextFile(string FileName, IOMode IOMode = IOMode.ForReading, bool Create = false, Tristate Format = Tristate.TristateFalse)
        {
            return new TextStream(FileName, IOMode, Create, Format);
        }

        public virtual Folder GetFolder(string FolderPath)
        {
            if (!Directory.Exists(FolderPath))
                throw new DirectoryNotFoundException("Path not found: " + FolderPath);
            return new Folder(FolderPath);
        }

        public virtual File GetFile(string FilePath)
        {
            if (!System.IO.File.Exists(FilePath))
                throw new FileNotFoundException("File not found", FilePath);
            return new File(FilePath);
        }
    }

    public class TextStream
    {
        private StreamReader reader;

        internal TextStream(string path, IOMode mode, bool create, Tristate format)
        {
            // Unlike the real Scripting.FileSystemObject, which also opens files ForWriting and
            // ForAppending, this stub throws for any mode but ForReading, so Create never takes
            // effect.
            if (mode != IOMode.ForReading)
                throw new NotSupportedException("Only reading is supported");
            // For TristateFalse and TristateUseDefault the real TextStream decodes with the system
            // ANSI code page; this stub always decodes them as code page 28591, whatever the
            // system setting.
            Encoding encoding = format == Tristate.TristateTrue ? Encoding.Unicode : Encoding.GetEncoding(28591);
            reader = new StreamReader(path, encoding, format == Tristate.TristateTrue);
        }

        public bool AtEndOfStream
        {
            get { return reader.Peek() < 0; }
        }

        public string ReadLine()
        {
            // Past the last line this stub returns null, unlike the real TextStream, which raises
            // an "Input past end of file" error there; Read likewise returns a short or empty
            // string instead of raising it.
            return reader.ReadLine();
        }

        public string Read(int Characters)
        {
            char[] buffer = new char[Characters];
            int read = reader.Read(buffer, 0, Characters);
            return new string(buffer, 0, read);
        }

        public void Close()
        {
            reader.Close();
        }
    }

    public class File
    {
        private string path;

        internal File(string path)
        {
            this.path = path;
        }

        public string Name
        {
            // A backslash separates folders as on Windows
            get { return path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' }) + 1); }
        }

        public TextStream OpenAsTextStream(IOMode IOMode = IOMode.ForReading, Tristate Format = Tristate.TristateUseDefault)
        {
            return new TextStream(path, IOMode, false, Format);
        }
    }

    public class Folder
    {
        private string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        public Files Files
        {
            get { return new Files(path); }
        }
    }

    public class Files : IEnumerable
    {
        private string path;

        internal Files(string path)
        {
            this.path = path;
        }

        public IEnumerator GetEnumerator()
        {
            ArrayList files = new ArrayList();
            foreach (string f in Directory.GetFiles(path))
                files.Add(new File(f));
            return files.GetEnumerator();
        }
    }
}
