// Stand-in for the Android platform: java.io File and streams over the real file system.
using System;
using System.IO;
using System.Linq;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname ?? throw new Java.Lang.NullPointerException(); }
        public File(File parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent.Path, child)) { }
        public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public File AbsoluteFile => new File(AbsolutePath);
        /// <summary>
        /// This only normalizes the path with GetFullPath and does not resolve symbolic links,
        /// unlike Java's getCanonicalPath.
        /// </summary>
        public string CanonicalPath => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));
        /// <summary>
        /// The parent is taken from the absolute path, so a bare name such as "a.txt" gives the
        /// current directory here, whereas Java's getParent gives null.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public File ParentFile => Parent == null ? null : new File(Parent);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        /// <summary>
        /// This reports existence only and never checks permissions, unlike Java's canRead and
        /// canWrite.
        /// </summary>
        public bool CanRead() => Exists();
        public bool CanWrite() => Exists();
        public long Length() => IsFile ? new FileInfo(Path).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Path)).ToUnixTimeMilliseconds() : 0;
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Delete()
        {
            try
            {
                if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
                if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any()) { Directory.Delete(Path); return true; }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return false;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parents, so this succeeds where Java's
        /// mkdir returns false for a missing parent.
        /// </summary>
        public bool Mkdir() { if (Exists()) return false; Directory.CreateDirectory(Path); return true; }
        public bool Mkdirs() => Mkdir();

        public bool CreateNewFile()
        {
            if (Exists()) return false;
            using (System.IO.File.Create(Path)) { }
            return true;
        }

        public bool RenameTo(File dest)
        {
            try { System.IO.File.Move(Path, dest.Path); return true; }
            catch (IOException) { return false; }
        }

        public string[] List() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;
        public File[] ListFiles() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;

        public static File CreateTempFile(string prefix, string suffix) => CreateTempFile(prefix, suffix, null);

        /// <summary>
        /// There is no check on the prefix length, whereas Java throws IllegalArgumentException for
        /// a prefix shorter than three characters.
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var dir = directory?.Path ?? System.IO.Path.GetTempPath();
            Directory.CreateDirectory(dir);
            var path = System.IO.Path.Combine(dir, prefix + Guid.NewGuid().ToString("N").Substring(0, 12) + (suffix ?? ".tmp"));
            using (System.IO.File.Create(path)) { }
            return new File(path);
        }

        public override string ToString() => Path;
        /// <summary>
        /// Absolute paths are compared, whereas Java compares the pathnames as given.
        /// </summary>
        public override bool Equals(object obj) => obj is File f && f.AbsolutePath == AbsolutePath;
        public override int GetHashCode() => AbsolutePath.GetHashCode();
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(int b);
        public virtual void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) { for (int i = 0; i < count; i++) Write(buffer[offset + i]); }
        public virtual void Flush() { }
        public virtual void Close() { }
    }

    public abstract class InputStream : Java.Lang.Object
    {
        public abstract int Read();
        public virtual void Close() { }
    }

    public class FileOutputStream : OutputStream
    {
        readonly FileStream stream;

        public FileOutputStream(File file) : this(file, false) { }
        public FileOutputStream(File file, bool append)
        {
            if (file == null) throw new Java.Lang.NullPointerException();
            try { stream = new FileStream(file.Path, append ? FileMode.Append : FileMode.Create, FileAccess.Write); }
            catch (System.IO.IOException e) { throw new FileNotFoundException(file.Path + ": " + e.Message); }
        }
        public FileOutputStream(string name) : this(new File(name)) { }

        public override void Write(int b) => stream.WriteByte((byte)b);
        public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public override void Flush() => stream.Flush();
        public override void Close() => stream.Dispose();

        protected override void Dispose(bool disposing)
        {
            if (disposing) stream.Dispose();
            base.Dispose(disposing);
        }
    }

    public class FileInputStream : InputStream
    {
        readonly FileStream stream;
        public FileInputStream(File file)
        {
            try { stream = System.IO.File.OpenRead(file.Path); }
            catch (System.IO.IOException e) { throw new FileNotFoundException(file.Path + ": " + e.Message); }
        }
        public override int Read() => stream.ReadByte();
        public override void Close() => stream.Dispose();
    }
}
